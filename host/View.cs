// What the player sees and touches: `screen` lists every open menu and box (and the other UI in
// the scene) with its texts, buttons, toggles, input fields and tappable objects; `tap`, `type`
// and `drag` find an object there by its name, its label, or "Section/name".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
	static class View
	{
		class Item
		{
			public string Kind, Name, Label, Section, Handle;
			public string PanelKind = "";
			public bool Enabled = true;
			public bool Popup { get { return PanelKind == "box"; } }
			public GameObject Go;
			public override string ToString()
			{
				string label = Kind == "text" || Kind == "image" ? ": " + Label : Label != "" ? " \"" + Label + "\"" : "";
				return "  " + Kind + " " + Handle + label + (Enabled ? "" : " (disabled)");
			}
		}

		// ---- reading the scene ----

		static List<Item> Collect()
		{
			List<Item> items = new List<Item>();
			foreach (GameObject root in EngineLoop.RootObjects())
				if (root.activeInHierarchy) Walk(root.transform, root.name, "", items);
			// objects of the same name in a section (list items, clones) get a number: NAME#1, NAME#2...
			foreach (IGrouping<string, Item> same in items.GroupBy(i => i.Section + "/" + i.Name))
			{
				int n = 0;
				foreach (Item i in same) i.Handle = same.Count() > 1 ? i.Name + "#" + ++n : i.Name;
			}
			return items;
		}

		/// <summary>The elements under t; a menu or box starts a section of its own and is skipped when none of its children is shown.</summary>
		static void Walk(Transform t, string section, string kind, List<Item> items)
		{
			GameObject go = t.gameObject;
			if (!go.activeInHierarchy || Mathf.Abs(t.localScale.x) < 0.01f) return;
			MonoBehaviour panel = (MonoBehaviour)go.GetComponent<Menu>() ?? go.GetComponent<HUDBox>();
			if (panel is FadeManager) return;
			if (panel != null)
			{
				if (!t.Cast<Transform>().Any(c => c.gameObject.activeSelf)) return;
				section = go.name;
				kind = panel is HUDBox ? "box" : "menu";
			}
			Item item = Element(go);
			if (item != null)
			{
				item.Section = section;
				item.PanelKind = kind;
				items.Add(item);
				if (item.Kind != "text" && item.Kind != "image") return;
			}
			foreach (Transform child in t.Cast<Transform>().ToArray()) Walk(child, section, kind, items);
		}

		/// <summary>The element an object is, or null: its children's texts make the label of a button.</summary>
		static Item Element(GameObject go)
		{
			Item item = new Item { Go = go, Name = go.name };
			Selectable selectable = go.GetComponent<Selectable>();
			if (go.GetComponent<InputField>() is InputField input) { item.Kind = "input"; item.Label = input.text ?? ""; }
			else if (go.GetComponent<Toggle>() is Toggle toggle) { item.Kind = "toggle"; item.Label = Texts(go) + (toggle.isOn ? " [on]" : " [off]"); }
			else if (go.GetComponent<Button>()) item.Kind = "button";
			else if (go.GetComponent<tk2dButton>()) item.Kind = "tap";
			else if (go.GetComponent<Collider>() && Receives(go, "OnClicked")) item.Kind = "drag";
			else if (go.GetComponent<Collider>() && Receives(go, "OnTriggerEnter")) item.Kind = "drop";
			else if (TextOf(go) is string text && text.Trim() != "") { item.Kind = "text"; item.Label = text.Trim(); }
			else if (SpriteOf(go) is string sprite) { item.Kind = "image"; item.Label = sprite; }
			else return null;
			if (item.Label == null) item.Label = Texts(go);
			if (selectable) item.Enabled = selectable.IsInteractable();
			return item;
		}

		static bool Receives(GameObject go, string method)
		{
			return go.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
		}

		static readonly Dictionary<Type, PropertyInfo> s_TextProps = new Dictionary<Type, PropertyInfo>();

		/// <summary>The shown text of a text component (UI Text, TextMesh, TextMeshPro, tk2d and EasyFont text meshes), or null.</summary>
		static string TextOf(GameObject go)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				Type t = c.GetType();
				if (c is InputField || c is FontSelector || c is UI_InputField) continue;
				if (!s_TextProps.TryGetValue(t, out PropertyInfo p))
					s_TextProps[t] = p = t.GetProperty("text", typeof(string)) ?? (t.Name.EndsWith("TextMesh") ? t.GetProperty("Text", typeof(string)) : null);
				if (p != null && (!(c is Behaviour b) || b.enabled)) return p.GetValue(c) as string;
			}
			return null;
		}

		/// <summary>The name of the sprite a SpriteRenderer shows (a picture of the game), or null.</summary>
		static string SpriteOf(GameObject go)
		{
			SpriteRenderer r = go.GetComponent<SpriteRenderer>();
			return r && r.enabled && r.sprite ? r.sprite.name : null;
		}

		/// <summary>The texts and pictures shown in go and its active children, joined.</summary>
		static string Texts(GameObject go)
		{
			List<string> texts = new List<string>();
			void Add(Transform t)
			{
				if (!t.gameObject.activeInHierarchy) return;
				string s = TextOf(t.gameObject);
				if (!string.IsNullOrWhiteSpace(s)) texts.Add(s.Trim());
				else if (SpriteOf(t.gameObject) is string sprite) texts.Add("[" + sprite + "]");
				foreach (Transform c in t) Add(c);
			}
			Add(go.transform);
			return string.Join(" / ", texts);
		}

		// ---- screen ----

		public static void Print(TextWriter w)
		{
			w.WriteLine("== " + SceneManager.GetActiveScene().name + " at " + Time.time.ToString("0.0") + " s");
			foreach (IGrouping<string, Item> section in Collect().GroupBy(i => i.Section))
			{
				string kind = section.First().PanelKind;
				w.WriteLine(section.Key + (kind != "" ? " (" + kind + ")" : ""));
				foreach (Item item in section) w.WriteLine(item);
			}
			if (GUI.Drawn.Count > 0)
			{
				w.WriteLine("OnGUI");
				foreach (GUI.Item drawn in GUI.Drawn) w.WriteLine("  gui " + drawn.Kind + " \"" + drawn.Text + "\"");
			}
		}

		// ---- finding ----

		/// <summary>"NAME REST" or "\"NAME WITH SPACES\" REST".</summary>
		public static (string, string) SplitName(string s)
		{
			s = s.Trim();
			if (s.StartsWith("\""))
			{
				int end = s.IndexOf('"', 1);
				if (end > 0) return (s.Substring(1, end - 1), s.Substring(end + 1).Trim());
			}
			int space = s.IndexOfAny(new[] { ' ', '\t' });
			return space < 0 ? (s, "") : (s.Substring(0, space), s.Substring(space + 1).Trim());
		}

		static Item Find(string name, params string[] kinds)
		{
			name = name.Trim().Trim('"');
			List<Item> found = Collect().Where(i => kinds.Contains(i.Kind) && Matches(i, name)).ToList();
			if (found.Count == 0) return null;
			Item best = found.OrderByDescending(i => i.Enabled).ThenByDescending(i => i.Popup).First();
			if (found.Count > 1) Console.WriteLine("(" + found.Count + " match \"" + name + "\"; using " + best.Section + "/" + best.Name + ")");
			return best;
		}

		static bool Matches(Item i, string name)
		{
			StringComparison ic = StringComparison.OrdinalIgnoreCase;
			return string.Equals(i.Name, name, ic) || string.Equals(i.Handle, name, ic) || string.Equals(i.Section + "/" + i.Name, name, ic)
				|| i.Label != "" && (string.Equals(i.Label, name, ic) || string.Equals(i.Label.Trim('[', ']'), name, ic) || string.Equals(i.Section + "/" + i.Label, name, ic));
		}

		static Exception NotFound(string what, string name) { return new Exception("no " + what + " named \"" + name.Trim('"') + "\" on screen"); }

		// ---- acting ----

		public static void Tap(string name)
		{
			Item item = Find(name, "button", "toggle", "tap", "drag");
			if (item == null)
			{
				if (GUI.Tap(name.Trim('"'))) return;
				throw NotFound("button or tappable object", name);
			}
			if (!item.Enabled) { Console.WriteLine(item.Name + " is not interactable"); return; }
			GameObject go = item.Go;
			switch (item.Kind)
			{
				case "button": case "toggle": Click(go); break;
				case "tap": go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver); break;
				default: Finger(go.transform.position, go.transform.position); break;
			}
		}

		/// <summary>A click as the event system gives it: pointer down, up and click to the object's handlers.</summary>
		static void Click(GameObject go)
		{
			PointerEventData data = new PointerEventData(EventSystem.current) { position = go.transform.position };
			MonoBehaviour[] handlers = go.GetComponents<MonoBehaviour>();
			foreach (IPointerDownHandler h in handlers.OfType<IPointerDownHandler>()) h.OnPointerDown(data);
			foreach (IPointerUpHandler h in handlers.OfType<IPointerUpHandler>()) h.OnPointerUp(data);
			foreach (IPointerClickHandler h in handlers.OfType<IPointerClickHandler>()) h.OnPointerClick(data);
		}

		/// <summary>A finger touches the screen where from is seen, moves to where to is seen (holding half a second there), and lifts.</summary>
		static void Finger(Vector3 from, Vector3 to)
		{
			Camera cam = QuadUI.instance && QuadUI.instance.cam ? QuadUI.instance.cam : Camera.main;
			Vector2 a = cam.WorldToScreenPoint(from), b = cam.WorldToScreenPoint(to);
			Input.SetTouches(new Touch { phase = TouchPhase.Began, position = a, rawPosition = a, tapCount = 1 });
			EngineLoop.Step();
			if (b != a)
			{
				Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = b, rawPosition = b, deltaPosition = b - a });
				EngineLoop.Run(0.5f);
			}
			Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = b, rawPosition = b });
		}

		public static void Type(string name, string text)
		{
			Item item = Find(name, "input") ?? throw NotFound("input field", name);
			InputField field = item.Go.GetComponent<InputField>();
			field.text = text;
			field.onEndEdit.Invoke(text);
		}

		/// <summary>A touch on the object, moved onto the other one, then lifted: the object follows the finger and the triggers fire.</summary>
		public static void Drag(string name, string onto)
		{
			Item item = Find(name, "drag") ?? throw NotFound("draggable object", name);
			Item target = Find(onto, "drop", "tap", "drag", "text") ?? throw NotFound("object", onto);
			Finger(item.Go.transform.position, target.Go.transform.position);
		}
	}
}
