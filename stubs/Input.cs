// Stand-in for the Unity engine: Input (keys and touches that the host sets for a frame), PlayerPrefs kept in a
// file, and Resources read from the game's Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode> { { "space", KeyCode.Space }, { "escape", KeyCode.Escape }, { "menu", KeyCode.Menu }, { "up", KeyCode.UpArrow } };

		// what the host gives the coming frame; a key is down for that one frame
		public static bool Press(string key)
		{
			if (!names.ContainsKey(key)) return false;
			keys.Add(names[key]);
			return true;
		}
		public static void SetTouch(TouchPhase phase, float x, float y) { current = new[] { new Touch { phase = phase, position = new Vector2(x, y) } }; }
		internal static void next() { keys.Clear(); current = new Touch[0]; }

		public static bool GetKey(string name) { return names.ContainsKey(name) && keys.Contains(names[name]); }
		public static bool GetKeyDown(string name) { return GetKey(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Touch[] touches { get { return current.ToArray(); } }
	}

	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		internal static string file;

		// read at start from the file the host names; written on Save, on quit and when the host ends
		public static void Open(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(l => l.Length == 3))
				prefs[line[0]] = line[1] == "int" ? int.Parse(line[2]) : line[1] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
		}
		public static IEnumerable<string> Lines()
		{
			return prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
		}
		public static void Save() { if (file != null) File.WriteAllLines(file, Lines()); }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// the game's Resources folder, copied beside the program
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string found = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			return found == null ? null : new TextAsset { name = path, text = File.ReadAllText(found) };
		}
	}
}
