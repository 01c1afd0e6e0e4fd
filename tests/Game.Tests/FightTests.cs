/*
 * Plays dungeon battles on the match board through the client and checks the rules behind them.
 * Battle tests use enter, which prepares the account, seeds the RNG with the battle id, opens the
 * battle through open_battle and clicks through any story; they then play chains found by
 * find_chain and wait for the board to take input again, reading steps, cells and pets by
 * hierarchy path. The rules tests set Fight's static maps or an enemy's HP and call the game's
 * functions directly, and the last test sends server commands. Fight and FightManager state is
 * static, so the damage test switches ice_block_mode back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Issue 11: the fight board, a dungeon battle from its sword button to its result. 6500002 is the battle set up for it
// (two waves, the first with a stone thrower that poisons, stones, grass, ice, walls, the last wave's jiguan, a story);
// 6500006 has two plain waves.
public class FightTests
{
	/// <summary>
	/// Path prefixes for the top bar, the pets area and the lose panel.
	/// </summary>
	const string toplan = "Panel_pets/mc_top/toplan/";
	const string pets = "Panel_pets/mc_bottom/mc_pets/";
	const string lose = "Panel_fight_result_lose/mc_center/";

	[Fact]
	public void the_sword_takes_stamina_and_brings_the_board_and_both_teams_in()
	{
		// Entering costs 6 stamina, so it ends at tili_basic + 1 − 6; the server test charges 6
		// per entry as well.
		ServerAccount a = enter(6500002, null);
		Assert.Equal(UserInfoManager.tili_basic + 1 - 6, a.user.tili);
		Assert.False(Boot.shown("Panel_loading_fight"));
		Assert.True(Boot.shown("Panel_fight"));
		// Counts only children named after their own i_j, so walls and other children drop out: 6
		// × 7 = 42.
		int cells = 0;
		foreach (Transform t in Boot.ui("Panel_xiao").transform) {
			if (t.GetComponent<IJ>() != null && t.name == t.GetComponent<IJ>().i + "_" + t.GetComponent<IJ>().j) cells++;
		}
		Assert.Equal(42, cells);
		// Column 1 sits half a row step higher than column 0 in the same row, the staggered layout
		// the neighbour rules follow.
		Assert.Equal(Fight.jiange_su_half, cell(0, 1).transform.localPosition.y - cell(0, 0).transform.localPosition.y);
		// Five pets on this side and two enemies in the first wave.
		Assert.Equal(5, Boot.ui(pets + "mc_my").transform.childCount);
		Assert.Equal(2, Boot.ui(pets + "mc_other").transform.childCount);
		Assert.Equal(1, SoManager.GetInt("9000002"));
		Assert.NotNull(Boot.ui("Panel_pets/mc_bottom/xp_art/prefab/pre_one_vs"));
		// The battle starts with 10 steps; one chain leaves 9.
		play(find_chain(3, null, t => true));
		Assert.Equal("9", steps());
	}

	[Fact]
	public void too_little_stamina_offers_the_stamina_purchase_instead()
	{
		// 3 stamina is below the 6 the entry costs: the stamina purchase opens, no battle loads
		// and nothing is charged.
		ServerAccount a = Boot.enter_city(s => s.user.tili = 3);
		open_battle(6500002);
		Assert.True(Boot.shown("Panel_alert_pay"));
		Assert.Null(Boot.ui("Panel_loading_fight"));
		Assert.Equal(3, a.user.tili);
	}

	[Fact]
	public void a_chain_clears_and_its_pets_throw_a_short_one_is_given_back_and_a_dead_board_is_shuffled()
	{
		enter(6500002, null);
		// A two-cell drag is given back: no step is taken and the second cell stays on the board.
		List<GameObject> chain = find_chain(5, null, t => true);
		Engine.drag(chain[0], chain[1]);
		Engine.run(1);
		Assert.Equal("10", steps());
		Assert.True(chain[1].activeInHierarchy);
		int n = chain.Count, type = Fight.base_type(chain[0].GetComponent<IJ>().type);
		// Presses the first cell and drags over the rest one by one, so combo and gauge can be
		// read before release.
		Engine.press(chain[0], true);
		for (int k = 1; k < n; k++) chain[k].SendMessage("OnDragOver", chain[0]);
		// Past three cells the combo is 1 + 0.1 × (n − 3): five cells show "Combo!x1.2", three
		// show nothing.
		Assert.Equal(n > 3 ? "Combo!x" + (1f + 0.1f * (n - 3)) : "", Boot.label(toplan + "txt_combo"));
		// The gauge of the element's pet (icon type − 1) fills by a tenth per cell, 0.5 for five.
		Assert.Equal(n / 10f, Boot.ui(pets + "mc_head_icons/icon" + (type - 1)).GetComponent<UISprite>().fillAmount, 3);
		Engine.press(chain[0], false);
		// Releasing fires bullets within 2 seconds; once the round is over one step is gone.
		Assert.True(Boot.wait_for(() => Boot.ui(pets + "mc_bullets_only").GetComponentsInChildren<FruitBullet>(false).Length > 0, 2));
		Assert.True(Boot.wait_for(board_free, 20));
		Assert.Equal("9", steps());
		Engine.run(2);
		// After the refill every cell holds a piece again.
		for (int i = 0; i < 6; i++) for (int j = 0; j < 7; j++) Assert.NotEqual(0, Fight.map[i][j]);
		// no two neighbours alike: no chain anywhere, so the board shuffles itself
		for (int i = 0; i < 6; i++) for (int j = 0; j < 7; j++) {
			// (i + 2j) % 5 + 1 cycles elements 1 to 5: (0,0) gives 1, (1,0) gives 2, (0,1) gives
			// 3. Model and the cell's IJ are both set so they agree, and ice is cleared.
			cell(i, j).GetComponent<IJ>().type = Fight.map[i][j] = (i + 2 * j) % 5 + 1;
			Fight.ice_map[i][j] = 0;
		}
		Assert.False(FightMath.can_xiao(Fight.map, Fight.ice_map, Fight.dang_map));
		// The event after the first fall makes the board check itself and shuffle into one with a
		// chain.
		OtherEvent.owner.publish(new EventData("event_fall_down_first_finished"));
		Assert.True(FightMath.can_xiao(Fight.map, Fight.ice_map, Fight.dang_map));
	}

	[Fact]
	public void a_full_gauge_casts_the_skill_its_piece_drops_and_the_enemy_poison_bites_every_round()
	{
		enter(6500002, null);
		List<GameObject> chain = not_wood();
		int type = Fight.base_type(chain[0].GetComponent<IJ>().type);
		// The pet of the chain's element (pre_one_pet type − 1) gets its skill counter at 9 so the
		// gauge fills during this chain.
		Boot.ui(pets + "mc_my/pre_one_pet" + (type - 1)).GetComponent<PetAction>().skill_chufa_num = 9;
		Engine.drag(chain.ToArray());
		Assert.True(Boot.wait_for(() => Boot.ui(pets + "mc_skill").GetComponentsInChildren<SkillAnm>(false).Length > 0, 2));
		// The skill piece, 10 + element, drops into the bottom row of the chain's last column.
		Assert.True(Boot.wait_for(() => Fight.map[5][Fight.last_road_j] == 10 + type, 5));
		Assert.True(Boot.wait_for(board_free, 20));
		// the thrower (second in its wave, water) casts its poison on its second turn: wood would kill it first (its element,
		// and the wood pet's skill aims at the second enemy)
		for (int k = 0; k < 6 && poisoned() == null; k++) play(not_wood());
		PetAction bitten = poisoned();
		Assert.NotNull(bitten.transform.Find("buff3100103").GetComponent<SkillBuffAnm>());
		// One more round takes at least 10 from the bitten pet and changes the team's HP label.
		int hp = bitten.biginfo.hp;
		string team = Boot.label("Panel_pets/mc_bottom/xp_art/txt_hp");
		play(find_chain(3, null, t => true));
		Assert.True(bitten.biginfo.hp <= hp - 10);
		Assert.NotEqual(team, Boot.label("Panel_pets/mc_bottom/xp_art/txt_hp"));
	}

	[Fact]
	public void the_rows_obstacles_stand_and_break_beside_chains_and_the_jiguan_holds_the_boss_shield()
	{
		// Battle 6500002 starts with 22 at (1,3) with step 2, 21 at (3,3), ice at (2,2) and the
		// walls dang5_10 and dang4_11.
		enter(6500002, strong);
		Assert.Equal(22, Fight.map[1][3]);
		Assert.Equal(2, cell(1, 3).GetComponent<IJ>().step);
		Assert.Equal(21, Fight.map[3][3]);
		Assert.Equal(1, Fight.ice_map[2][2]);
		Assert.True(Boot.shown("Panel_xiao/2_2/ice"));
		Assert.True(Boot.shown("Panel_xiao/dang5_10") && Boot.shown("Panel_xiao/dang4_11"));
		// Chains touching (3,3), else any chain, until its 21 breaks, at most 8.
		for (int k = 0; k < 8 && Fight.map[3][3] == 21; k++) {
			play(find_chain(3, new int[] { 3, 3 }, t => true) ?? find_chain(3, null, t => true));
		}
		// Breaking it fills condition 21: gg_items[21] is 1 and its tick shows.
		Assert.Equal(1, Fight.gg_items[21]);
		Assert.True(Boot.shown(toplan + "mc_tiaojian/tiaojian21/mc_ok"));
		// Six-cell chains until the second wave begins, when fight_zhenxing_index leaves 0.
		for (int k = 0; k < 10 && FightManager.fight_zhenxing_index == 0; k++) play(find_chain(6, null, t => true));
		// The last wave's jiguan, 25, lands at (5,3) and turns ice_block_mode on.
		Assert.True(Boot.wait_for(() => Fight.map[5][3] == 25, 5));
		Engine.run(2);
		Assert.True(FightManager.ice_block_mode);
		Assert.True(Boot.wait_for(board_free, 5));
		// Breaking it with chains beside it turns the mode off.
		for (int k = 0; k < 8 && Fight.map[5][3] == 25; k++) {
			play(find_chain(3, new int[] { 5, 3 }, t => true) ?? find_chain(3, null, t => true));
		}
		Assert.NotEqual(25, Fight.map[5][3]);
		Assert.False(FightManager.ice_block_mode);
	}

	[Fact]
	public void berserk_makes_every_chain_leave_a_tool_and_a_tap_on_a_tool_clears_its_cells()
	{
		// The team string sets a single pet, 4600005.
		enter(6500001, s => s.user.zhengxing = "0,0,0,0,4600005");
		// Up to 12 chains until berserk starts; its background appears and hebing is 3.
		for (int k = 0; k < 12 && !FightManager.baozou_mode; k++) play(find_chain(3, null, t => true));
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_pets/mc_bottom/xp_art/prefab/pre_baozou_bg") != null, 2));
		Assert.Equal(3, FightManager.hebing);
		List<GameObject> chain = find_chain(3, null, t => true);
		// In berserk the chain's last cell stays as a tool of type 7 to 10.
		IJ tool = chain[2].GetComponent<IJ>();
		play(chain);
		Assert.InRange(tool.type, 7, 10);
		// Tapping a tool costs a step except type 10: with 6 left and a type 8 tool, 5 are
		// expected after the tap.
		int left = int.Parse(steps()) - (tool.type == 10 ? 0 : 1);
		Engine.click(tool.gameObject);
		Assert.True(Boot.wait_for(board_free, 20));
		Assert.Equal(left, int.Parse(steps()));
	}

	[Fact]
	public void both_waves_cleared_win_three_stars_exp_gold_the_nine_drops_and_the_chest()
	{
		// Two plain waves against level-30 pets.
		ServerAccount a = enter(6500006, strong);
		int gold = a.user.gold;
		// Six-cell chains until the win, at most 15.
		for (int k = 0; k < 15 && !Boot.shown("Panel_fight_result_win"); k++) play(find_chain(6, null, t => true));
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_fight_result_win"), 5));
		Assert.Equal(4, Fight.gg_items[0]);
		// 32 experience shown and granted, three stars, gold up by 160 and 300 together, and two
		// of item 2100002.
		Assert.Equal("+32", Boot.label("Panel_fight_result_win/mc_center/mc_panel/txt"));
		Assert.True(Boot.shown("Panel_fight_result_win/mc_center/star3"));
		Assert.Equal(32, a.user.exp);
		Assert.Equal(gold + 160 + 300, a.user.gold);
		Assert.Equal(2, a.bag[2100002]);
		// The fight record and the chapter's stars reach the server asynchronously; chapter 1
		// holds 6500006 at 3.
		Assert.True(Boot.wait_for(() => a.fight_records.Contains("10,6500006,0") && a.fuben.Count > 0));
		Assert.Equal("6500006,3", a.fuben.Find(f => f.chap_id == 1).stars_string);
		// After 3 seconds OK leads to the chest panel.
		Engine.run(3);
		Boot.click("Panel_fight_result_win/mc_center/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_kaibaoxiang")));
	}

	[Fact]
	public void out_of_steps_buys_five_for_diamonds_or_gives_up_and_the_lose_panel_goes_again()
	{
		// A single fire pet, so the enemies outlast the steps.
		ServerAccount a = enter(6500002, fire_only);
		int tili = a.user.tili, diamond = a.user.diamond;
		play_out();
		// Five steps cost 20 diamonds; buying closes the panel and the board continues with 5.
		Assert.Equal("20", Boot.label("Panel_buy_step/txt_cost"));
		Assert.NotNull(Boot.label("Panel_buy_step/mc_tiaojian/tiaojian0/txt"));
		Boot.click("Panel_buy_step/btn_ok");
		Assert.True(Boot.wait_for(() => !Boot.shown("Panel_buy_step")));
		Engine.run(2);
		Assert.Equal(diamond - 20, a.user.diamond);
		Assert.Equal("5", steps());
		play_out();
		// Declining ends the battle as a loss, counted once on the server for this battle.
		Boot.click("Panel_buy_step/btn_cancel");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_fight_result_lose")));
		Assert.True(Boot.wait_for(() => a.fight_losses.ContainsKey(6500002)));
		Assert.Equal(1, a.fight_losses[6500002]);
		// Again re-enters at once and charges another 6 stamina.
		Boot.click("Panel_fight_result_lose/mc_center/btn_again");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0") && !Boot.shown("Panel_fight_result_lose")));
		Assert.Equal(tili - 6, a.user.tili);
	}

	[Fact]
	public void a_battle_lost_by_hp_revives_once_for_diamonds_with_half_the_teams_hp_and_the_board_back()
	{
		// one level-1 pet against the first gold trial's level-15 enemies
		ServerAccount a = enter(6510101, s => { fire_only(s); s.user.exp = 12000; s.bag[GameServer.trial_key] = 1; s.daily.vip_daily_reward = 1; s.user.diamond = 50; });
		// FightPets holds the team's current and max HP.
		FightPets team = Boot.ui("Panel_pets").GetComponent<FightPets>();
		// Weak chains until the lose panel; its revive button shows and the team HP is at or below
		// 0.
		for (int k = 0; k < 15 && !Boot.shown("Panel_fight_result_lose"); k++) play(weak_chain());
		Assert.True(Boot.wait_for(() => Boot.shown(lose + "btn_live")));
		Assert.True(team.my_hp <= 0);
		// With 50 diamonds the revive is refused with 1087, the error the server test gets for too
		// few diamonds.
		Boot.click(lose + "btn_live");
		Assert.Equal(Error_tipInfo.getItem(1087).tips, Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_cancel");
		// A GM grant of 50 brings the client to 100.
		Boot.gm_add_item(1, 50);
		Assert.True(Boot.wait_for(() => UserInfoManager.base_info.diamond == 100));
		// The revive costs 80 (100 → 20), restores half the max HP and brings the pets back.
		Boot.click(lose + "btn_live");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_fight_result_lose") == null));
		Assert.Equal(20, a.user.diamond);
		Assert.Equal(team.my_max_hp / 2, team.my_hp);
		Assert.True(Boot.wait_for(() => Boot.ui(pets + "mc_my/pre_one_pet0") != null));
		// The revived board takes a chain and a step as usual.
		string left = steps();
		play(weak_chain());
		Assert.Equal(int.Parse(left) - 1, int.Parse(steps()));
		// lost again (its steps run out): no second revive
		play_out();
		Boot.click("Panel_buy_step/btn_cancel");
		Assert.True(Boot.wait_for(() => Boot.shown(lose + "btn_live")));
		Boot.click(lose + "btn_live");
		// A second revive is refused with 1158 and costs nothing.
		Boot.alert(1158);
		Assert.Equal(20, a.user.diamond);
	}

	[Fact]
	public void auto_mode_waits_for_a_star_then_plays_by_itself_and_quit_goes_back_to_the_map()
	{
		// A star is recorded for 6500002 only; 6500003 has none.
		enter(6500003, s => s.fuben.Add(new FubenData { chap_id = 1, stars_string = "6500002,1" }));
		// Auto mode is refused with 1155 on a battle without a star.
		Boot.click(toplan + "btn_auto");
		Assert.Equal(Error_tipInfo.getItem(1155).tips, Boot.label("Panel_alert/txt_content"));
		Assert.False(FightManager.auto_mode);
		Boot.click("Panel_alert/btn_ok");
		// Closing and confirming returns to the map.
		Boot.click(toplan + "btn_close");
		Boot.click("Panel_alert_pay/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_fuben") && Boot.ui("Panel_fight") == null));
		// On the starred battle auto mode turns on, shows the manual button, and within 12 seconds
		// plays at least two moves from the starting 10.
		open_battle(6500002);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		Engine.run(3);
		Boot.click(toplan + "btn_auto");
		Assert.True(FightManager.auto_mode && Boot.shown(toplan + "btn_hand"));
		Engine.run(12);
		Assert.True(int.Parse(steps()) < 9);
	}

	// --- rules ---

	[Fact]
	public void a_chain_takes_neighbours_of_one_element_not_iced_not_walled_and_its_combo_grows_past_three()
	{
		// Fresh empty maps, no battle loaded.
		Fight.map = Fight.make_map(6, 7);
		Fight.ice_map = Fight.make_map(6, 7);
		Fight.dang_map = Fight.make_map(14, 14);
		// Fire 1 at (2,2), fire 11 at (2,3), fire 1 at (1,3), (1,4) and (3,4), wood 2 at (1,2) and
		// grass 21 at (3,2).
		Fight.map[2][2] = 1;
		Fight.map[2][3] = 11;
		Fight.map[3][4] = 1;
		Fight.map[1][4] = 1;
		Fight.map[1][2] = 2;
		Fight.map[3][2] = 21;
		Fight.map[1][3] = 1;
		Assert.True(Fight.can_link(2, 2, 2, 3));      // fire to a fire piece, even column to odd
		Assert.True(Fight.can_link(2, 2, 1, 3));      // an even column's side neighbours are a row lower
		Assert.True(Fight.can_link(2, 3, 3, 4));      // an odd column's side neighbours are a row higher
		Assert.False(Fight.can_link(2, 3, 1, 4));
		Assert.False(Fight.can_link(2, 2, 1, 2));     // wood
		Assert.False(Fight.can_link(2, 2, 3, 2));     // grass
		// Ice on a cell blocks linking to it.
		Fight.ice_map[1][3] = 1;
		Assert.False(Fight.can_link(2, 2, 1, 3));
		// Here the wall between (2,2) and (2,3) sits at dang_map[4][5], the sums of their rows and
		// of their columns.
		Fight.dang_map[4][5] = 1;
		Assert.False(Fight.can_link(2, 2, 2, 3));
		// combo_value(n) is 1 + 0.1 × (n − 3): 3 → 1, 4 → 1.1, 6 → 1.3, compared to 4 decimals.
		Assert.Equal(1f, Fight.combo_value(3));
		Assert.Equal(1.1f, Fight.combo_value(4), 4);
		Assert.Equal(1.3f, Fight.combo_value(6), 4);
	}

	[Fact]
	public void the_element_wheel_fire_wood_water_and_light_dark_against_each_other()
	{
		// kezhi_type(a, b) is 1 when a beats b and 2 when b beats a on the wheel fire 1 > wood 2 >
		// water 3 > fire; light 4 and dark 5 each give 1 against the other; same or unrelated
		// elements give 0.
		int[,] wins = { { 1, 2 }, { 2, 3 }, { 3, 1 }, { 4, 5 }, { 5, 4 } };
		for (int k = 0; k < 5; k++) {
			Assert.Equal(1, GongShi.kezhi_type(wins[k, 0], wins[k, 1]));
			if (k < 3) Assert.Equal(2, GongShi.kezhi_type(wins[k, 1], wins[k, 0]));
		}
		Assert.Equal(0, GongShi.kezhi_type(1, 1));
		Assert.Equal(0, GongShi.kezhi_type(1, 4));
		Assert.Equal(0, GongShi.kezhi_type(5, 3));
	}

	[Fact]
	public void damage_is_attack_less_defence_doubled_by_a_crit_half_again_by_the_element_and_at_least_a_tenth()
	{
		enter(6500002, null);
		// Enemy 1 is the water thrower; hit sets its HP to 100000, attacks, and returns what was
		// lost.
		PetAction water = enemy(1);
		int def = water.def;
		Func<Action, int> hit = act => { water.biginfo.hp = 100000; act(); return 100000 - water.biginfo.hp; };
		// be_attack(4, 100) gives 100 − def.
		Assert.Equal(100 - def, hit(() => water.be_attack(4, 100)));
		// Wood beats water: (100 − def) × 150 / 100, e.g. def 30 → 105.
		Assert.Equal((100 - def) * 150 / 100, hit(() => water.be_attack(2, 100)));
		// The crit flag doubles it and shows the crit number.
		Assert.Equal((100 - def) * 2, hit(() => water.be_attack(4, 100, 0, 1, false, true)));
		Assert.Equal("-" + (100 - def) * 2, Boot.label(pets + "mc_num_dmg/pre_one_num_dmg_baoji(Clone)/Label"));
		// An attack below defence still does a tenth, rounded up: def 30 → attack 28 → 3.
		Assert.Equal((int)Math.Ceiling((def - 2) * 0.1), hit(() => water.be_attack(4, def - 2)));
		// With skill 3100004 and its 150 and 20 arguments the loss is 150 + 20 − def.
		Assert.Equal(150 + 20 - def, hit(() => water.be_attack(4, 100, 3100004, 150, false, false, 20)));
		// With buff 3100103 the loss is 10 below the plain hit; after the second such buff it is
		// 100 − max(0, def − 10).
		water.add_skill_buff(new SkillBuffRound(3100103, 1, 3, 2));
		Assert.Equal(100 - def - 10, hit(() => water.be_attack(4, 100)));
		water.add_skill_buff(new SkillBuffRound(3100103, 1, 3, 5));
		Assert.Equal(100 - Math.Max(0, def - 10), hit(() => water.be_attack(4, 100)));
		// ice_block_mode blocks all damage; it is switched off again because it is static.
		FightManager.ice_block_mode = true;
		Assert.Equal(0, hit(() => water.be_attack(4, 100)));
		FightManager.ice_block_mode = false;
	}

	[Fact]
	public void the_server_grants_a_win_once_per_entry_with_stars_by_steps_left_and_sells_five_steps()
	{
		if (Boot.server == null) Boot.start();
		ServerAccount a = Boot.server.create(Guid.NewGuid().ToString("N"), "", "", "fighter");
		string user = "\"user_id\":" + a.base_data.id;
		// cmd wraps a JSON fragment with this account's user_id and parses the reply.
		Func<string, JObject> cmd = json => JObject.Parse(Boot.server.command("{" + user + "," + json + "}"));
		// Without an entry both the win report 3002 and the step purchase 5006 are refused.
		Assert.Equal(GameServer.err_refused, (int)cmd("\"cmdid\":3002,\"battle_id\":6500002,\"remain_step\":5")["error"]);
		Assert.Equal(GameServer.err_refused, (int)cmd("\"cmdid\":5006,\"battle_id\":6500002")["error"]);
		// Steps left to stars: 0 or 1 → 1, 2 or 3 → 2, 4 → 3; each win needs its own 3001 entry
		// first.
		int[,] stars = { { 0, 1 }, { 1, 1 }, { 2, 2 }, { 3, 2 }, { 4, 3 } };
		for (int k = 0; k < 5; k++) {
			cmd("\"cmdid\":3001,\"battle_id\":6500002");
			Assert.Equal(stars[k, 1], (int)cmd("\"cmdid\":3002,\"battle_id\":6500002,\"remain_step\":" + stars[k, 0])["star"]);
		}
		// Five entries at 6 stamina each.
		Assert.Equal(UserInfoManager.tili_basic + 1 - 5 * 6, a.user.tili);
		// After a fresh entry 5006 sells five steps for 20 diamonds; at 19 it fails with 1087.
		cmd("\"cmdid\":3001,\"battle_id\":6500002");
		int diamond = a.user.diamond;
		Assert.Equal(diamond - 20, (int)cmd("\"cmdid\":5006,\"battle_id\":6500002")["money_data"]["diamond"]);
		a.user.diamond = 19;
		Assert.Equal(1087, (int)cmd("\"cmdid\":5006,\"battle_id\":6500002")["error"]);
		// Recording 3 then 1 stars keeps the better 3.
		cmd("\"cmdid\":3006,\"chap_id\":1,\"jingying\":0,\"fuben_small\":6500002,\"fuben_star\":3");
		cmd("\"cmdid\":3006,\"chap_id\":1,\"jingying\":0,\"fuben_small\":6500002,\"fuben_star\":1");
		Assert.Equal("6500002,3", a.fuben.Find(f => f.chap_id == 1).stars_string);
		// 5 stamina is below the 6 an entry costs.
		a.user.tili = 5;
		Assert.Equal(GameServer.err_no_tili, (int)cmd("\"cmdid\":3001,\"battle_id\":6500002")["error"]);
	}

	// --- helpers ---

	static void strong(ServerAccount a)
	{
		foreach (PetData p in a.pets) p.pet_level = 30;
	}

	static void fire_only(ServerAccount a)
	{
		// One pet, 4600001, in the first slot and 0 in the other four.
		a.user.zhengxing = "4600001,0,0,0,0";
	}

	// enters the city, then the battle; the board is ready when it returns
	static ServerAccount enter(int battle_id, Action<ServerAccount> setup)
	{
		ServerAccount a = Boot.enter_city(setup);
		// Seeded with the battle id so each battle's board repeats.
		UnityEngine.Random.rng = new System.Random(battle_id);
		open_battle(battle_id);
		// Waits for the first cell and 2 seconds of intro, clicks through story panels a frame at
		// a time, then waits 2 seconds more.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		Engine.run(2);
		while (Boot.shown("Panel_juqing")) {
			Boot.click("Panel_juqing/bg");
			Engine.step();
		}
		Engine.run(2);
		return a;
	}

	// the battle's details as the map opens them (Fuben.near_one), then its sword
	static void open_battle(int battle_id)
	{
		GameObject next = ModuleManager.loadModule("Panel_fuben_next");
		((FubenNext)next.GetComponent("FubenNext")).init(battle_id);
		Func<GameObject> sword = () => Boot.ui("Panel_fuben_next/mc_center/mc_other/prefab/pre_one_fuben_next_fight_jian");
		// After the sword appears one second passes before the click and another after it.
		Assert.True(Boot.wait_for(() => sword() != null));
		Engine.run(1);
		Engine.click(sword());
		Engine.run(1);
	}

	static GameObject cell(int i, int j)
	{
		return Boot.ui("Panel_xiao/" + i + "_" + j);
	}

	static PetAction enemy(int k)
	{
		return Boot.ui(pets + "mc_other/pre_one_pet" + k).GetComponent<PetAction>();
	}

	static string steps()
	{
		return Boot.label("Panel_pets/mc_top/mc_step_bg/txt");
	}

	static bool board_free()
	{
		// The black box's collider blocks the board while a round plays.
		return !Boot.ui("Panel_pets/mc_bottom/mc_black_box").GetComponent<BoxCollider>().enabled;
	}

	static PetAction poisoned()
	{
		foreach (Transform t in Boot.ui(pets + "mc_my").transform) {
			// First pet on this side carrying buff 3100103, or null.
			if (t.Find("buff3100103") != null) return t.GetComponent<PetAction>();
		}
		return null;
	}

	// a chain of up to max cells whose element passes ok, next to the cell near if one is given, as a player picks one
	static List<GameObject> find_chain(int max, int[] near, Func<int, bool> ok)
	{
		// Each cell that can_chain allows and whose element passes ok is tried as a start.
		for (int i = 0; i < 6; i++) for (int j = 0; j < 7; j++) {
			if (!Fight.can_chain(i, j) || !ok(Fight.base_type(Fight.map[i][j]))) continue;
			List<I_J> road = new List<I_J> { new I_J(i, j) };
			// Grows greedily: each step takes the first linkable neighbour of the last cell not
			// already on the road, up to max, so a chain that needs another branch is missed.
			while (road.Count < max) {
				I_J last = road[road.Count - 1], next = null;
				foreach (I_J n in FightMath.get_small_bomb_arr(last.i, last.j)) {
					if (next == null && Fight.can_link(last.i, last.j, n.i, n.j) && !FightMath.already_in_road(road, n.i, n.j)) next = n;
				}
				if (next == null) break;
				road.Add(next);
			}
			// Accepts three or more cells and, when near is given, only if some cell of the road
			// is a neighbour of near.
			if (road.Count >= 3 && (near == null || road.Exists(r => FightMath.already_in_road(FightMath.get_small_bomb_arr(r.i, r.j), near[0], near[1])))) {
				return road.ConvertAll(r => cell(r.i, r.j));
			}
		}
		// null when no start yields a chain; callers fall back with ??.
		return null;
	}

	// drags a chain and waits for the pets' round and the enemies' throws
	static void play(List<GameObject> chain)
	{
		Engine.drag(chain.ToArray());
		Boot.wait_for(board_free, 20);
		Engine.run(1.5f);
	}

	static List<GameObject> not_wood()
	{
		// Any element but wood, else any chain.
		return find_chain(3, null, t => t != 2) ?? find_chain(3, null, t => true);
	}

	// a chain of three without fire, the only pet of the team (what hurts the enemies least)
	static List<GameObject> weak_chain()
	{
		return find_chain(3, null, t => t != 1) ?? find_chain(3, null, t => true);
	}

	// weak chains until the steps run out
	static void play_out()
	{
		// At most 12 rounds before the step purchase must show.
		for (int k = 0; k < 12 && !Boot.shown("Panel_buy_step"); k++) play(weak_chain());
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_buy_step")));
	}
}
