/*
 * Exercises the gathering mode through its UI and the in-process server: the entrance, a round on
 * the 42-tile board, tools, chests, pests, the result, upgrades and help, plus direct server
 * commands for its limits and prices. UI tests open the entrance with entrance, which can prepare
 * the account first, then call start, which waits until the board and bars are in and returns the
 * Caiji component whose map and small_step the assertions read. Tests that need particular tile
 * mixes run inside board, which swaps the level-1 season weights and restores them afterwards.
 * chain and chains find draggable runs of three on the live map, and find, tile and ij address
 * cells by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Issue 14: gathering — the entrance, a round on the board (moves, tools, chest, pests), its result, upgrades, help.
public class CaijiTests
{
	/// <summary>
	/// Path prefix of the entrance panel's contents.
	/// </summary>
	const string mc = "Panel_caiji_start/mc_bottom/mc/";

	[Fact]
	public void entrance_shows_tries_left_level_goods_and_cooldown()
	{
		// One try used of the daily three gives "2/3"; a start 100 seconds ago leaves eight
		// minutes and some seconds of cooldown.
		entrance(a => { a.daily.farm = 1; a.caiji.caiji_time = (int)Boot.server.now() - 100; });
		Assert.Equal("2/3", Boot.label(mc + "txt_today_remain"));
		Assert.Equal("lv.1", Boot.label(mc + "txt_level"));
		Assert.Equal(5, Boot.ui(mc + "mc_goods").transform.childCount);
		// At this account's experience the upgrade button stays hidden; the upgrade test raises
		// experience first.
		Assert.False(Boot.shown(mc + "btn_update"));
		Assert.StartsWith("00:08:", Boot.label(mc + "txt_cooldown"));
	}

	[Fact]
	public void start_counts_a_try_and_brings_in_board_and_bars()
	{
		ServerAccount a = entrance();
		// Starting replaces the city, counts the try on the server and stamps caiji_time with the
		// current time, within 5 seconds.
		Caiji c = start();
		Assert.Null(Boot.ui("Panel_zhu_jie_mian"));
		Assert.Equal(1, a.daily.farm);
		Assert.InRange(Boot.server.now() - a.caiji.caiji_time, 0, 5);
		// 42 tiles and the five bars tiao2 to tiao6, with the full move count.
		Assert.Equal(42, Boot.ui("Panel_xiao").transform.childCount);
		for (int t = 2; t <= 6; t++) Assert.True(Boot.shown("Panel_caiji/mc_bottom/tiao" + t));
		Assert.Equal(CaijiManager.small_step, c.small_step);
		// back at the entrance the try is counted
		Boot.click("Panel_caiji/mc_top/toplan/btn_pause");
		Boot.click("Panel_alert_pay/btn_ok");
		Engine.run(1);
		Boot.click("Panel_gongneng/caiji");
		Assert.True(Boot.wait_for(() => Boot.label(mc + "txt_today_remain") == "2/3"));
	}

	[Fact]
	public void start_is_refused_while_cooling_down()
	{
		// Started 60 seconds ago, so still cooling down: the 1083 tip, no board, no try counted.
		ServerAccount a = entrance(x => x.caiji.caiji_time = (int)Boot.server.now() - 60);
		Boot.click(mc + "btn_caiji");
		Engine.run(1);
		Assert.Equal(Error_tipInfo.getItem(1083).tips, Boot.label("Panel_alert/txt_content"));
		Assert.Null(Boot.ui("Panel_caiji"));
		Assert.Equal(0, a.daily.farm);
	}

	[Fact]
	public void a_move_gathers_a_chain_and_a_full_bar_goes_to_the_bag()
	{
		board(goods_only, () => {
			// every bar one star short of its next good
			ServerAccount a = entrance(x => { x.caiji.food1_step = 9; x.caiji.food2_step = 11; x.caiji.food3_step = 14; x.caiji.wood_step = 4; x.caiji.egg_step = 18; });
			Caiji c = start();
			GameObject[] road = chain(c, 2, 3, 4, 5, 6);
			// type is the kind of the chain's first tile, read from the model map before the drag
			// clears it.
			int type = c.map[ij(road[0]).i][ij(road[0]).j];
			Engine.drag(road);
			Engine.run(0.5f);
			// One move: small_step falls by one, to 23 here, and the top label follows.
			Assert.Equal(23, c.small_step);
			Assert.Equal("23", Boot.label("Panel_caiji/mc_top/toplan/txt_step"));
			// The good for kind k is item 2100000 + k, e.g. 2100003 for kind 3; this chain
			// completes its bar, so exactly one lands in the bag.
			Assert.True(Boot.wait_for(() => Boot.server.have(a, 2100000 + type) == 1, 5));
			Assert.Equal("1", Boot.label("Panel_caiji/mc_bottom/tiao" + type + "/txt_num"));
			Engine.run(1);
			// After a second chain the server's step field for that kind reads 2; type − 2 maps
			// kinds 2 to 6 onto food1, food2, food3, wood and egg.
			Engine.drag(chain(c, 2, 3, 4, 5, 6));
			Assert.True(Boot.wait_for(() => new[] { a.caiji.food1_step, a.caiji.food2_step, a.caiji.food3_step, a.caiji.wood_step, a.caiji.egg_step }[type - 2] == 2));
		});
	}

	[Fact]
	public void a_chain_needs_three_adjacent_tiles_of_one_kind()
	{
		board(goods_only, () => {
			entrance();
			Caiji c = start();
			foreach (GameObject[] road in chains(c, 2, 3, 4, 5, 6)) {
				// a tile of another kind next to the second, and one of the same kind not next to it
				IJ first = ij(road[0]);
				GameObject other = null, far = null;
				foreach (Transform t in Boot.ui("Panel_xiao").transform) {
					IJ x = ij(t.gameObject);
					bool next = FightMath.get_small_bomb_arr(ij(road[1]).i, ij(road[1]).j).Exists(n => n.i == x.i && n.j == x.j);
					if (next && x.type != first.type) other = t.gameObject;
					if (!next && x.type == first.type && x != first && x != ij(road[1])) far = t.gameObject;
				}
				// A chain without both candidates is skipped and the next one tried.
				if (other == null || far == null) continue;
				// Two tiles, a detour to another kind, a jump to a tile not adjacent, and a return
				// onto the first: none of these drags may count.
				Engine.drag(road[0], road[1]);
				Engine.drag(road[0], road[1], other);
				Engine.drag(road[0], road[1], far);
				Engine.drag(road[0], road[1], road[0]);
				Engine.run(0.5f);
				// None took a move or cleared the first tile.
				Assert.Equal(CaijiManager.small_step, c.small_step);
				Assert.Equal(first.type, c.map[first.i][first.j]);
				// The unbroken chain takes exactly one move.
				Engine.drag(road);
				Engine.run(0.5f);
				Assert.Equal(CaijiManager.small_step - 1, c.small_step);
				// One chain that had both candidates is enough.
				return;
			}
			// Reached only when no chain offered both an other-kind neighbour and a far same-kind
			// tile.
			Assert.Fail("no chain to try");
		});
	}

	[Fact]
	public void a_tool_gathers_every_tile_of_its_kind_and_one_is_bought_when_none_is_left()
	{
		// No mice on the board, and one trap (2110002) in the bag for the refusal at the end.
		board(s => s.zhangai_laoshu = 0, () => {
			ServerAccount a = entrance(x => x.bag[2110002] = 1);
			Caiji c = start();
			Boot.click("Panel_caiji/mc_top/toplan/gongju");
			// No 2110004 is owned, so tapping it offers 3 for 60 diamonds; confirming leaves 40
			// and shows 3.
			Boot.click("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110004");
			Engine.run(0.5f);
			Assert.Equal("花费60钻石购买3个苹果篮？", Boot.label("Panel_alert_pay/txt_content"));
			Boot.click("Panel_alert_pay/btn_ok");
			Assert.True(Boot.wait_for(() => Boot.label("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110004/txt") == "3"));
			Assert.Equal(40, a.user.diamond);
			// Counts the kind-2 tiles before the tool is used; the first bar's step_add_num must
			// end at exactly that count.
			int apples = 0;
			foreach (List<int> row in c.map) apples += row.FindAll(t => t == 2).Count;
			Boot.click("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110004");
			Assert.True(Boot.wait_for(() => Boot.label("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110004/txt") == "2"));
			Assert.Equal(2, Boot.server.have(a, 2110004));
			CaijiTiaos bars = (CaijiTiaos)Boot.ui("Panel_caiji").GetComponent("CaijiTiaos");
			Assert.True(Boot.wait_for(() => bars.OneTiaoDatas[0].step_add_num == apples, 5));
			// Using a tool takes no move.
			Assert.Equal(CaijiManager.small_step, c.small_step);
			// no mouse on the board: the trap is refused and kept
			Boot.click("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110002");
			// The 1111 tip shows, and the trap stays in the server bag.
			Engine.run(0.5f);
			Assert.Equal(Error_tipInfo.getItem(1111).tips, Boot.label("Panel_alert/txt_content"));
			Assert.Equal(1, Boot.server.have(a, 2110002));
		});
	}

	[Fact]
	public void a_chest_tapped_opens_its_rewards_into_bag_and_result()
	{
		// A chest weight of 40 so chests are drawn.
		board(s => s.get_baoxiang = 40, () => {
			ServerAccount a = entrance();
			Caiji c = start();
			for (int n = 1; n <= 2; n++) {
				// A tile's name is its i_j, so prefixing Panel_xiao/ gives the path Boot.click
				// needs.
				Boot.click(find(Caiji.baoxiang).name.Insert(0, "Panel_xiao/"));
				// Waits until the round's item list has grown to n and the reward panel is up,
				// then unloads the panel so the second tap opens a new one.
				Assert.True(Boot.wait_for(() => CaijiManager.get_item_this_time().Count == n && Boot.ui("Panel_reward") != null));
				ModuleManager.unloadModuleFast("Panel_reward");
			}
			// Each chest grants GameServer.chest_num goods spread over items 2100002 to 2100006,
			// so two chests add 2 × chest_num.
			int got = 0;
			for (int id = 2100002; id <= 2100006; id++) got += Boot.server.have(a, id);
			Assert.Equal(2 * GameServer.chest_num, got);
			// The server counts opened chests in farm_baoxiang; tapping one costs no move.
			Assert.Equal(2, a.daily.farm_baoxiang);
			Assert.Equal(CaijiManager.small_step, c.small_step);
		});
	}

	[Fact]
	public void worms_mice_and_thieves_act_when_their_count_runs_out_and_tools_take_them()
	{
		// worms in clusters: a chain is always left, no reshuffle moves them
		board(s => { s.zhangai_chongzi = 100; s.zhangai_laoshu = s.get_baoxiang = 50; }, () => {
			entrance();
			Caiji c = start();
			// One worm, one mouse and a chest carrying a thief; each component is a Unity object,
			// so it tests false once destroyed.
			GameObject worm = find(Caiji.chongzi);
			Component chongzi = worm.GetComponent("Chongzi"), laoshu = find(Caiji.laoshu).GetComponent("Laoshu");
			Component xiaotou = find(Caiji.baoxiang).GetComponent("XiaoTou");
			// Three moves, published as step events without any drag.
			for (int n = 0; n < 3; n++) OtherEvent.owner.publish(new EventData("event_caiji_one_step"));
			// After three steps the mouse and the thief have acted and are gone, while the worm
			// remains and its counter sprite reads txt_daoju1.
			Assert.False(laoshu);
			Assert.False(xiaotou);
			Assert.True(chongzi);
			Assert.Equal("txt_daoju1", worm.transform.Find("xiao/chongzi/num").GetComponent<UISprite>().spriteName);
			// The fourth step ends the worm too.
			OtherEvent.owner.publish(new EventData("event_caiji_one_step"));
			Assert.False(chongzi);
			// what CaijiTool publishes once the insecticide and the trap have played
			Engine.run(0.1f);
			// Collects every remaining worm and mouse; GetComponent gives null on tiles without
			// one, and RemoveAll drops those and any already destroyed.
			List<Component> pests = new List<Component>();
			foreach (Transform t in Boot.ui("Panel_xiao").transform) {
				pests.AddRange(new[] { t.GetComponent("Chongzi"), t.GetComponent("Laoshu") });
			}
			pests.RemoveAll(p => !p);
			Assert.NotEmpty(pests);
			// One tool-finished event per kind removes every pest of that kind.
			OtherEvent.owner.publish(new EventData("event_caiji_tool_finished", Caiji.chongzi));
			OtherEvent.owner.publish(new EventData("event_caiji_tool_finished", Caiji.laoshu));
			Assert.All(pests, p => Assert.False(p));
		});
	}

	[Fact]
	public void a_whole_round_ends_in_the_result_and_ok_goes_back_to_the_city()
	{
		ServerAccount a = entrance();
		UnityEngine.Random.rng = new System.Random(14);   // a board whose every move finds a chain
		Caiji c = start();
		// Exactly small_step moves, each a goods chain or else one of kinds 1, 9 or 10, 0.4
		// seconds apart.
		for (int n = 0; n < CaijiManager.small_step; n++) {
			Engine.drag(chain(c, 2, 3, 4, 5, 6) ?? chain(c, 1, 9, 10));
			Engine.run(0.4f);
		}
		// The result shows only after the last move has played out, within 5 seconds.
		Assert.False(Boot.shown("Panel_caiji_result"));
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_caiji_result"), 5));
		List<NumGoods> got = CaijiManager.get_item_this_time();
		Assert.NotEmpty(got);
		Assert.Equal(got.Count, Boot.ui("Panel_caiji_result/mc_center/mc_goods").transform.childCount);
		// Each gathered good's count matches the server bag.
		foreach (NumGoods g in got) Assert.Equal(g.item_num, Boot.server.have(a, g.item_id));
		List<CaijiOneTiaoData> bars = ((CaijiTiaos)Boot.ui("Panel_caiji").GetComponent("CaijiTiaos")).OneTiaoDatas;
		CaijiData d = a.caiji;
		// steps is read from the client's bars once; the wait polls the server fields in bar order
		// until they agree.
		string steps = string.Join(",", bars.ConvertAll(b => b.step));
		Assert.True(Boot.wait_for(() => steps == string.Join(",", d.food1_step, d.food2_step, d.food3_step, d.wood_step, d.egg_step)));
		Boot.click("Panel_caiji_result/mc_center/btn_ok");
		Engine.run(1);
		back_in_city();
	}

	[Fact]
	public void quit_early_asks_then_goes_back_to_the_city()
	{
		entrance();
		start();
		Boot.click("Panel_caiji/mc_top/toplan/btn_pause");
		// Leaving early first asks with tip 1130.
		Assert.Equal(Error_tipInfo.getItem(1130).tips, Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_ok");
		Engine.run(1);
		back_in_city();
	}

	[Fact]
	public void help_opens_from_the_board()
	{
		entrance();
		start();
		Boot.click("Panel_caiji/mc_top/toplan/btn_help");
		Assert.NotNull(Boot.ui("Panel_help_caiji"));
	}

	[Fact]
	public void upgrade_takes_gold_and_wood_and_refreshes_its_row()
	{
		// Experience at the total of Role_expInfo row 4200319 makes the upgrade button appear, and
		// two of item 2100005 pay the first upgrade.
		ServerAccount a = entrance(x => { x.user.exp = Role_expInfo.getItem(4200319).total; x.bag[2100005] = 2; });
		Boot.click(mc + "btn_update");
		string row = "Panel_caiji_update/mc_bottom/panel_contain/goods_all/";
		Assert.True(Boot.wait_for(() => Boot.ui(row + "4") != null));
		// Row 0 shows the next level, lv.2, costing 600 gold and 2 of the other good.
		Assert.Equal("lv.2", Boot.label(row + "0/txt_lv"));
		Assert.Equal("600", Boot.label(row + "0/txt_gold"));
		Assert.Equal("2", Boot.label(row + "0/txt_other"));
		// After it the row moves on to lv.3 at 900 gold, the wood count shows 0, the server's
		// food1_level is 2 and 400 gold remain.
		Boot.click(row + "0/btn_update");
		Assert.True(Boot.wait_for(() => Boot.label(row + "0/txt_lv") == "lv.3"));
		Assert.Equal("900", Boot.label(row + "0/txt_gold"));
		Assert.Equal("0", Boot.label("Panel_caiji_update/mc_bottom/mc/mc_wood/Label"));
		Assert.Equal(2, a.caiji.food1_level);
		Assert.Equal(400, a.user.gold);
		// 400 gold left: the next row's 600 is refused
		Boot.click(row + "1/btn_update");
		Engine.run(1);
		Assert.Equal(Error_tipInfo.getItem(1150).tips, Boot.label("Panel_alert/txt_content"));
		Assert.Equal(1, a.caiji.food2_level);
	}

	// the server's rules: tries a day and the cooldown, tool prices, upgrade costs, tools used, chests
	[Fact]
	public void server_refuses_past_its_limits_and_takes_its_prices()
	{
		// Reuses a server started earlier or starts one.
		if (Boot.server == null) Boot.start();
		ServerAccount a = Boot.server.create("caiji_rules", "", "", "x");
		int id = a.base_data.id;
		// 2004 starts a round: the first succeeds, an immediate second is refused for the cooldown
		// with 1083.
		Assert.Equal(0, error(2004, id));
		Assert.Equal(1083, error(2004, id));
		// Moving caiji_time back one cooldown ends it, and three tries today hit the daily limit,
		// 1084.
		a.caiji.caiji_time -= GameServer.caiji_cooldown;
		a.daily.farm = 3;
		Assert.Equal(1084, error(2004, id));
		// 2006 buys 3 of 2110004 for 60 diamonds: 59 fails with 1087, 60 succeeds and leaves 0.
		a.user.diamond = 59;
		Assert.Equal(1087, error(2006, id, "\"item_id\":2110004,\"item_num\":3"));
		a.user.diamond = 60;
		Assert.Equal(0, error(2006, id, "\"item_id\":2110004,\"item_num\":3"));
		Assert.Equal(3, Boot.server.have(a, 2110004));
		Assert.Equal(0, a.user.diamond);
		// 2007 uses a tool: 2110001 is refused with 1111, and 2110004 spends one of three.
		Assert.Equal(1111, error(2007, id, "\"item_id\":2110001"));
		Assert.Equal(0, error(2007, id, "\"item_id\":2110004"));
		Assert.Equal(2, Boot.server.have(a, 2110004));
		// 2003 with sheng_type 3 raises wood_level; it needs 2 of item 2100005 (1 gives 1001) and
		// 600 gold (599 gives 1150), and both are spent in full.
		a.bag[2100005] = 1;
		Assert.Equal(1001, error(2003, id, "\"sheng_type\":3"));
		a.bag[2100005] = 2;
		a.user.gold = 599;
		Assert.Equal(1150, error(2003, id, "\"sheng_type\":3"));
		a.user.gold = 600;
		Assert.Equal(0, error(2003, id, "\"sheng_type\":3"));
		Assert.Equal(new[] { 2, 0, 0 }, new[] { a.caiji.wood_level, a.user.gold, Boot.server.have(a, 2100005) });
		// 2008 opens a chest and counts it.
		Assert.Equal(0, error(2008, id));
		Assert.Equal(1, a.daily.farm_baoxiang);
	}

	// a test on boards drawn with other weights at farm level 1 (the table as the server loaded it; restored after)
	static void board(Action<Caiji_seasonInfo> weights, Action test)
	{
		if (Boot.server == null) Boot.start();
		Caiji_seasonInfo s = Caiji.season(1);
		// Only these four weights are saved and put back, so a weights callback must change no
		// other field; finally restores them even when the test fails.
		int[] was = { s.get_gold, s.get_baoxiang, s.zhangai_chongzi, s.zhangai_laoshu };
		weights(s);
		try {
			test();
		}
		finally {
			s.get_gold = was[0]; s.get_baoxiang = was[1]; s.zhangai_chongzi = was[2]; s.zhangai_laoshu = was[3];
		}
	}

	// goods only: a chain of goods is always on the board
	static void goods_only(Caiji_seasonInfo s)
	{
		s.get_gold = s.get_baoxiang = s.zhangai_chongzi = s.zhangai_laoshu = 0;
	}

	static int error(int cmdid, int user_id, string more = null)
	{
		// E.g. error(2006, 7, "\"item_id\":2110004,\"item_num\":3") sends
		// {"cmdid":2006,"user_id":7,"item_id":2110004,"item_num":3} and returns its error field, 0
		// on success.
		string json = "{\"cmdid\":" + cmdid + ",\"user_id\":" + user_id + (more == null ? "" : "," + more) + "}";
		return (int)JObject.Parse(Boot.server.command(json))["error"];
	}

	// the city, the gathering entrance from the function menu, its 2001 in
	static ServerAccount entrance(Action<ServerAccount> setup = null)
	{
		ServerAccount a = Boot.enter_city(setup);
		Boot.click("Panel_gongneng/caiji");
		// A filled cooldown label shows the reply has arrived; half a second more lets the panel
		// finish.
		Assert.True(Boot.wait_for(() => Boot.ui(mc + "txt_cooldown") != null && Boot.label(mc + "txt_cooldown") != null));
		Engine.run(0.5f);
		return a;
	}

	// btn_caiji, until the board and the bars are in
	static Caiji start()
	{
		Boot.click(mc + "btn_caiji");
		// 5_6 is the last tile and tiao6 the last bar; the loading screen must be gone too.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_xiao/5_6") != null && Boot.ui("Panel_caiji/mc_bottom/tiao6") != null && Boot.ui("pre_loading") == null));
		Engine.run(0.1f);
		return (Caiji)Boot.ui("Panel_caiji").GetComponent("Caiji");
	}

	static void back_in_city()
	{
		Assert.True(Boot.shown("Panel_zhu_jie_mian") && Boot.shown("Panel_topui") && Boot.shown("Panel_gongneng"));
		Assert.Null(Boot.ui("Panel_caiji"));
		Assert.Null(Boot.ui("Panel_xiao"));
	}

	static GameObject tile(int i, int j)
	{
		return Boot.ui("Panel_xiao/" + i + "_" + j);
	}

	static IJ ij(GameObject go)
	{
		return (IJ)go.GetComponent("IJ");
	}

	static GameObject find(int type)
	{
		// First tile of the given kind in child order, or null if none.
		foreach (Transform t in Boot.ui("Panel_xiao").transform) {
			if (ij(t.gameObject).type == type) return t.gameObject;
		}
		return null;
	}

	static GameObject[] chain(Caiji c, params int[] kinds)
	{
		// First chain of those kinds or null; callers fall back with ??.
		return chains(c, kinds).FirstOrDefault();
	}

	// three tiles in a row of one of these kinds, each next to the one before (a player's drag)
	static IEnumerable<GameObject[]> chains(Caiji c, params int[] kinds)
	{
		// For each tile of a wanted kind, each neighbour b of that kind, and each neighbour d of b
		// of that kind other than the start, yields start, b, d; a run can come out in both
		// directions, and as the enumeration is lazy FirstOrDefault reads the map only up to the
		// first hit.
		for (int i = 0; i < FightMath.NUM_SU; i++) {
			for (int j = 0; j < FightMath.NUM_HENG; j++) {
				if (Array.IndexOf(kinds, c.map[i][j]) < 0) continue;
				foreach (I_J b in FightMath.get_small_bomb_arr(i, j)) {
					if (c.map[b.i][b.j] != c.map[i][j]) continue;
					foreach (I_J d in FightMath.get_small_bomb_arr(b.i, b.j)) {
						if (c.map[d.i][d.j] == c.map[i][j] && (d.i != i || d.j != j)) yield return new[] { tile(i, j), tile(b.i, b.j), tile(d.i, d.j) };
					}
				}
			}
		}
	}
}
