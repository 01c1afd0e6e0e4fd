// The host's part of the game scene (what the Unity player did): points config.ip_login at the server given on the
// command line, creates the GameStart object, runs frames, prints the UI under Panel_ui and reads typed commands.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length < 1) {
			Console.WriteLine("usage: Play http://127.0.0.1:PORT [PREFS_FOLDER]");
			return 2;
		}
		string prefs = args.Length > 1 ? args[1] : Path.Combine(Environment.CurrentDirectory, ".play_prefs");
		Directory.CreateDirectory(prefs);
		Engine.reset(prefs);
		Engine.log = TextWriter.Null;
		config.ip_login = args[0].TrimEnd('/');
		new GameObject("GameStart").AddComponent<GameStart>();
		Engine.run(2);
		show(null);
		Console.WriteLine("commands: click PATH | type PATH TEXT | drag PATH PATH ... | wait SECONDS | show [PATH] | quit");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				switch (words[0]) {
				case "quit":
					return 0;
				case "wait":
					Engine.run(float.Parse(words[1]));
					break;
				case "show":
					show(words.Length > 1 ? words[1] : null);
					continue;
				case "click":
					Engine.click(find(words[1]));
					break;
				case "type":
					Engine.type(find(words[1]), words.Length > 2 ? words[2] : string.Empty);
					break;
				case "drag":
					string[] paths = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
					GameObject[] path = new GameObject[paths.Length - 1];
					for (int i = 1; i < paths.Length; i++) path[i - 1] = find(paths[i]);
					Engine.drag(path);
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					continue;
				}
				Engine.run(1.5f);
				show(null);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}

	// PATH is a path of active objects under Panel_ui, e.g. Panel_login/mc_quick/btn_reg_quick
	static GameObject find(string path)
	{
		Transform t = MM.Panel_ui.transform;
		string[] parts = path.Split('/');
		for (int k = 0; k < parts.Length; ) {
			Transform next = null;
			// a name may hold '/' itself (UIUtil.makeui names a clone by its resource path): the longest one that fits
			int n = parts.Length - k;
			for (; n >= 1 && next == null; n--) {
				string part = string.Join("/", parts, k, n);
				foreach (Transform c in t) {
					if (c.name == part && c.gameObject.activeSelf) next = c;
				}
			}
			if (next == null) throw new Exception("no such object: " + path);
			t = next;
			k += n + 1;
		}
		return t.gameObject;
	}

	static void show(string path)
	{
		GameObject root = path == null ? MM.Panel_ui : find(path);
		print(root.transform, 0);
	}

	static void print(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		string line = new string(' ', depth * 2) + t.name;
		foreach (Component c in t.gameObject.GetComponents<Component>()) {
			if (c is UILabel) line += " \"" + ((UILabel)c).text + "\"";
			if (c is UISprite && !string.IsNullOrEmpty(((UISprite)c).spriteName)) line += " [" + ((UISprite)c).spriteName + "]";
		}
		// the screen is 640 x 1136 around Panel_ui's centre: panels slid past it are off screen
		Vector3 p = t.position - MM.Panel_ui.transform.position;
		if (Mathf.Abs(p.x) > 700 || Mathf.Abs(p.y) > 700) {
			Console.WriteLine(line + " (off screen)");
			return;
		}
		Console.WriteLine(line);
		foreach (Transform c in t) print(c, depth + 1);
	}
}
