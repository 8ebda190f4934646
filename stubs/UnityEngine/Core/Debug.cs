// Unity engine stand-in: Debug writes to the console's error stream (or to a writer the host sets),
// and raises Application.logMessageReceived as Unity does.
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>Where log lines go; null keeps them quiet.</summary>
		public static TextWriter Writer = Console.Error;

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string stack = message is Exception ex ? ex.StackTrace ?? "" : "";
			if (message is Exception e) text = e.GetType().Name + ": " + e.Message;
			TextWriter w = Writer;
			if (w != null) lock (w) w.WriteLine((type == LogType.Log ? "" : type + ": ") + text + (stack.Length > 0 ? "\n" + stack : ""));
			Application.RaiseLog(text, stack, type);
		}
	}
}
