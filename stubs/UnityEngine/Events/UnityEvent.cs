// Unity engine stand-in: UnityEvent and UnityAction. Runtime listeners are added in code; persistent
// ones (a target object and a method name, as a scene or prefab holds them) are copied by Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public enum UnityEventCallState { Off = 0, RuntimeOnly = 2 }

	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;
		public string stringArgument;
		public bool hasArgument;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public int GetPersistentEventCount() { return m_PersistentCalls.Count; }
		public Object GetPersistentTarget(int index) { return m_PersistentCalls[index].target; }
		public string GetPersistentMethodName(int index) { return m_PersistentCalls[index].methodName; }
		public void SetPersistentListenerState(int index, UnityEventCallState state) { m_PersistentCalls[index].callState = state; }

		/// <summary>Adds a persistent call, as the inspector does.</summary>
		public void AddPersistentListener(Object target, string methodName, string argument = null)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, stringArgument = argument, hasArgument = argument != null });
		}

		protected void InvokePersistent(object[] eventArgs)
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
			{
				if (call.callState == UnityEventCallState.Off || !call.target) continue;
				// Unity chooses the method by the listener mode stored with each call. This stub
				// tries a method matching the argument count first, then falls back to a
				// parameterless one.
				MethodInfo m = FindMethod(call.target.GetType(), call.methodName, call.hasArgument ? 1 : eventArgs.Length);
				if (m == null) m = FindMethod(call.target.GetType(), call.methodName, 0);
				if (m == null) { Debug.LogError("Missing method " + call.methodName + " on " + call.target); continue; }
				// Unity keeps a persistent argument typed in its argument cache. Here it is stored
				// as a string and converted to the first parameter's type, with the invariant
				// culture, on every invoke.
				object[] args = m.GetParameters().Length == 0 ? null
					: call.hasArgument ? new[] { Convert.ChangeType(call.stringArgument, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }
					: eventArgs;
				try { m.Invoke(call.target, args); }
				catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			}
		}

		static MethodInfo FindMethod(Type t, string name, int args)
		{
			for (; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) return m;
			return null;
		}

		/// <summary>Calls a listener as Unity does: an exception is logged and the others still run.</summary>
		protected static void Safe(Action call)
		{
			try { call(); }
			catch (Exception ex) { Debug.LogException(ex); }
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { (m_Calls ??= new List<UnityAction>()).Add(call); }

		public void Invoke()
		{
			InvokePersistent(new object[0]);
			if (m_Calls != null) foreach (UnityAction c in m_Calls.ToArray()) Safe(() => c());
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { (m_Calls ??= new List<UnityAction<T0>>()).Add(call); }

		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			if (m_Calls != null) foreach (UnityAction<T0> c in m_Calls.ToArray()) Safe(() => c(arg0));
		}
	}
}
