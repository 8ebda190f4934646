// Unity engine stand-in: finds a script's message method by name as Unity does (any access,
// the most derived declaration wins) and calls it with or without its one argument.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Find(Type type, string name)
		{
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
				found = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				{
					List<MethodInfo> list = new List<MethodInfo>();
					foreach (MethodInfo m in t.GetMethods(Flags))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
					if (list.Count > 0) { found = list.ToArray(); break; }
				}
				s_Cache[(type, name)] = found;
				return found;
			}
		}

		internal static bool Has(Type type, string name) { return Find(type, name).Length > 0; }

		/// <summary>Calls the message; a method with one parameter gets the value (or its default), one with none is called without it.</summary>
		internal static object Invoke(Component target, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = Find(target.GetType(), name);
			if (methods.Length == 0) return null;
			MethodInfo pick = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
				if (!hasValue && ps.Length == 0) { pick = m; break; }
			}
			if (pick == null) pick = Array.Find(methods, m => m.GetParameters().Length == 0) ?? methods[0];
			ParameterInfo[] p = pick.GetParameters();
			object[] args = p.Length == 0 ? null : new[] { hasValue && value != null && p[0].ParameterType.IsInstanceOfType(value) ? value : Default(p[0].ParameterType, value) };
			return pick.Invoke(target, args);
		}

		static object Default(Type t, object value)
		{
			if (value != null)
			{
				try { return Convert.ChangeType(value, t); } catch (Exception) { }
			}
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		/// <summary>SendMessage to every script of the object; true when one of them has the method.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed || !Has(c.GetType(), name)) continue;
				received = true;
				try { Invoke(c, name, value, value != null); }
				catch (Exception ex) { EngineLoop.LogScriptException(ex); }
			}
			return received;
		}
	}
}
