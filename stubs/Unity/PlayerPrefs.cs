// Stand-in for UnityEngine.PlayerPrefs (ints, floats, strings kept in PlayerPrefs.json under
// Application.persistentDataPath, saved on every change) and the PlayerPrefsX plug-in (int arrays kept in PlayerPrefs).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static Store store;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void load()
		{
			store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
		}
		static Store s { get { if (store == null) load(); return store; } }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonConvert.SerializeObject(s, Formatting.Indented));
		}

		static void remove(string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }

		/// <summary>
		/// Each setter writes the whole file to disk at once, whereas Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { remove(key); s.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { remove(key); s.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { remove(key); s.strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int default_value) { int v; return s.ints.TryGetValue(key, out v) ? v : default_value; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float default_value) { float v; return s.floats.TryGetValue(key, out v) ? v : default_value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string default_value) { string v; return s.strings.TryGetValue(key, out v) ? v : default_value; }
		public static bool HasKey(string key) { return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }
	}
}

// the PlayerPrefsX plug-in: int arrays as a comma list in a PlayerPrefs string
public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] values)
	{
		UnityEngine.PlayerPrefs.SetString(key, string.Join(",", values ?? new int[0]));
		return true;
	}
	public static int[] GetIntArray(string key)
	{
		string v = UnityEngine.PlayerPrefs.GetString(key, "");
		return v.Length == 0 ? new int[0] : Array.ConvertAll(v.Split(','), int.Parse);
	}
}
