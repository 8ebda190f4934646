// Unity engine stand-in: Resources.Load from the folder "Resources" beside the running program.
// A prefab (<path>.json) becomes a GameObject tree kept as an asset (inactive, never found, never
// run; Instantiate gives a live copy); text data becomes a TextAsset, a .png a Texture2D or Sprite;
// missing art and sound give blank placeholders named after the path's last part.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_TextExtensions = { ".json", ".txt", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };
		static readonly string[] s_AudioExtensions = { ".wav", ".ogg", ".mp3", ".aif", ".aiff" };
		static readonly Type[] s_Placeholders = { typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(AudioClip), typeof(Font), typeof(Material) };

		/// <summary>The folder searched; by default "Resources" beside the running program.</summary>
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = Root + "|" + type.FullName + "|" + path;
			if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
			Object asset = Find(path, type);
			if (asset != null) s_Cache[key] = asset;
			return asset;
		}

		static Object Find(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string file = null;
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, name + ".*"))
					if (Path.GetFileNameWithoutExtension(f) == name) { file = f; break; }
			string ext = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".json" && type.IsAssignableFrom(typeof(GameObject)) || ext == ".json" && typeof(Component).IsAssignableFrom(type))
			{
				// One asset per prefab, whatever type it was asked as; cached before its fields are
				// set, so that a prefab may refer to itself.
				string key = "prefab|" + path;
				GameObject prefab = s_Cache.TryGetValue(key, out Object p) && p ? (GameObject)p : PrefabReader.ReadAsset(file, name, o => s_Cache[key] = o);
				if (prefab != null) return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
			}
			if (Array.IndexOf(s_TextExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = name };
			if (ext == ".png" && (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite)))
			{
				Texture2D tex = new Texture2D(2, 2) { name = name };
				tex.LoadImage(File.ReadAllBytes(file));
				if (type != typeof(Sprite)) return tex;
				Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				sprite.name = name;
				return sprite;
			}
			// Art and sound are missing: a blank placeholder of the asked type (an untyped load of a
			// sound file, or of a path in a sound folder, gives an AudioClip).
			Type placeholder = Array.Find(s_Placeholders, t => type == t);
			if (placeholder == null && type == typeof(Object) && (Array.IndexOf(s_AudioExtensions, ext) >= 0
				|| file == null && System.Text.RegularExpressions.Regex.IsMatch(path, "sfx|music|sound|audio", System.Text.RegularExpressions.RegexOptions.IgnoreCase)))
				placeholder = typeof(AudioClip);
			if (placeholder == null) return null;
			Object blank = placeholder == typeof(Sprite) ? Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f))
				: placeholder == typeof(Material) ? new Material(Shader.Find("Sprites/Default"))
				: placeholder == typeof(Texture) || placeholder == typeof(Texture2D) ? new Texture2D(4, 4)
				: (Object)Activator.CreateInstance(placeholder, true);
			blank.name = name;
			return blank;
		}
	}
}
