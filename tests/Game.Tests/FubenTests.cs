/*
 * Drives the dungeon screens end to end through the Boot harness. Each test seeds a server account
 * in the enter_city callback, then clicks UI paths and checks labels, sprites, visibility and the
 * server account's fields. Changes that wait on a server answer are awaited with Boot.wait_for.
 * Engine.step and Engine.run advance frames so that a panel has finished opening or closing before
 * the next click. Helpers open a battle's detail panel, open one chest box, read a sprite name,
 * and load the lose panel directly with a battle's drops.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 12: the chapter map, battle details, the sweep, the nine-box chest, the chapter chest and the lose panel's buttons.
public class FubenTests
{
	/// <summary>
	/// Path prefixes for the chapter map's battle nodes, the map's top bar and the battle detail
	/// panel's centre; a battle id or a child name is appended to them.
	/// </summary>
	const string map = "Panel_fuben/map_png/mc_fuben/", top = "Panel_fuben/mc_top/", next = "Panel_fuben_next/mc_center/mc_other/";
	/// <summary>
	/// Fifteen battles, 6500001 to 6500015, each at 3 stars, so chapter one counts as fully cleared
	/// with 45 stars.
	/// </summary>
	const string chapter1 = "6500001,3;6500002,3;6500003,3;6500004,3;6500005,3;6500006,3;6500007,3;6500008,3;6500009,3;6500010,3;6500011,3;6500012,3;6500013,3;6500014,3;6500015,3";

	[Fact]
	public void home_button_opens_the_chapter_map_with_its_progress()
	{
		// Stars are battle_id,stars pairs joined by semicolons; here the first three battles have
		// 3, 2 and 1 stars, 6 stars in all.
		Boot.enter_city(a => Boot.server.set_user(a.base_data.id, "stars", "6500001,3;6500002,2;6500003,1"));
		Boot.click("Panel_zhu_jie_mian/build/mc_fuben");
		Assert.Equal("第一章 萌宠森林", Boot.label(top + "txt_title"));
		// Battle 6500002 has 2 stars, so its label reads 2, star2 shows and star3 does not.
		Assert.Equal("2", Boot.label(map + "6500002/Label"));
		Assert.True(Boot.shown(map + "6500002/star2") && !Boot.shown(map + "6500002/star3"));
		// The first battle with no stars is lit, and the one after it is grayed.
		Assert.True(Boot.shown(map + "6500004/di_light") && Boot.shown(map + "6500005/di_gray"));
		Assert.Equal(100, Boot.ui("Panel_fuben/map_png/mc_here").transform.localPosition.x);
		// With 6 stars the chapter chest shows baoxiang1; with 30 stars it shows baoxiang2, and
		// once claimed it shows baoxiang3.
		Assert.Equal("baoxiang1", sprite(map + "baoxiang/qi_anm/baoxiang"));

		// Elite mode and the chapter chest are both refused while chapter one is unfinished and
		// short of stars.
		Boot.click(top + "mc_hard_or_easy");
		Boot.alert(1123);
		Boot.click(map + "baoxiang");
		Boot.click("Panel_baoxiang/btn_long");
		Boot.alert(1134);
	}

	[Fact]
	public void chapters_open_when_reached_and_the_mode_toggles_both_ways()
	{
		// Every chapter-one star plus 4500 exp lets chapter two open, and the map opens on it.
		Boot.enter_city(a => { Boot.server.set_user(a.base_data.id, "stars", chapter1); a.user.exp = 4500; });
		Boot.click("Panel_zhu_jie_mian/build/mc_fuben");
		Assert.Equal("第二章 火山峡谷", Boot.label(top + "txt_title"));
		// Going right past chapter two is refused with tip 1128.
		Boot.click(top + "btn_right");
		Boot.alert(1128);
		Boot.click(top + "btn_left");
		Assert.Equal("第一章 萌宠森林", Boot.label(top + "txt_title"));

		// Elite mode lists chapter one's elite battles, starting at 6501001, and the toggle shows
		// the hard mark.
		Boot.click(top + "mc_hard_or_easy");
		Assert.Equal("第一章 萌宠森林·精英", Boot.label(top + "txt_title"));
		Assert.True(Boot.shown(top + "mc_hard_or_easy/hard") && !Boot.shown(top + "mc_hard_or_easy/easy"));
		Assert.True(Boot.shown(map + "6501001"));
		// Toggling back returns to chapter two, not to chapter one where the map stood before.
		Boot.click(top + "mc_hard_or_easy");
		Assert.Equal("第二章 火山峡谷", Boot.label(top + "txt_title"));
		Assert.True(Boot.shown(top + "mc_hard_or_easy/easy"));
	}

	[Fact]
	public void battle_details_show_the_battle_its_entry_condition_and_the_elite_reset()
	{
		ServerAccount account = Boot.enter_city(a => {
			Boot.server.set_user(a.base_data.id, "stars", chapter1);
			Boot.server.set_user(a.base_data.id, "stars", "6501001,2;6501002,1");
			a.user.exp = 4500;
			// Elite battle 6501001 has already been swept 5 times today, so its counter reads 0/5.
			a.daily.jingying_sao = "6501001,5";
			a.user.diamond = 100;
			// One of item 2400013, the item a sweep consumes, and vip_daily_reward is set.
			a.bag[2400013] = 1;
			a.daily.vip_daily_reward = 1;
		});
		Boot.click("Panel_zhu_jie_mian/build/mc_fuben");
		Boot.click(top + "mc_hard_or_easy");
		open_details(6501001);
		Assert.True(Boot.shown(next + "mc_star/star1") && !Boot.shown(next + "mc_star/star2"));
		Assert.Equal(new[] { "2", "10", "10" }, System.Array.ConvertAll(new[] { 0, 1, 3 }, t => Boot.label(next + "toplan/mc_tiaojian/tiaojian" + t + "/txt")));
		Assert.Equal("20", Boot.label(next + "mc_step/txt"));
		Assert.Equal("12", Boot.label(next + "mc_tili/txt_tili"));
		Assert.Equal(1, Boot.ui(next + "mc_goods").transform.childCount);
		Assert.Equal("玩家等级达到10", Boot.label(next + "mc_tiaojian/txt"));
		Assert.True(Boot.shown(next + "mc_tiaojian/gou") && !Boot.shown(next + "mc_lock"));
		// 0/5 means no sweeps remain, so the next click is refused with 1088.
		Assert.Equal("0/5", Boot.label(next + "mc_saodang/txt_today_free"));
		Boot.click(next + "mc_saodang/btn_saodang");
		Boot.alert(1088);
		Boot.click(next + "mc_saodang/btn_buy");
		// The first reset costs 10 diamonds, so after it 100 becomes 90 and the counter goes back
		// to 5/5.
		Assert.Equal("花费10钻石重置今日挑战次数？", Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.label(next + "mc_saodang/txt_today_free") == "5/5"));
		Assert.Equal(90, account.user.diamond);
		Boot.click(next + "mc_saodang/btn_saodang");
		// The sweep's chest panel is ready once box 8, the last of boxes 0 to 8, exists.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_kaibaoxiang/mc_goods/8") != null));
		Assert.Equal("4/5", Boot.label(next + "mc_saodang/txt_today_free"));
		Boot.click("Panel_kaibaoxiang/btn_ok");
		// One frame lets the chest panel close before the detail panel is clicked again.
		Engine.step();
		Boot.click(next + "mc_saodang/btn_buy");
		// The second reset of the day costs 20, twice the first; it is cancelled, so diamonds stay
		// at 90.
		Assert.Equal("花费20钻石重置今日挑战次数？", Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_cancel");

		Boot.click("Panel_fuben_next/mc_top/btn_back");
		// Waits for the old detail panel to unload; otherwise open_details would find its label
		// still there.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_fuben_next") == null));
		open_details(6501003);
		// Battle 6501003's entry condition is not met, so the lock shows, the check mark does not,
		// and the fight sword is refused with 1172.
		Assert.Equal("2个5级怪兽", Boot.label(next + "mc_tiaojian/txt"));
		Assert.True(Boot.shown(next + "mc_lock") && !Boot.shown(next + "mc_tiaojian/gou"));
		Boot.click(next + "prefab/pre_one_fuben_next_fight_jian");   // the sword, named by makeui
		Boot.alert(1172);
	}

	[Fact]
	public void sweep_takes_a_ticket_and_stamina_gives_exp_and_gold_and_opens_the_chest()
	{
		ServerAccount account = Boot.enter_city(a => {
			// A single normal battle is cleared at 3 stars, with exp at 300 and one ticket.
			Boot.server.set_user(a.base_data.id, "stars", "6500001,3");
			a.user.exp = 300;
			a.bag[2400013] = 1;
			a.daily.vip_daily_reward = 1;
		});
		// Stamina and gold are read before the sweep so that only the changes are checked.
		int tili = account.user.tili, gold = account.user.gold;
		Boot.click("Panel_zhu_jie_mian/build/mc_fuben");
		open_details(6500001);
		Assert.Equal("5/5", Boot.label(next + "mc_saodang/txt_today_free"));
		Boot.click(next + "mc_saodang/btn_saodang");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_kaibaoxiang/mc_goods/8") != null));
		Assert.Equal("4/5", Boot.label(next + "mc_saodang/txt_today_free"));
		// One sweep uses the single ticket (1 to 0), costs 6 stamina, and adds 22 exp (300 to 322)
		// and 110 gold.
		Assert.Equal(new[] { 0, tili - 6, 322, gold + 110 }, new[] { Boot.server.have(account, 2400013), account.user.tili, account.user.exp, account.user.gold });
		// The sweep count is kept in jingying_sao even for this normal battle: 6500001 swept once.
		Assert.Equal("6500001,1", account.daily.jingying_sao);

		Boot.click("Panel_kaibaoxiang/btn_ok");
		Engine.step();
		Boot.click(next + "mc_saodang/btn_saodang");
		// A second sweep with no ticket left is refused with 1183.
		Boot.alert(1183);
	}

	[Fact]
	public void nine_box_chest_opens_three_free_then_with_keys_bought_for_diamonds_and_deals_a_pet()
	{
		ServerAccount account = Boot.enter_city(a => {
			Boot.server.set_user(a.base_data.id, "stars", chapter1);
			a.user.exp = 4500;
			a.user.diamond = 400;
			a.bag[2400002] = 3;
		});
		// the win panel as 3002's answer opens it, with the boxes the server deals for the battle (an elite one: gold keys)
		FightManager.init_fight_data(6501001);
		// The server object is locked while its nine boxes are dealt, as with the other direct
		// server calls in these tests.
		List<NumGoods> nine;
		lock (Boot.server) nine = Boot.server.nine_boxes(BattleInfo.getItem(6501001), true);
		// The boxes are handed to the win panel with 3 and the elite flag, and four seconds let it
		// finish before its ok button.
		BagManager.show_result_win(nine, 3, true);
		Engine.run(4);
		Boot.click("Panel_fight_result_win/mc_center/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_kaibaoxiang/mc_goods/8") != null));
		// Six boxes are opened, after which the key counter shows +3.
		for (int i = 0; i < 6; i++) open_box(i);
		Assert.Equal("+3", Boot.label("Panel_kaibaoxiang/mc_key/txt_key"));
		// With no key left, box 6 is refused with 1181.
		Boot.click("Panel_kaibaoxiang/mc_goods/6");
		Boot.alert(1181);
		// Clicking the key counter buys keys for diamonds, and it then reads 3.
		Boot.click("Panel_kaibaoxiang/mc_key");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_kaibaoxiang/mc_key/txt_key") == "3"));
		for (int i = 6; i < 9; i++) open_box(i);

		// One of the last three boxes deals pet 4600007, which opens the new-pet panel and adds
		// the pet to the account.
		Assert.True(Boot.ui("Panel_get_new_pet") != null);
		Assert.Contains(account.pets, p => p.pet_id == 4600007);
		// Diamonds end at 310: the 400 start, less 150 for keys, plus 20 and 40 gained.
		Assert.Equal(new[] { 400 - 150 + 20 + 40, 1, 1, 3 }, new[] { account.user.diamond, Boot.server.have(account, 2400002), Boot.server.have(account, 2200002), Boot.server.have(account, 2100001) });
		Boot.click("Panel_kaibaoxiang/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_kaibaoxiang") == null));
		// Closing the chest returns to the elite chapter-one map.
		Assert.Equal("第一章 萌宠森林·精英", Boot.label(top + "txt_title"));
	}

	[Fact]
	public void chapter_chest_gives_its_drops_once()
	{
		// The first 99 characters are exactly ten entries, "6500001,3" through "6500010,3", so 10
		// battles and 30 stars.
		ServerAccount account = Boot.enter_city(a => Boot.server.set_user(a.base_data.id, "stars", chapter1.Substring(0, 99)));
		int diamond = account.user.diamond, gold = account.user.gold;
		Boot.click("Panel_zhu_jie_mian/build/mc_fuben");
		Assert.Equal("baoxiang2", sprite(map + "baoxiang/qi_anm/baoxiang"));
		Boot.click(map + "baoxiang");
		Assert.Equal("x30", Boot.label("Panel_baoxiang/txt_star"));
		// The chest lists its three drops.
		Assert.Equal(3, Boot.ui("Panel_baoxiang/mc_goods").transform.childCount);
		Boot.click("Panel_baoxiang/btn_long");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert_ok_pic")));
		// Claiming adds 50 diamonds, 2000 gold and 5 of item 2400013, and marks chapter one's
		// chest flag as 1.
		Assert.Equal(new[] { diamond + 50, gold + 2000, 5, 1 }, new[] { account.user.diamond, account.user.gold, Boot.server.have(account, 2400013), account.fuben[0].baoxiang });
		Assert.Equal("baoxiang3", sprite(map + "baoxiang/qi_anm/baoxiang"));
		Boot.click("Panel_alert_ok_pic/btn_ok");
		Boot.click(map + "baoxiang");
		// A second claim is refused with 1135.
		Boot.alert(1135);
	}

	[Fact]
	public void lose_panel_goes_to_the_map_the_home_panels_or_again()
	{
		ServerAccount account = Boot.enter_city(a => {
			Boot.server.set_user(a.base_data.id, "stars", "6500001,3;6500002,3");
			// Elite battle 6501001 has been swept 3 times today, which makes its retry ask for
			// payment.
			a.daily.jingying_sao = "6501001,3";
		});
		lose(6500003, "btn_ok");
		Assert.Equal("第一章 萌宠森林", Boot.label(top + "txt_title"));
		// The map is unloaded so that each of the following buttons starts from the home screen.
		ModuleManager.unloadModule("Panel_fuben");
		// Each pair is a lose-panel button and the panel it must open over the home screen and top
		// bar.
		string[][] home = { new[] { "btn_zhengxing", "Panel_zhengxing" }, new[] { "btn_food", "Panel_petlist_food" }, new[] { "btn_zhuangbei", "Panel_petlist" } };
		foreach (string[] h in home) {
			lose(6500003, h[0]);
			// The panel name is the assertion message, so a failure names the button pair.
			Assert.True(Boot.shown(h[1]) && Boot.shown("Panel_zhu_jie_mian") && Boot.shown("Panel_topui"), h[1]);
			ModuleManager.unloadModule(h[1]);
			// The bottom bar's home button returns before the next pair.
			Boot.click("Panel_topui/down/mc_btns/zhuye");
		}
		lose(6501001, "btn_again");
		// Retrying the elite battle asks for payment with tip 1171; it is cancelled and the lose
		// panel is closed.
		Assert.Equal(Error_tipInfo.getItem(1171).tips, Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_cancel");
		Boot.click("Panel_fight_result_lose/mc_center/btn_ok");
		Engine.step();
		lose(6500003, "btn_again");
		// Retrying a normal battle closes the lose panel and shows the fight panel with no prompt.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_fight_result_lose") == null && Boot.shown("Panel_fight")));
	}

	// the lose panel as FightPets.final_lose opens it after the battle, then one of its buttons
	static void lose(int battle_id, string button)
	{
		// The fight data must be set before init, since the panel reads the drops list for that
		// battle.
		FightManager.init_fight_data(battle_id);
		GameObject go = ModuleManager.loadModule("panel/Panel_fight_result_lose");
		((FightResultLose)go.GetComponent("FightResultLose")).init(FightManager.get_drops_list);
		Engine.run(1);
		Boot.click("Panel_fight_result_lose/mc_center/" + button);
		Engine.run(1);
	}

	static void open_details(int battle_id)
	{
		Boot.click(map + battle_id);
		// The detail panel is treated as loaded once its sweep counter label exists.
		Assert.True(Boot.wait_for(() => Boot.label(next + "mc_saodang/txt_today_free") != null));
	}

	static void open_box(int i)
	{
		Boot.click("Panel_kaibaoxiang/mc_goods/" + i);
		// A box has opened once its icon appears; the message names the box.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_kaibaoxiang/mc_icons/icon" + i) != null), "box " + i);
	}

	static string sprite(string path)
	{
		// Reads the UISprite's sprite name at the path, to tell the chest's states apart.
		return ((UISprite)Boot.ui(path).GetComponent("UISprite")).spriteName;
	}
}
