// Unity engine stand-in: the immediate-mode GUI (GUI, GUILayout, GUILayoutOption, GUISkin). Nothing is
// drawn: the labels and buttons of a frame's OnGUI are listed in GUI.Drawn, and GUI.Tap(label) makes
// that button return true once in the next OnGUI.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class GUI
	{
		/// <summary>One label, image or button that OnGUI drew.</summary>
		public sealed class Item
		{
			public readonly string Kind, Text;
			public Item(string kind, string text) { Kind = kind; Text = text; }
			public override string ToString() { return Kind + ": " + Text; }
		}

		static readonly List<Item> s_Drawn = new List<Item>();
		static string s_Tap, s_Tapping;

		public static Color color { get; set; } = Color.white;

		/// <summary>What OnGUI drew in the last frame, in order.</summary>
		public static IReadOnlyList<Item> Drawn { get { return s_Drawn; } }

		/// <summary>The button with this label returns true once in the next OnGUI; false when the last frame drew no such button.</summary>
		public static bool Tap(string label)
		{
			s_Tap = label;
			return s_Drawn.Exists(i => i.Kind == "button" && i.Text == label);
		}

		static partial void OnBeginFrame()
		{
			s_Drawn.Clear();
			s_Tapping = s_Tap;
			s_Tap = null;
		}

		internal static void DrawLabel(string kind, string text) { s_Drawn.Add(new Item(kind, text ?? "")); }

		internal static bool DrawButton(string text)
		{
			s_Drawn.Add(new Item("button", text ?? ""));
			if (s_Tapping == null || s_Tapping != text) return false;
			s_Tapping = null;
			return true;
		}
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.DrawLabel("label", text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.DrawLabel("image", image != null ? image.name : ""); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DrawButton(text); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
	}

	/// <summary>A GUI skin asset; the scripts only check that it loaded.</summary>
	public sealed class GUISkin : Object { }
}
