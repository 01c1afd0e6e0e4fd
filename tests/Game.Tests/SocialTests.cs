/*
 * Drives the social panel opened from the top bar through Boot's UI helpers. enter_with_players
 * zeroes every server account and seeds three named players above the test's own. tab clicks a tab
 * and waits until every row is rebuilt; row and rows read rows named by account id. The tests
 * check ranking order, likes with their tili reward and daily limit, the detail panel, scrolling
 * and closing. The last tests call FPS, MD5, the two DES ciphers, TrieTree and ObjectPoolManager
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

// Issue 15: rankings, likes and player detail from the top bar; the helper classes through their public calls.
public class SocialTests
{
	/// <summary>
	/// list is the row container: one child per account, named by its id, plus an mc_box child.
	/// </summary>
	const string tabs = "Panel_social/pet_zhu/mc/", list = tabs + "panel_list";

	// three players above me on every tab (every account left by other tests drops to nothing), and me fourth
	static ServerAccount a, b, c, me;

	static void enter_with_players()
	{
		me = Boot.enter_city(mine => { lock (Boot.server) {
			foreach (ServerAccount x in Boot.server.accounts) {
				// Zeroing every account's figures and fuben ranks leftovers from earlier tests
				// below the four seeded players.
				x.user.zhanli = x.user.exp = x.user.diamond_chongzhi = 0;
				x.fuben.Clear();
			}
			// Each figure falls from Ann to Bob to Cid to the test's own account, so that order
			// holds on every tab.
			a = player("Ann", 5000, 6000, 980, 6500020, mine);
			b = player("Bob", 3000, 1500, 300, 6500009, mine);
			c = player("Cid", 2000, 600, 120, 6500003, mine);
			// A null name reuses the account passed in as mine instead of creating a new one.
			player(null, 1000, 300, 60, 6500001, mine);
		} });
		tab("Panel_topui/down/mc_btns/paihang", "战力");
	}

	static ServerAccount player(string name, int zhanli, int exp, int chongzhi, int battle, ServerAccount mine)
	{
		ServerAccount x = name == null ? mine : Boot.server.create(null, "", "", name);
		x.user.zhanli = zhanli;
		x.user.exp = exp;
		x.user.diamond_chongzhi = chongzhi;
		// Chapter 1 holds two entries, and the second entry's battle id differs per player for the
		// furthest-battle tab.
		x.fuben.Add(new FubenData { user_id = x.base_data.id, chap_id = 1, stars_string = "6500001,3;" + battle + ",1" });
		// a trial chapter's battles are not dungeon progress
		if (x == mine) x.fuben.Add(new FubenData { user_id = x.base_data.id, chap_id = 10001, stars_string = "6510104,3" });
		return x;
	}

	static List<string> rows()
	{
		List<string> names = new List<string>();
		foreach (Transform t in Boot.ui(list).transform) {
			// Row names are account ids in hierarchy order; mc_box is the container's own child,
			// not a row.
			if (t.name != "mc_box") names.Add(t.name);
		}
		return names;
	}

	static string row(ServerAccount x, string part)
	{
		return Boot.label(list + "/" + x.base_data.id + "/" + part);
	}

	// a tab (or the top bar's button) and every row of its list rebuilt
	static void tab(string button, string type)
	{
		// A full Panel_ path is clicked as given; a short name is taken under tabs.
		Boot.click(button.StartsWith("Panel_") ? button : tabs + button);
		Assert.True(Boot.wait_for(() => {
			// Right after the click the list may not exist yet, which counts as no rows.
			List<string> r = Boot.ui(list) == null ? new List<string>() : rows();
			// The row count alone could match the previous tab, so the last row's txt_type must
			// also show the new type; the count test short-circuits before an empty list is
			// indexed.
			return r.Count == Boot.server.accounts.Count && Boot.label(list + "/" + r[r.Count - 1] + "/mc_level/txt_type") == type;
		}));
	}

	[Fact]
	public void four_tabs_rank_every_player_by_power_level_recharge_and_furthest_battle()
	{
		enter_with_players();
		string[] order = { a.base_data.id + "", b.base_data.id + "", c.base_data.id + "", me.base_data.id + "" };
		Assert.Equal(order, rows().GetRange(0, 4));
		// On the power tab txt_lv carries the ranked figure, and an unliked player shows x0.
		Assert.Equal(new[] { "5000", "Ann", "战力", "x0" }, new[] { row(a, "mc_level/txt_lv"), row(a, "mc_level/txt_name"), row(a, "mc_level/txt_type"), row(a, "icon_zan/txt_num") });
		// Third place shows the sprite ui_paiming3 and hides the text rank; fourth place shows the
		// number as text.
		Assert.Equal("ui_paiming3", Boot.ui(list + "/" + c.base_data.id + "/mc_rank").GetComponent<UISprite>().spriteName);
		Assert.False(Boot.shown(list + "/" + c.base_data.id + "/txt_rank"));
		Assert.Equal("4", row(me, "txt_rank"));
		Assert.Equal("ui_dlhuidi2", Boot.ui(list + "/" + me.base_data.id + "/bg").GetComponent<UISprite>().spriteName);

		// Each entry holds a tab button, its type label, Ann's figure and Cid's figure. The level
		// tab shows 11 for 6000 exp and 4 for 600, while recharge shows the raw amount.
		string[][] figures = { new[] { "dengji", "等级", "11", "4" }, new[] { "chongzhi", "充值", "980", "120" }, new[] { "btn_farest", "关卡", "30", "4" } };
		foreach (string[] f in figures) {
			tab(f[0], f[1]);
			Assert.Equal(order, rows().GetRange(0, 4));
			Assert.Equal(new[] { f[1], f[2], f[3] }, new[] { row(a, "mc_level/txt_type"), row(a, "mc_level/txt_lv"), row(c, "mc_level/txt_lv") });
		}
	}

	[Fact]
	public void a_like_gives_stamina_and_counts_up_on_any_tab_once_a_day()
	{
		enter_with_players();
		int tili = me.user.tili;
		// A first like on Ann raises her count and gives the liker zan_tili on both the server and
		// the client.
		Boot.click(list + "/" + a.base_data.id + "/btn_zan");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_alert_ok") != null));
		Assert.Equal(Error_tipInfo.getItem(1132).tips, Boot.label("Panel_alert_ok/txt_content"));
		Assert.Equal("x1", row(a, "icon_zan/txt_num"));
		Assert.Equal(1, a.zan);
		Assert.Equal(tili + Boot.server.zan_tili, me.user.tili);
		Assert.Equal(tili + Boot.server.zan_tili, UserInfoManager.base_info.tili);
		Boot.click("Panel_alert_ok/btn_ok");

		tab("chongzhi", "充值");
		Assert.Equal("x1", row(a, "icon_zan/txt_num"));
		// A second like the same day, even from another tab, gets tip 1088 and changes nothing.
		Boot.click(list + "/" + a.base_data.id + "/btn_zan");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_alert/txt_content") == Error_tipInfo.getItem(1088).tips));
		Assert.Equal(1, a.zan);
		Assert.Equal(tili + Boot.server.zan_tili, me.user.tili);

		Boot.click("Panel_alert/btn_ok");
		// Moving server time a day ahead allows another like; the shift is taken back afterwards.
		lock (Boot.server) Boot.server.time_shift += 24 * 3600;
		tab("dengji", "等级");
		Boot.click(list + "/" + a.base_data.id + "/btn_zan");
		Assert.True(Boot.wait_for(() => row(a, "icon_zan/txt_num") == "x2"));
		lock (Boot.server) Boot.server.time_shift -= 24 * 3600;
		Assert.Equal(2, a.zan);
	}

	[Fact]
	public void a_level_row_opens_the_players_head_level_name_and_team()
	{
		enter_with_players();
		// Only two of the five zhengxing entries are pet ids, so mc_pets gets two children.
		b.user.zhengxing = b.pets[0].pet_id + ",0," + b.pets[2].pet_id + ",0,0";
		tab("dengji", "等级");
		Boot.click(list + "/" + b.base_data.id);
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_zan_info/mc_pets") != null));
		Assert.Equal(2, Boot.ui("Panel_zan_info/mc_pets").transform.childCount);
		// Bob's 1500 exp shows as level 6.
		Assert.Equal("6", Boot.label("Panel_zan_info/mc_level/txt_lv"));
		Assert.Equal("Bob", Boot.label("Panel_zan_info/mc_level/txt_name"));
		Assert.NotNull(Boot.ui("Panel_zan_info/mc_quan/Texture"));
		Boot.click("Panel_zan_info/alpha_bg");
		// One Engine.step is enough for the closed panel to be gone.
		Engine.step();
		Assert.Null(Boot.ui("Panel_zan_info"));
	}

	[Fact]
	public void the_list_scrolls_after_a_tab_change_and_close_goes_home()
	{
		enter_with_players();
		tab("dengji", "等级");
		Transform panel = Boot.ui(list).transform;
		GameObject back = Boot.ui(list + "/mc_box/mc_di_make_panel_cant_move");
		float y = panel.localPosition.y;
		// Dragging from the fixed background onto this account's row must move the list up by more
		// than 100.
		Engine.drag(back, Boot.ui(list + "/" + me.base_data.id));
		Assert.True(panel.localPosition.y > y + 100);

		Boot.click(tabs + "close");
		Engine.step();
		Assert.Null(Boot.ui("Panel_social"));
		// Closing brings the zhuye button back to the di_button3 background.
		Assert.Equal("di_button3", Boot.ui("Panel_topui/down/mc_btns/zhuye/one_bg").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void fps_label_shows_the_frame_rate_every_half_second()
	{
		GameObject go = new GameObject("fps");
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<FPS>();
		// Nothing is written in the first 0.4 seconds; the label updates once another 0.2 seconds
		// passes the half-second mark.
		Engine.run(0.4f);
		Assert.True(string.IsNullOrEmpty(label.text));
		Engine.run(0.2f);
		Assert.Equal("30.00", label.text);
		UnityEngine.Object.Destroy(go);
	}

	[Fact]
	public void md5_as_login_sends_it_and_both_ciphers_decrypt_back()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5.Md5Sum("abc"));
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes("密码 secret"));
		// Compares against .NET's own MD5 on non-ASCII UTF-8 text, as lowercase hex.
		Assert.Equal(Convert.ToHexString(hash).ToLower(), MD5.Md5Sum("密码 secret"));

		Crypto3DES des3 = new Crypto3DES();
		string sealed3 = des3.Encrypt3DES("宠物 pet");
		Assert.NotEqual("宠物 pet", sealed3);
		Assert.Equal("宠物 pet", des3.Decrypt3DES(sealed3));
		string sealed1 = DESEncrypt.DesEncrypt("宠物 pet");
		Assert.NotEqual("宠物 pet", sealed1);
		Assert.Equal("宠物 pet", DESEncrypt.DesDecrypt(sealed1));
	}

	[Fact]
	public void word_tree_masks_every_banned_word_one_character_ones_and_at_the_end_too()
	{
		TrieTree tt = new TrieTree();
		foreach (string w in "我操,妓女,fuck,滚".Split(',')) tt.AddKey(w);
		string text = "滚开";
		// A one-character word at the end of the text is masked too.
		tt.Replace(ref text);
		Assert.Equal("*开", text);
		text = "我操fuck你妓女滚";
		// Each matched character becomes one '*': 2 + 4 for the first two words, then 你, then 2 +
		// 1 = 3.
		tt.Replace(ref text);
		Assert.Equal("******你***", text);
	}

	[Fact]
	public void object_pool_spawns_takes_back_and_spawns_again()
	{
		GameObject prefab = new GameObject("bullet");
		ObjectPoolManager.Init();
		// Makes two pooled copies of the prefab ahead of time, so the reused copy below leaves the
		// total at 2.
		ObjectPoolManager.New(prefab, 2);
		GameObject one = ObjectPoolManager.Spawn(prefab, new Vector3(5, 0, 0), Quaternion.identity);
		Assert.True(one.activeSelf);
		Assert.Equal(5, one.transform.position.x);
		Assert.True(ObjectPoolManager.Unspawn(one));
		Assert.False(one.activeSelf);
		// The Transform overload hands back the same object that was just returned to the pool.
		Assert.Same(one, ObjectPoolManager.Spawn(prefab.transform, Vector3.zero, Quaternion.identity).gameObject);
		Assert.Equal(2, ObjectPoolManager.ObjectPoolArray[0].GetTotalCount());
		ObjectPoolManager.Clear();
		UnityEngine.Object.Destroy(prefab);
	}
}
