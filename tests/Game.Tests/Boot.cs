using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the server stand-in once, and boots the game through GameStart on a fresh prefs folder, as Play does.
public static class Boot
{
	public static GameServer server;

	public static void start(string prefs = null)
	{
		if (server == null) {
			server = new GameServer(0).start();
		}
		if (prefs == null) {
			prefs = Path.Combine(Path.GetTempPath(), "game_tests", Guid.NewGuid().ToString("N"));
		}
		Directory.CreateDirectory(prefs);
		Engine.log = TextWriter.Null;
		// one process boots the game many times: the game's own relogin clears its managers' state in between
		GameObject last = GameObject.Find("GameStart");
		if (last != null) {
			((GameStart)last.GetComponent("GameStart")).relogin();
		}
		Engine.reset(prefs);
		config.ip_login = server.url;
		new GameObject("GameStart").AddComponent<GameStart>();
		Assert.True(Engine.run_until(() => ui("Panel_login/mc_area/mc_areas/one_server0") != null, 10));
	}

	// every guide step the tree checks: an account that holds them all meets no guide
	public const string guide_done = "0,4005101,4005107,4005109,4005110,4005111,4005114,4005115,4005116,4005117,4005118,4005119,4005120,4005121,4005123,4005124,4005127,4005130,4005131,4005132,4005133,4005134,4005136,4005138,4005139,4005140";

	// boots, makes a guest account past the guide, lets setup change its server state, and enters the main city
	public static ServerAccount enter_city(Action<ServerAccount> setup = null)
	{
		ServerAccount account = enter(a => {
			a.user.xinshou = guide_done;
			if (setup != null) setup(a);
		});
		Assert.True(wait_for(() => shown("Panel_zhu_jie_mian") && shown("Panel_topui")));
		return account;
	}

	// boots, makes a guest account, lets setup change its server state, and enters the game (a new account meets the guide)
	public static ServerAccount enter(Action<ServerAccount> setup)
	{
		start();
		click("Panel_login/mc_quick/btn_reg_quick");
		Assert.True(wait_for(() => shown("Panel_login/btn_enter")));
		ServerAccount account = server.account(LoginProcess.key_id);
		if (setup != null) setup(account);
		click("Panel_login/btn_enter");
		Assert.True(wait_for(() => ui("Panel_loading_empty") == null && ui("Panel_login") == null));
		Engine.run(1);
		return account;
	}

	public static string prefs_folder { get { return Application.persistentDataPath; } }

	// an object under Panel_ui, without creating placeholder children (a name may hold a '/', as the game names some
	// objects after their prefab's path)
	public static GameObject ui(string path)
	{
		GameObject root = GameObject.Find("Panel_ui");
		return root == null ? null : ui(root.transform, path);
	}

	static GameObject ui(Transform t, string rest)
	{
		GameObject found = null;
		foreach (Transform c in t) {
			GameObject go = rest == c.name ? c.gameObject : rest.StartsWith(c.name + "/") ? ui(c, rest.Substring(c.name.Length + 1)) : null;
			if (go != null) found = go;
		}
		return found;
	}

	public static bool shown(string path)
	{
		GameObject go = ui(path);
		return go != null && go.activeInHierarchy;
	}

	public static string label(string path)
	{
		GameObject go = ui(path);
		UILabel[] l = go == null ? new UILabel[0] : go.GetComponents<UILabel>();
		return l.Length == 0 ? null : l[0].text;
	}

	public static void click(string path)
	{
		GameObject go = ui(path);
		Assert.True(go != null, "no " + path);
		Engine.click(go);
	}

	// the alert of an Error_tip id shows; its OK closes it
	public static void alert(int code)
	{
		Assert.True(wait_for(() => shown("Panel_alert")));
		Assert.Equal(Error_tipInfo.getItem(code).tips, label("Panel_alert/txt_content"));
		click("Panel_alert/btn_ok");
		Engine.step();
	}

	// items or money through the game's GM panel, as a player types them in (1 diamonds, 2 gold, 3 exp, 4 stamina)
	public static void gm_add_item(int item_id, int num)
	{
		Engine.type(ui("DebugGM/mc_cmd/txt_item_add"), item_id + "");
		Engine.type(ui("DebugGM/mc_cmd/txt_item_num"), num + "");
		click("DebugGM/mc_cmd/btn_add_item");
	}

	public static bool wait_for(Func<bool> cond, float seconds = 10)
	{
		return Engine.run_until(cond, seconds);
	}
}
