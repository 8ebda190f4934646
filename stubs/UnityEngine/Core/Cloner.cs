// Unity engine stand-in: Instantiate's copy. A GameObject tree is copied with its components'
// serialized fields (public or [SerializeField]); a reference to an object inside the tree is
// remapped to its copy, and [Serializable] data is copied deeply, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && IsSerializable(f.FieldType))
							list.Add(f);
				return s_Fields[type] = list.ToArray();
			}
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.IsInterface || t.IsAbstract) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static GameObject CloneTree(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject clone = CloneObjects(source, null, map, pairs);
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			return clone;
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			pairs.Add((source.transform, go.transform));
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in source.transform.m_Children)
				CloneObjects(child.gameObject, go.transform, map, pairs);
			foreach (Component c in go.m_Components)
				if (!(c is Transform)) EngineLoop.ComponentAdded(c);
			return go;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string _: return value;
			}
			Type t = value.GetType();
			// Past ten nested levels the value is shared with the source, not copied; Unity's
			// serializer stops at that depth, so deeper data is not carried into the copy.
			if (t.IsPrimitive || t.IsEnum || depth > 10) return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in list) dst.Add(CopyValue(item, map, depth + 1));
				return dst;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Namespace == "UnityEngine") return value;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType)
			{
				ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) copy = ctor.Invoke(null);
			}
			foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
			return copy;
		}

		/// <summary>Instantiate of a non-GameObject asset (a material, a texture): a copy of its fields.</summary>
		internal static Object CloneAsset(Object original)
		{
			Object copy = original.CloneShallow();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
