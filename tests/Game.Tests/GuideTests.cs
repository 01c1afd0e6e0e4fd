/*
 * Drives the new-player guide through the real UI, from login to each step's finish. Each test
 * starts an account with Boot.enter, which can preset its server state: xinshou is the
 * comma-separated list of guide step ids already done. The test then reads talk boxes, clicks the
 * buttons the guide circles, and checks both the screen and the server account. go_on, circled and
 * holds share one pattern for every step: read the talk, check that the circle sits on the next
 * button, click it, then check that the server recorded the step. Tests that play a board reseed
 * UnityEngine.Random.rng so chain finds the same drags on every run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 16: the new-player guide. A brand-new account (Boot.start, quick start, btn_enter) is taken into the first battle;
// the other tests start accounts that hold the steps before the one they walk.
public class GuideTests
{
	/// <summary>
	/// Path of the guide's talk box. One click on it closes the talk; go_on relies on that.
	/// </summary>
	const string talk = "Panel_yindao/mc_talk";
	/// <summary>
	/// Prefix of the formation panel's pet list. Each pet entry is reached as "panel_list/"
	/// followed by the pet id.
	/// </summary>
	const string zhengxing = "Panel_zhengxing/mc_list/mc_pets/";

	[Fact]
	public void a_new_account_fights_the_first_battle_and_its_win_shows_the_top_bar_and_the_naming()
	{
		// Fixed seed so the first battle's board, and with it every road chain picks, is the same
		// on each run.
		UnityEngine.Random.rng = new System.Random(16);
		// A null setup leaves the account untouched, so the guide begins from its very first step.
		ServerAccount a = Boot.enter(null);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		// The guide enters config.first_battle_id before the top bar exists, which the next line
		// checks.
		Assert.Equal(config.first_battle_id, FightManager.battleinfo.id);
		Assert.False(Boot.shown("Panel_topui"));
		Engine.run(3);
		// At most 20 drags. The loop stops early once the win panel is up, and each pass waits 5
		// seconds so the board can resolve.
		for (int k = 0; k < 20 && !Boot.shown("Panel_fight_result_win"); k++) {
			Engine.drag(chain((i, j, n, m) => Fight.can_chain(i, j) && Fight.can_link(i, j, n, m)));
			Engine.run(5);
		}
		// Lets the win panel finish appearing before its ok button is clicked.
		Engine.run(4);
		Boot.click("Panel_fight_result_win/mc_center/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_kaibaoxiang/mc_goods/2")));
		// Three chests, goods 0 to 2. btn_ok must stay hidden until all three are opened, so the
		// check runs before each click.
		for (int k = 0; k < 3; k++) {
			Assert.False(Boot.shown("Panel_kaibaoxiang/btn_ok"));
			Boot.click("Panel_kaibaoxiang/mc_goods/" + k);
			Engine.run(3);
		}
		Boot.click("Panel_kaibaoxiang/btn_ok");
		// Closing the chests leads to the naming panel. The client must hold five pets, and the
		// server formation must be the five-zero string.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_rename/btn_touzi") && UserInfoManager.my_pets.Count == 5 && a.user.zhengxing == "0,0,0,0,0"));
		Assert.True(Boot.shown("Panel_topui") && Boot.shown("Panel_zhu_jie_mian"));
		Assert.True(holds(a, 4005101));
		// Engine.errors collects errors raised during the whole run; it must be empty.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void naming_is_free_ends_its_step_and_the_guide_goes_on_to_the_gacha_button()
	{
		// With step 4005101 done the guide resumes at naming. Zero diamonds makes any charge for
		// the name show up in the diamond check below.
		ServerAccount a = Boot.enter(x => { x.user.xinshou = "0,4005101"; x.user.diamond = 0; });
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_rename/btn_touzi")));
		Assert.False(Boot.shown("Panel_rename/btn_cancel") || Boot.shown("Panel_rename/txt_need_money"));
		// The name offered by the panel, compared later with the server account and the top bar.
		string name = Boot.label("Panel_rename/txt_name/Label");
		// Subscribed before the click, otherwise the finish event would be missed.
		List<object> ended = listen(XinShouYinDaoManager.event_xinshou_finished);
		Boot.click("Panel_rename/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown(talk)));
		// Exactly one finish event, and it carries 4005107, so naming ends step 4005107.
		Assert.Equal(new object[] { 4005107 }, ended.ToArray());
		Assert.Equal(name, a.user.user_name);
		Assert.Equal(name, Boot.label("Panel_topui/top/txt_name"));
		Assert.Equal(0, a.user.diamond);
		Assert.True(holds(a, 4005107));
		// The talk that follows is step 4005109's text. go_on then checks the circle on the gacha
		// button.
		Assert.Equal(JuqingInfo.getItem(4005109).talk, Boot.label(talk + "/txt_talk"));
		go_on("Panel_gongneng/chouka");
	}

	[Fact]
	public void the_formation_step_circles_each_pet_then_close_and_the_dungeon_step_the_first_battle_of_the_map()
	{
		// Steps up to 4005109 are done and the formation is empty, so the guide resumes with step
		// 4005110's talk.
		ServerAccount a = Boot.enter(x => { x.user.xinshou = "0,4005101,4005107,4005109"; x.user.zhengxing = "0,0,0,0,0"; });
		Assert.True(Boot.wait_for(() => Boot.shown(talk)));
		Assert.Equal(JuqingInfo.getItem(4005110).talk, Boot.label(talk + "/txt_talk"));
		go_on("Panel_zhu_jie_mian/mc_land/btn_zhengxing");
		// Pets 4600001 to 4600005 in order. The circle must sit on each pet before it is clicked,
		// so the circle has to move pet by pet.
		for (int p = 4600001; p <= 4600005; p++) {
			Assert.True(Boot.wait_for(() => circled(zhengxing + "panel_list/" + p)));
			Boot.click(zhengxing + "panel_list/" + p);
		}
		// After the fifth pet the server holds both 4005115 and 4005110. The circle then moves to
		// the close button.
		Assert.True(Boot.wait_for(() => holds(a, 4005115, 4005110)));
		Assert.True(circled(zhengxing + "btn_close"));
		Boot.click(zhengxing + "btn_close");
		// Closing the panel saves the five pet ids, in the order they were clicked, as the
		// formation.
		Assert.True(Boot.wait_for(() => a.user.zhengxing == "4600001,4600002,4600003,4600004,4600005" && Boot.shown(talk)));
		Assert.Equal(JuqingInfo.getItem(4005130).talk, Boot.label(talk + "/txt_talk"));
		go_on("Panel_zhu_jie_mian/build/mc_fuben");
		Assert.True(Boot.wait_for(() => circled("Panel_fuben/map_png/mc_fuben/6500001")));
		Boot.click("Panel_fuben/map_png/mc_fuben/6500001");
		// Searches only active descendants, because of GetComponentsInChildren(false), for the
		// transform with that exact name that also carries the circle.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_fuben_next/mc_center/mc_other") != null
			&& Array.Exists(Boot.ui("Panel_fuben_next/mc_center/mc_other").GetComponentsInChildren<Transform>(false), t => t.name == "prefab/pre_one_fuben_next_fight_jian" && circled(t.gameObject))));
	}

	[Fact]
	public void the_equipment_step_circles_the_pet_button_a_slot_and_in_the_guide_layer_the_equip_button_that_ends_it()
	{
		// One item 2200001 in the bag gives the slot something to equip. The test later finds it
		// in pets[0].item_hp.
		ServerAccount a = Boot.enter(x => { x.user.xinshou = "0,4005101,4005107,4005109,4005110,4005130"; x.bag[2200001] = 1; });
		// the guide layer off the UI root's centre: a world position is not one in the guide layer
		Boot.ui("Panel_yindao").transform.localPosition = new Vector3(0, 100, 0);
		Assert.True(Boot.wait_for(() => Boot.shown(talk)));
		Assert.Equal(JuqingInfo.getItem(4005111).talk, Boot.label(talk + "/txt_talk"));
		go_on("Panel_topui/down/mc_btns/pet");
		// The pet entry is not checked for a circle; the test only waits for it to exist before
		// clicking.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_petlist/pet_zhu/mc/panel_list/pre_one_pet_list4600001") != null));
		Boot.click("Panel_petlist/pet_zhu/mc/panel_list/pre_one_pet_list4600001");
		Assert.True(Boot.wait_for(() => circled("Panel_pet_info/pet_zhu/pet_zhuangbei/zhuangbei0")));
		Boot.click("Panel_pet_info/pet_zhu/pet_zhuangbei/zhuangbei0");
		Assert.True(Boot.wait_for(() => circled("Panel_zhuangbei/mc_first/btn_ok")));
		Boot.click("Panel_zhuangbei/mc_first/btn_ok");
		// Equipping ends step 4005111 on the server and puts item 2200001 in the first pet's
		// item_hp.
		Assert.True(Boot.wait_for(() => holds(a, 4005111) && a.pets[0].item_hp == 2200001));
		// Once the step is done the circle is hidden.
		Assert.False(Boot.shown("Panel_yindao/mc_yuan"));
	}

	[Fact]
	public void the_gathering_steps_go_from_the_feeding_talk_to_the_entrance_the_bars_the_tools_and_back_home()
	{
		ServerAccount a = Boot.enter(x => {
			// guide_done with the gathering steps 4005117 to 4005119 and the steps 4005133 and
			// 4005134 removed, so the guide stops at the feeding talk.
			x.user.xinshou = Boot.guide_done.Replace(",4005117,4005118,4005119", "").Replace(",4005133,4005134", "");
			x.user.exp = 400;
		});
		Assert.True(Boot.wait_for(() => Boot.shown(talk)));
		Assert.Equal(JuqingInfo.getItem(4005117).talk, Boot.label(talk + "/txt_talk"));
		go_on("Panel_gongneng/caiji");
		// Both the circle on btn_caiji and the server's record of 4005117 are needed before the
		// gathering starts.
		Assert.True(Boot.wait_for(() => circled("Panel_caiji_start/mc_bottom/mc/btn_caiji") && holds(a, 4005117)));
		// Waits for the cooldown label, then half a second, before the gather button is clicked.
		Assert.True(Boot.wait_for(() => Boot.label("Panel_caiji_start/mc_bottom/mc/txt_cooldown") != null));
		Engine.run(0.5f);
		// Reseeded just before the click so the gathering board, and the chains found on it, are
		// repeatable.
		UnityEngine.Random.rng = new System.Random(16);
		Boot.click("Panel_caiji_start/mc_bottom/mc/btn_caiji");
		// Cell 5_6 and bar tiao6 existing means the gathering board and its bars are built.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_xiao/5_6") != null && Boot.ui("Panel_caiji/mc_bottom/tiao6") != null));
		Caiji c = (Caiji)Boot.ui("Panel_caiji").GetComponent("Caiji");
		// goods links cells of equal value from 2 to 6; any also allows 1. chain(goods) is tried
		// first, so a road of value 1 is dragged only when no road of 2 to 6 exists.
		Func<int, int, int, int, bool> goods = (i, j, n, m) => c.map[i][j] >= 2 && c.map[i][j] <= 6 && c.map[n][m] == c.map[i][j];
		Func<int, int, int, int, bool> any = (i, j, n, m) => c.map[i][j] >= 1 && c.map[i][j] <= 6 && c.map[n][m] == c.map[i][j];
		foreach (int step in new int[] { 4005118, 4005119 }) {
			// Up to 12 rounds per step, stopping once the talk appears. When chain finds no road,
			// the round only lets 3 seconds pass.
			for (int k = 0; k < 12 && !Boot.shown(talk); k++) {
				GameObject[] road = chain(goods) ?? chain(any);
				if (road != null) Engine.drag(road);
				Engine.run(3);
			}
			Assert.Equal(JuqingInfo.getItem(step).talk, Boot.label(talk + "/txt_talk"));
			Boot.click(talk);
			// The hecheng yindao mark is shown after step 4005118's talk and hidden after step
			// 4005119's.
			Assert.Equal(step == 4005118, Boot.shown("Panel_caiji/mc_bottom/hecheng/yindao"));
		}
		Assert.True(circled("Panel_caiji/mc_top/toplan/gongju"));
		Boot.click("Panel_caiji/mc_top/toplan/gongju");
		// Opening the tools bar moves the circle to goods2110004, and clicking it completes the
		// tools step.
		Assert.True(circled("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110004"));
		Boot.click("Panel_caiji/mc_top/Panel_goods/all_goods/goods2110004");
		// The server holds 4005119 and 4005133, and a new talk is up.
		Assert.True(Boot.wait_for(() => Boot.shown(talk) && holds(a, 4005119, 4005133)));
		Assert.Equal(JuqingInfo.getItem(4005133).talk, Boot.label(talk + "/txt_talk"));
		Boot.click(talk);
		// The pay alert up after the talk click is cancelled. btn_pause raises it again, and
		// btn_ok there leads to step 4005134.
		Boot.click("Panel_alert_pay/btn_cancel");
		Engine.step();
		Boot.click("Panel_caiji/mc_top/toplan/btn_pause");
		Boot.click("Panel_alert_pay/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown(talk) && holds(a, 4005134)));
		Assert.Equal(JuqingInfo.getItem(4005134).talk, Boot.label(talk + "/txt_talk"));
	}

	[Fact]
	public void a_level_up_step_over_the_task_panel_sends_the_player_home_to_its_button()
	{
		// The step list lacks only 4005121. Exp is set 10 below item 4200307's total, so the next
		// level is 10 points away.
		Boot.enter(x => { x.user.xinshou = Boot.guide_done.Replace(",4005121", ""); x.user.exp = Role_expInfo.getItem(4200307).total - 10; });
		// Step 4005121 does not start before the level-up.
		Assert.False(Boot.shown(talk));
		// The task panel is opened first, and the talk is expected to appear over it.
		Boot.click("Panel_topui/down/mc_btns/renwu");
		// A GM add of 10 with id 3, after which the level-up panel is expected.
		Boot.gm_add_item(3, 10);
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_levelup") != null));
		Engine.step();
		// The level-up panel's alpha is clicked only after one frame.
		Boot.click("Panel_levelup/alpha");
		Assert.True(Boot.wait_for(() => Boot.shown(talk)));
		Assert.Equal(JuqingInfo.getItem(4005121).talk, Boot.label(talk + "/txt_talk"));
		Assert.True(Boot.shown("Panel_task"));
		// Listens for the event that sends the player home. go_on clicks the pet button, one event
		// carrying 4005121 must follow, and the task panel must be gone.
		List<object> home = listen(XinShouEvent.event_show_zhuye_direct);
		go_on("Panel_topui/down/mc_btns/pet");
		Engine.step();
		Assert.Equal(new object[] { 4005121 }, home.ToArray());
		Assert.Null(Boot.ui("Panel_task"));
	}

	[Fact]
	public void a_player_who_quits_mid_guide_goes_on_from_the_first_step_the_server_does_not_hold()
	{
		// A fresh account reaches the first battle's board. The relogin that follows happens
		// mid-battle.
		ServerAccount a = Boot.enter(null);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		relogin();
		// Back on the first battle's board, with no naming panel.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0") && Boot.ui("Panel_rename") == null));
		// Written under the same lock holds reads under. The next login must resume at 4005130,
		// the first step not held, without a fight panel.
		lock (Boot.server) a.user.xinshou = "0,4005101,4005107,4005109,4005110";
		relogin();
		Assert.True(Boot.wait_for(() => Boot.shown(talk)));
		Assert.Equal(JuqingInfo.getItem(4005130).talk, Boot.label(talk + "/txt_talk"));
		Assert.Null(Boot.ui("Panel_fight"));
		Assert.True(Boot.shown("Panel_topui"));
	}

	// --- helpers ---

	// a brand-new guest account, its server state set by setup, through btn_enter
	// the game again on the same prefs: the saved account logs in by itself
	static void relogin()
	{
		// Starts again on the saved prefs. It waits for btn_enter, clicks it, and waits until the
		// loading and login panels are destroyed.
		Boot.start(Boot.prefs_folder);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_login/btn_enter")));
		Boot.click("Panel_login/btn_enter");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_loading_empty") == null && Boot.ui("Panel_login") == null));
		// One extra second so the panels opened by the login can appear.
		Engine.run(1);
	}

	// the talk box read: the circle on the button the step goes on from, and that button's click
	static void go_on(string button)
	{
		// A single click must close the talk, and the circle must already sit on the button before
		// that button is clicked.
		Boot.click(talk);
		Assert.False(Boot.shown(talk));
		Assert.True(circled(button));
		Boot.click(button);
		// Gives the panel the button opens a second to appear.
		Engine.run(1);
	}

	// the guide's circle stands on the object, in the guide layer's own space
	static bool circled(string path)
	{
		return circled(Boot.ui(path));
	}

	static bool circled(GameObject go)
	{
		// transform.Find with a plain name searches only direct children, so mc_yuan's
		// localPosition is in Panel_yindao's space. The target's world position is converted into
		// that same space.
		Transform yuan = Boot.ui("Panel_yindao").transform.Find("mc_yuan");
		Vector3 at = Boot.ui("Panel_yindao").transform.InverseTransformPoint(go == null ? Vector3.zero : go.transform.position);
		// A null object or an inactive circle gives false. Otherwise the circle must lie within
		// 0.01 of the object in the guide layer. For example, the circle at (0,0,0) and the object
		// at (0,0.005,0) count as circled.
		return go != null && yuan.gameObject.activeSelf && Vector3.Distance(at, yuan.localPosition) < 0.01f;
	}

	// the server holds these guide steps of the account
	static bool holds(ServerAccount a, params int[] steps)
	{
		// Each id must match a whole comma-separated element as a decimal string. For "0,4005101",
		// holds(a, 4005101) is true and holds(a, 40051) is false. An empty steps list gives true.
		lock (Boot.server) return Array.TrueForAll(steps, id => Array.IndexOf(a.user.xinshou.Split(','), id + "") >= 0);
	}

	static List<object> listen(string eventname)
	{
		List<object> seen = new List<object>();
		// The handler stays subscribed for the test's whole life. It keeps only the data of events
		// with the given name, so the list fills as events are published.
		XinShouEvent.owner.OnPublish += e => { if (e.eventname == eventname) seen.Add(((EventData)e).data); };
		return seen;
	}

	// a drag of up to six board cells, each linking to the one before, as a player picks one
	static GameObject[] chain(Func<int, int, int, int, bool> link)
	{
		// Scans rows below NUM_SU and columns below NUM_HENG. From each start cell it greedily
		// adds the first neighbour from get_small_bomb_arr that link accepts and the road lacks. A
		// road stops at 6 cells or at a dead end, with no backtracking.
		for (int i = 0; i < FightMath.NUM_SU; i++) for (int j = 0; j < FightMath.NUM_HENG; j++) {
			List<I_J> road = new List<I_J> { new I_J(i, j) };
			for (I_J next = road[0]; next != null && road.Count < 6; ) {
				I_J last = road[road.Count - 1];
				next = FightMath.get_small_bomb_arr(last.i, last.j).Find(n => link(last.i, last.j, n.i, n.j) && !FightMath.already_in_road(road, n.i, n.j));
				if (next != null) road.Add(next);
			}
			// The first road of at least 3 cells wins and is mapped to the "Panel_xiao/i_j" cell
			// objects. A start that yields only 1 or 2 cells moves on to the next start, and null
			// means no road was found.
			if (road.Count >= 3) return road.ConvertAll(r => Boot.ui("Panel_xiao/" + r.i + "_" + r.j)).ToArray();
		}
		return null;
	}
}
