// Stand-in for UnityEngine.Resources: prefabs are not written, so Load returns a blank placeholder prefab
// (an inactive template, not in the scene) named after the path's last part, carrying the game scripts the table
// Resources/prefabs.txt names (read from AppContext.BaseDirectory). Art (textures, audio, atlases) is a blank object.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static List<string[]> table;   // { prefab path, child path or "", scripts }
		// untyped loads under these folders are art, not prefabs
		static readonly string[][] art = { new[] { "snd/", "AudioClip" }, new[] { "pet/icon/", "Texture2D" }, new[] { "resource_svn/", "Texture2D" } };

		internal static void clear() { cache.Clear(); table = null; }

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (path == null) return null;   // as Unity: nothing under no path (c_music.unmutemusic before any music)
			if (type == null)
				foreach (string[] a in art)
					if (path.StartsWith(a[0], StringComparison.OrdinalIgnoreCase)) type = Engine.find_type(a[1]);
			if (type == null || type == typeof(Object)) type = typeof(GameObject);
			string key = path + "|" + type.Name;
			Object o;
			if (cache.TryGetValue(key, out o) && o) return o;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject)) o = prefab(path, last);
			else if (typeof(Component).IsAssignableFrom(type)) o = prefab(path, last).GetComponent(type);
			else { o = (Object)Activator.CreateInstance(type, true); o.name = last; }
			cache[key] = o;
			return o;
		}

		public static void UnloadUnusedAssets() { }

		static GameObject prefab(string path, string name)
		{
			GameObject go = new GameObject(name);
			go.in_scene = false;
			go.placeholder = true;
			List<Transform> strict = new List<Transform>();
			foreach (string[] row in rows())
			{
				if (!string.Equals(row[0], path, StringComparison.OrdinalIgnoreCase)) continue;
				// a child line may start with '!' (the child starts inactive) and end with '@ x,y' (its local position);
				// '~' before a path or child path: that object is strict (Find there creates nothing), as its code
				// looks up by name what it adds itself
				string child = row[1].TrimStart('!', '~');
				string marks = row[1].Substring(0, row[1].Length - child.Length);
				int at = child.IndexOf('@');
				Transform t = child.Length == 0 ? go.transform : go.transform.Find((at < 0 ? child : child.Substring(0, at)).Trim());
				if (at >= 0) {
					string[] xy = child.Substring(at + 1).Split(',');
					t.localPosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
				}
				if (marks.Contains("!")) t.gameObject.SetActive(false);
				if (marks.Contains("~")) strict.Add(t);
				foreach (string s in row[2].Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					bool optional = s.EndsWith("?");
					string cls = s.TrimEnd('?');
					Type st = Engine.find_type(cls);
					if (st != null) { if (t.go.find_component(st) == null) t.go.AddComponent(st); }
					else if (!optional) Debug.LogError("prefabs.txt: no class " + cls + " for " + path);
				}
			}
			foreach (Transform t in strict) t.go.placeholder = false;
			return go;
		}

		// lines: "[~]path = Script1, Script2", "path > [~][!]child/path [@ x,y] = Script?" ; '#' starts a comment; '?' = optional class
		static List<string[]> rows()
		{
			if (table != null) return table;
			table = new List<string[]>();
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "prefabs.txt");
			if (!File.Exists(file)) return table;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw;
				int hash = line.IndexOf('#');
				if (hash >= 0) line = line.Substring(0, hash);
				if (line.Trim().Length == 0) continue;
				int eq = line.IndexOf('=');
				string left = eq < 0 ? line : line.Substring(0, eq), scripts = eq < 0 ? "" : line.Substring(eq + 1);
				int gt = left.IndexOf('>');
				string p = (gt < 0 ? left : left.Substring(0, gt)).Trim(), child = gt < 0 ? "" : left.Substring(gt + 1).Trim();
				if (p.StartsWith("~")) { p = p.Substring(1); child = "~" + child; }
				table.Add(new[] { p, child, scripts.Trim() });
			}
			return table;
		}
	}
}
