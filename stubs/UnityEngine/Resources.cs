// A stand-in for the Unity engine: Resources (host-registered assets, text files, blank placeholders) and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		/// <summary>
		/// When neither a registered asset nor a text file exists, this stub returns a new blank
		/// object for GameObject, Texture and AudioClip requests. Unity's Resources.Load returns
		/// null for a missing path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			Object asset;
			if (registered.TryGetValue(path, out asset) && asset)
			{
				if (type == null || type.IsInstanceOfType(asset)) return asset;
				GameObject go = asset as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			}

			string key = path + "|" + (type == null ? "" : type.FullName);
			if (loaded.TryGetValue(key, out asset) && asset) return asset;
			asset = LoadNew(path, type);
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		static Object LoadNew(string path, Type type)
		{
			if (type == null || type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { m_name = LastPart(path) };
			}
			// missing art: a blank placeholder of the asked type
			if (type == null)
			{
				if (path.StartsWith("Audio/")) type = typeof(AudioClip);
				else if (path.StartsWith("Texture/")) type = typeof(Texture);
				else type = typeof(GameObject);
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				World.assetDepth++;
				try { return new GameObject(LastPart(path)); }
				finally { World.assetDepth--; }
			}
			if (type == typeof(Texture)) return new Texture { m_name = LastPart(path) };
			if (type == typeof(AudioClip)) return new AudioClip { m_name = LastPart(path) };
			return null;
		}

		static string LastPart(string path)
		{
			int i = path.LastIndexOf('/');
			return i < 0 ? path : path.Substring(i + 1);
		}

		internal static void Clear()
		{
			registered.Clear();
			loaded.Clear();
		}

		/// <summary>
		/// Both are empty here. In Unity, UnloadAsset frees the asset's memory and
		/// UnloadUnusedAssets frees assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		// file format: one entry a line, "<i|f|s>\t<key>\t<value>", with \\, \t, \n and \r escaped
		public static void Save()
		{
			string path = EngineHost.PlayerPrefsPath;
			if (string.IsNullOrEmpty(path)) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
					: Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		internal static void LoadFile(string path)
		{
			values.Clear();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), val = Unescape(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(val, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[key] = float.Parse(val, CultureInfo.InvariantCulture);
				else values[key] = val;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
