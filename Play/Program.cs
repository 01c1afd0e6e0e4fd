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
		Console.WriteLine("commands: click PATH | type PATH TEXT | drag PATH PATH ... | wait SECONDS | pause | resume | show [PATH] | quit");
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
				// the app goes to the background (no frames until resume; real time goes on) and comes back
				case "pause":
					Engine.pause(true);
					continue;
				case "resume":
					Engine.pause(false);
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

	// PATH is a path of active objects under Panel_ui, e.g. Panel_login/mc_quick/btn_reg_quick (a name may hold a '/',
	// as the game names some objects after their prefab's path)
	static GameObject find(string path)
	{
		GameObject go = find(MM.Panel_ui.transform, path);
		if (go == null) throw new Exception("no such object: " + path);
		return go;
	}

	static GameObject find(Transform t, string rest)
	{
		GameObject found = null;
		foreach (Transform c in t) {
			if (!c.gameObject.activeSelf) continue;
			GameObject go = rest == c.name ? c.gameObject : rest.StartsWith(c.name + "/") ? find(c, rest.Substring(c.name.Length + 1)) : null;
			if (go != null) found = go;
		}
		return found;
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
			if (c is UITexture && ((UITexture)c).material != null && ((UITexture)c).material.mainTexture != null) line += " <" + ((UITexture)c).material.mainTexture.name + ">";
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
