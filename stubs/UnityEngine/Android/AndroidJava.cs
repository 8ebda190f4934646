// Unity engine stand-in: AndroidJavaObject and AndroidJavaClass exist so that the
// code compiles; this player is not Android, so creating or calling one throws, as it does off-device.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw NotAndroid(); }

		internal static Exception NotAndroid() { return new PlatformNotSupportedException("AndroidJavaObject is only available on Android"); }

		public void Call(string methodName, params object[] args) { throw NotAndroid(); }
		public T Call<T>(string methodName, params object[] args) { throw NotAndroid(); }
		public T CallStatic<T>(string methodName, params object[] args) { throw NotAndroid(); }
		public T GetStatic<T>(string fieldName) { throw NotAndroid(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
