// The host's scene-building helpers: objects with components, the UI pieces a scene's inspector
// would hold (texts, buttons, toggles, input fields), and the filling of a menu's or box's own
// fields with children named after those fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
	static class B
	{
		/// <summary>A UI object (with a RectTransform) under parent.</summary>
		public static GameObject Go(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			if (parent) go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>The component of exactly type t on go, added if missing, with its serialized fields set as Unity sets them.</summary>
		public static Component Add(GameObject go, Type t)
		{
			Component c = go.GetComponents(t).FirstOrDefault(x => x.GetType() == t) ?? go.AddComponent(t);
			Serialized(c, 0);
			return c;
		}

		public static T Add<T>(this GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

		/// <summary>A root object holding one component (a manager).</summary>
		public static T Root<T>(string name = null) where T : Component { return Go(name ?? typeof(T).Name).Add<T>(); }

		/// <summary>A root object holding T unless one is alive already (kept from an earlier scene).</summary>
		public static T Single<T>(string name = null) where T : Component
		{
			T found = (T)(object)Object.FindObjectOfType(typeof(T));
			return found ? found : Root<T>(name);
		}

		static readonly BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The serialized fields of t and its bases below stop, the bases' first, in declaration order.</summary>
		static IEnumerable<FieldInfo> SerializedFields(Type t, Type stop)
		{
			List<Type> chain = new List<Type>();
			for (; t != null && t != stop && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
			return chain.SelectMany(c => c.GetFields(Inst)).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				&& !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !f.IsLiteral);
		}

		/// <summary>Unity never leaves a serialized string, array, list or [Serializable] object null.</summary>
		static void Serialized(object o, int depth)
		{
			if (o.GetType().Assembly == typeof(GameObject).Assembly || depth > 3) return;
			foreach (FieldInfo f in SerializedFields(o.GetType(), null))
			{
				if (f.GetValue(o) != null) continue;
				Type ft = f.FieldType;
				object v = null;
				if (ft == typeof(string)) v = "";
				else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
				else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false)
					&& ft.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(ft))
				{
					v = Activator.CreateInstance(ft);
					Serialized(v, depth + 1);
				}
				if (v != null) f.SetValue(o, v);
			}
		}

		/// <summary>"btnMoreGames" -> "More Games", "txtPhNoMPT" -> "Ph No MPT".</summary>
		public static string Words(string name)
		{
			string s = Regex.Replace(name, "^(btn|bn|txt|obj|input|img|toggle)(?=[A-Z])", "");
			return Regex.Replace(s, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
		}

		// ---- UI pieces ----

		public static Text Label(Transform parent, string name, string text)
		{
			Text t = Go(name, parent).Add<Text>();
			t.text = text;
			return t;
		}

		/// <summary>A text with its FontSelector (type T); a non-empty id is localised at start.</summary>
		public static T Txt<T>(Transform parent, string name, string id = "") where T : FontSelector { return (T)Txt(typeof(T), parent, name, id); }

		static FontSelector Txt(Type t, Transform parent, string name, string id)
		{
			GameObject go = Go(name, parent);
			Text text = go.Add<Text>();
			FontSelector f = (FontSelector)Add(go, t);
			f.txtFont = text;
			Localise(f, id);
			return f;
		}

		public static void Localise(FontSelector f, string id)
		{
			f.strID = id;
			f.bChangeAtStart = id != "";
		}

		/// <summary>A button (Image, Button and T, the UI_Button kind), its label in a child "Text".</summary>
		public static T Btn<T>(Transform parent, string name, string label = null) where T : UI_Button { return (T)Btn(typeof(T), parent, name, label); }

		public static UI_Button Btn(Transform parent, string name, string label = null) { return Btn<UI_Button>(parent, name, label); }

		static UI_Button Btn(Type t, Transform parent, string name, string label)
		{
			GameObject go = Go(name, parent);
			go.Add<Button>().targetGraphic = go.Add<Image>();
			Text text = Label(go.transform, "Text", "");
			UI_Button b = (UI_Button)Add(go, t);
			b.txtFont = text;
			Localise(b, label ?? Words(name));
			return b;
		}

		/// <summary>A toggle (Image, Toggle, UI_ToggleButton) with its label; on, as Unity makes a new toggle.</summary>
		public static UI_ToggleButton Tog(Transform parent, string name, string label = null)
		{
			GameObject go = Go(name, parent);
			Toggle toggle = go.Add<Toggle>();
			toggle.targetGraphic = go.Add<Image>();
			toggle.isOn = true;
			Txt<FontSelector>(go.transform, "Label", label ?? Words(name));
			return go.Add<UI_ToggleButton>();
		}

		public static InputField Input(Transform parent, string name)
		{
			GameObject go = Go(name, parent);
			InputField field = go.Add<InputField>();
			field.targetGraphic = go.Add<Image>();
			return field;
		}

		/// <summary>An input field whose end of editing goes to UI_InputField.OnSubmit, as the scenes wire it.</summary>
		public static UI_InputField UiInput(Transform parent, string name)
		{
			InputField field = Input(parent, name);
			UI_InputField ui = field.gameObject.Add<UI_InputField>();
			field.onEndEdit.AddListener(ui.OnSubmit);
			return ui;
		}

		/// <summary>A marker object (verified mark, lock, profile panel) with a text saying what it is.</summary>
		public static GameObject Marker(Transform parent, string name)
		{
			return Label(parent, name, Words(name)).gameObject;
		}

		// ---- menus and boxes ----

		/// <summary>
		/// A menu or box: a root UI object with a CanvasGroup and the component T. set gives the fields
		/// that are no child of it (prefabs, other objects); then the fields that T and its bases below
		/// Menu/HUDBox declare get children named after them (counts: the size of array fields);
		/// btnBack/btnEnter are made when their labels are given.
		/// </summary>
		public static T Panel<T>(string back = "Back", string enter = null, Action<T> set = null, Dictionary<string, int> counts = null, string name = null) where T : MonoBehaviour
		{
			GameObject go = Go(name ?? typeof(T).Name);
			go.Add<CanvasGroup>();
			T c = go.Add<T>();
			set?.Invoke(c);
			Fill(c, counts);
			if (c is HUDBox box)
			{
				if (back != null) box.btnBack = Btn(go.transform, "btnBack", back);
				if (enter != null) box.btnEnter = Btn(go.transform, "btnEnter", enter);
			}
			else if (c is Menu menu && back != null) menu.btnBack = Btn(go.transform, "btnBack", back);
			return c;
		}

		/// <summary>Fields that stay empty in a scene: set by the code when it opens the box.</summary>
		static readonly HashSet<string> s_Unset = new HashSet<string> { "targetInputText", "txtInput" };

		/// <summary>Gives each empty UI field of c (declared below Menu/HUDBox/MonoBehaviour) a child named after it.</summary>
		public static void Fill(Component c, Dictionary<string, int> counts = null)
		{
			Type stop = c is HUDBox ? typeof(HUDBox) : c is Menu ? typeof(Menu) : typeof(MonoBehaviour);
			foreach (FieldInfo f in SerializedFields(c.GetType(), stop).ToList())
			{
				Type ft = f.FieldType;
				object cur = f.GetValue(c);
				if (s_Unset.Contains(f.Name)) continue;
				if (ft.IsArray)
				{
					int n = counts != null && counts.TryGetValue(f.Name, out int k) ? k : 0;
					if (n == 0 || cur is Array a && a.Length > 0) continue;
					Array arr = Array.CreateInstance(ft.GetElementType(), n);
					for (int i = 0; i < n; i++) arr.SetValue(Make(ft.GetElementType(), c.transform, f.Name + (i + 1)), i);
					f.SetValue(c, arr);
				}
				else if (cur is Object o ? !o : cur == null)
				{
					object v = Make(ft, c.transform, f.Name);
					if (v != null) f.SetValue(c, v);
				}
			}
		}

		/// <summary>The child a field of type t stands for, or null for what no child stands for (sprites, sounds, prefabs...).</summary>
		static object Make(Type t, Transform parent, string name)
		{
			if (typeof(UI_Button).IsAssignableFrom(t)) return Btn(t, parent, name, null);
			if (typeof(FontSelector).IsAssignableFrom(t)) return Txt(t, parent, name, "");
			if (t == typeof(UI_ToggleButton)) return Tog(parent, name);
			if (t == typeof(UI_InputField)) return UiInput(parent, name);
			if (t == typeof(InputField)) return Input(parent, name);
			if (t == typeof(Text)) return Label(parent, name, "");
			if (t == typeof(Image)) return Go(name, parent).Add<Image>();
			if (t == typeof(RawImage)) return Go(name, parent).Add<RawImage>();
			if (t == typeof(UI_Image))
			{
				UI_Image img = Go(name, parent).Add<UI_Image>();
				img.imgIcon = img.GetComponent<RawImage>();
				return img;
			}
			if (t == typeof(GameObject)) return name.StartsWith("obj") ? Marker(parent, name) : Go(name, parent);
			if (t == typeof(Transform) || t == typeof(RectTransform)) return Go(name, parent).transform;
			return null;
		}

		// ---- resources ----

		/// <summary>A prefab of src/Resources (Resources.Load as GameObject); logs when it is missing.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject go = Resources.Load(path) as GameObject;
			if (!go) Debug.LogWarning("host: prefab not found in Resources: " + path);
			return go;
		}

		public static T Asset<T>(string path) where T : Object { return Resources.Load(path, typeof(T)) as T; }
	}
}
