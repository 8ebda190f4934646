// Unity engine stand-in: reads a prefab in the project's plain JSON form (see the brief) into a
// GameObject tree: names, active flags, tags, layers, local transforms, components and their
// serialized fields ("ref" paths inside the prefab, "asset" Resources paths, UnityEvent "calls").
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class PrefabReader
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>The prefab in the file as an asset (inactive, never run or found), or null when the JSON is no prefab.</summary>
		internal static GameObject ReadAsset(string file, string name, Action<Object> early)
		{
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			JsonElement json = doc.RootElement;
			if (json.ValueKind != JsonValueKind.Object || !json.TryGetProperty("components", out _) && !json.TryGetProperty("children", out _)) return null;
			using (EngineLoop.DeferAwake())
			{
				List<(Component, JsonElement)> fields = new List<(Component, JsonElement)>();
				GameObject root = Build(json, null, fields);
				if (!json.TryGetProperty("name", out _)) root.name = name;
				root.m_DontDestroyOnLoad = true;
				early(root);
				foreach ((Component c, JsonElement f) in fields) SetFields(c, f, root);
				return root;
			}
		}

		static GameObject Build(JsonElement json, Transform parent, List<(Component, JsonElement)> fields)
		{
			bool rect = json.TryGetProperty("rect", out JsonElement r) && r.ValueKind == JsonValueKind.True;
			GameObject go = new GameObject(Str(json, "name") ?? "GameObject", rect ? new[] { typeof(RectTransform) } : new Type[0]);
			go.m_IsAsset = true;
			if (json.TryGetProperty("active", out JsonElement a)) go.m_ActiveSelf = a.GetBoolean();
			go.tag = Str(json, "tag") ?? "Untagged";
			if (json.TryGetProperty("layer", out JsonElement l)) go.layer = l.GetInt32();
			if (parent != null) go.transform.SetParent(parent, false);
			Transform t = go.transform;
			if (json.TryGetProperty("position", out JsonElement p)) t.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
			if (json.TryGetProperty("rotation", out JsonElement q)) t.localRotation = (Quaternion)Convert(q, typeof(Quaternion), null);
			if (json.TryGetProperty("scale", out JsonElement s)) t.localScale = (Vector3)Convert(s, typeof(Vector3), null);
			List<Component> claimed = new List<Component> { t };
			if (json.TryGetProperty("components", out JsonElement comps))
				foreach (JsonElement c in comps.EnumerateArray())
				{
					string typeName = Str(c, "type");
					Type type = FindType(typeName);
					if (type == null) { Debug.LogError("Prefab " + go.name + ": no component type " + typeName); continue; }
					Component comp = typeof(Transform).IsAssignableFrom(type) ? go.AddComponent(type)
						: go.m_Components.FirstOrDefault(k => k.GetType() == type && !claimed.Contains(k)) ?? go.AddComponent(type);
					claimed.Add(comp);
					if (c.TryGetProperty("fields", out JsonElement f)) fields.Add((comp, f));
				}
			if (json.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, fields);
			return go;
		}

		static string Str(JsonElement json, string name) { return json.TryGetProperty(name, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null; }

		/// <summary>A type by full or short name, in any loaded assembly (components first).</summary>
		internal static Type FindType(string name)
		{
			lock (s_Types)
			{
				if (s_Types.TryGetValue(name, out Type found)) return found;
				IEnumerable<Type> all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(asm => { try { return asm.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } });
				Type[] named = all.Where(x => x.FullName == name || x.Name == name).ToArray();
				found = named.FirstOrDefault(x => x.FullName == name) ?? named.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x)) ?? named.FirstOrDefault();
				if (found != null) s_Types[name] = found;
				return found;
			}
		}

		static void SetFields(object target, JsonElement fields, GameObject root)
		{
			foreach (JsonProperty prop in fields.EnumerateObject())
			{
				FieldInfo f = FindField(target.GetType(), prop.Name) ?? FindField(target.GetType(), "m_" + char.ToUpperInvariant(prop.Name[0]) + prop.Name.Substring(1));
				try
				{
					if (f != null) { f.SetValue(target, Convert(prop.Value, f.FieldType, root, f.GetValue(target))); continue; }
					PropertyInfo pi = target.GetType().GetProperty(prop.Name, Flags);
					if (pi != null && pi.CanWrite) pi.SetValue(target, Convert(prop.Value, pi.PropertyType, root, pi.CanRead ? pi.GetValue(target) : null));
					else Debug.LogWarning("Prefab " + root.name + ": " + target.GetType().Name + " has no field " + prop.Name);
				}
				catch (Exception ex) { Debug.LogError("Prefab " + root.name + ": " + target.GetType().Name + "." + prop.Name + ": " + ex.Message); }
			}
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsInitOnly) return f;
			}
			return null;
		}

		static object Convert(JsonElement v, Type t, GameObject root, object current = null)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.Null: return null;
				case JsonValueKind.True: case JsonValueKind.False: return Simple(v.GetBoolean(), t);
				case JsonValueKind.Number: return t.IsEnum ? Enum.ToObject(t, v.GetInt64()) : Simple(v.GetDouble(), t);
				case JsonValueKind.String: return t.IsEnum ? Enum.Parse(t, v.GetString(), true) : Simple(v.GetString(), t);
				case JsonValueKind.Array: return Array(v, t, root);
			}
			if (v.TryGetProperty("ref", out JsonElement path))
			{
				GameObject go = path.GetString().Length == 0 ? root : root.transform.Find(path.GetString())?.gameObject;
				if (go == null) { Debug.LogError("Prefab " + root.name + ": no object at " + path.GetString()); return null; }
				return typeof(Component).IsAssignableFrom(t) ? go.GetComponent(t) : go;
			}
			if (v.TryGetProperty("asset", out JsonElement asset)) return Resources.Load(asset.GetString(), t);
			object obj = current ?? (t.IsValueType ? Activator.CreateInstance(t) : t.GetConstructor(Flags, null, Type.EmptyTypes, null).Invoke(null));
			if (obj is UnityEventBase ev && v.TryGetProperty("calls", out JsonElement calls))
			{
				foreach (JsonElement call in calls.EnumerateArray())
				{
					string target = Str(call, "target") ?? "", method = Str(call, "method");
					GameObject go = target.Length == 0 ? root : root.transform.Find(target)?.gameObject;
					if (go == null) { Debug.LogError("Prefab " + root.name + ": no call target " + target); continue; }
					Object to = HasMethod(go, method) ? go : go.m_Components.FirstOrDefault(c => HasMethod(c, method));
					ev.AddPersistentListener(to ?? go, method, call.TryGetProperty("arg", out JsonElement arg) ? arg.ToString() : null);
				}
				return obj;
			}
			SetFields(obj, v, root);
			return obj;
		}

		static bool HasMethod(Object o, string name) { return o.GetType().GetMethods(Flags).Any(m => m.Name == name) || o is MonoBehaviour && Messages.Has(o.GetType(), name); }

		static object Array(JsonElement v, Type t, GameObject root)
		{
			float[] n = v.EnumerateArray().All(e => e.ValueKind == JsonValueKind.Number) ? v.EnumerateArray().Select(e => e.GetSingle()).ToArray() : null;
			float N(int i, float d = 0f) { return i < n.Length ? n[i] : d; }
			if (t == typeof(Vector2)) return new Vector2(N(0), N(1));
			if (t == typeof(Vector3)) return new Vector3(N(0), N(1), N(2));
			if (t == typeof(Vector4)) return new Vector4(N(0), N(1), N(2), N(3));
			if (t == typeof(Quaternion)) return n.Length == 4 ? new Quaternion(N(0), N(1), N(2), N(3)) : Quaternion.Euler(N(0), N(1), N(2));
			if (t == typeof(Color)) return new Color(N(0), N(1), N(2), N(3, 1f));
			if (t == typeof(Color32)) return new Color32((byte)N(0), (byte)N(1), (byte)N(2), (byte)N(3, 255f));
			if (t == typeof(Rect)) return new Rect(N(0), N(1), N(2), N(3));
			Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
			foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, element, root));
			if (!t.IsArray) return list;
			System.Array result = System.Array.CreateInstance(element, list.Count);
			list.CopyTo(result, 0);
			return result;
		}

		/// <summary>A number, bool or string as the field's type, through an implicit conversion when the type has one.</summary>
		static object Simple(object value, Type t)
		{
			if (t == typeof(object) || t.IsInstanceOfType(value)) return value;
			if (typeof(IConvertible).IsAssignableFrom(t)) return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
			MethodInfo op = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t
				&& typeof(IConvertible).IsAssignableFrom(m.GetParameters()[0].ParameterType) && (value is string) == (m.GetParameters()[0].ParameterType == typeof(string)));
			if (op == null) throw new InvalidCastException("cannot set a " + t.Name + " from " + value);
			return op.Invoke(null, new[] { System.Convert.ChangeType(value, op.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
		}
	}
}
