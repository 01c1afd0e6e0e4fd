/*
 * Drives the trials and world-boss screens end to end through Boot's UI helpers against the
 * in-process GameServer, and checks the server's own limits by sending it JSON commands directly.
 * Each UI test prepares the account inside the Boot.enter_city callback, then clicks panels by
 * their hierarchy paths and polls with Boot.wait_for before asserting labels, bag counts and
 * server state. Boss tests share the server's one boss: new_boss resets it relative to the server
 * clock, damage reports hits from other accounts through command 6002, and enter_boss and fight
 * bundle the open-and-play steps. The RNG is reseeded before a battle so its boards repeat between
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 13: the trials' entrance and levels, the world boss's panel, its fight and its end.
public class BossTests
{
	/// <summary>
	/// Hierarchy path prefixes: the trials entrance's chapter list, the levels panel, and the boss
	/// panel's bottom half; rows addresses the boss reward ranking, one child per rank starting at
	/// 0.
	/// </summary>
	const string start = "Panel_shilian_start/mc_bottom/mc/Panel_level/", levels = "Panel_shilian/mc_bottom/mc/", bottom = "Panel_boss/mc_bottom/";
	const string rows = bottom + "Panel_reward/icons/";

	[Fact]
	public void trials_entrance_shows_the_chapters_with_their_days_and_opens_one()
	{
		// The 12000 experience lets the trials entrance open; an account without it gets alert
		// 1122 instead, as the lost-battle test below shows.
		Boot.enter_city(a => a.user.exp = 12000);
		Boot.click("Panel_gongneng/shilian");
		// The chapter rows appear only after the panel has loaded, so labels are read after the
		// wait.
		Assert.True(Boot.wait_for(() => Boot.ui(start + "1") != null));
		Assert.Equal("周一三五开放", Boot.label(start + "0/txt_time"));
		Assert.Equal("周二四六开放", Boot.label(start + "1/txt_time"));
		Assert.Equal("经验试炼", Boot.label(start + "1/Label"));
		// Opening a chapter closes the entrance panel, and the levels panel's first level label
		// belongs to the chapter just opened.
		Boot.click(start + "1");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_shilian_start") == null));
		Assert.Equal("经验1", Boot.label(levels + "Panel_level/0/Label"));
	}

	[Fact]
	public void trial_levels_show_todays_tries_sell_keys_after_the_vip_gift_and_open_a_level()
	{
		// daily.shilian holds a battle id and today's count of tries, so "6510101,2" means two
		// tries used: 5 − 2 gives the "3/5" below.
		ServerAccount a = Boot.enter_city(x => { x.user.exp = 12000; x.daily.shilian = "6510101,2"; });
		Boot.click("Panel_gongneng/shilian");
		Assert.True(Boot.wait_for(() => Boot.ui(start + "0") != null));
		Boot.click(start + "0");
		Assert.Equal("3/5", Boot.label(levels + "txt_remain"));
		Assert.Equal("金币4", Boot.label(levels + "Panel_level/3/Label"));
		// Before the daily VIP gift is taken only the first button shows, and it leads to the VIP
		// panel rather than to a purchase.
		Assert.True(Boot.shown(levels + "mc_btn_1") && !Boot.shown(levels + "mc_btn_2"));
		Boot.click(levels + "mc_btn_1/btn_get");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_vip_everyday/mc_bottom/mc/Panel_level/0/btn_get") != null));
		// Claiming that gift switches the levels panel to the purchase button, priced 90.
		Boot.click("Panel_vip_everyday/mc_bottom/mc/Panel_level/0/btn_get");
		Assert.True(Boot.wait_for(() => Boot.shown(levels + "mc_btn_2")));
		Assert.Equal("90", Boot.label(levels + "mc_btn_2/txt_money"));
		// Buying shows the key count 3 on the button and in the server bag, leaving 10 diamonds.
		Boot.click(levels + "mc_btn_2/btn_get");
		Assert.True(Boot.wait_for(() => Boot.shown(levels + "mc_btn_3")));
		Assert.Equal("3", Boot.label(levels + "mc_btn_3/txt"));
		Assert.Equal(3, Boot.server.have(a, GameServer.trial_key));
		Assert.Equal(10, a.user.diamond);

		// The third level is refused with alert 1141, while the first opens its battle details,
		// whose step label reads 20.
		Boot.click(levels + "Panel_level/2");
		Boot.alert(1141);
		Boot.click(levels + "Panel_level/0");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_fuben_next/mc_center/mc_other/mc_step/txt") == "20"));
	}

	[Fact]
	public void boss_panel_shows_hp_ranking_window_and_rewards_and_polls_the_hp()
	{
		// rival is assigned inside the setup callback, before the city is entered, so the ranking
		// holds both accounts when the panel opens.
		ServerAccount rival = null;
		Boot.enter_city(a => {
			new_boss(-600, 3600);
			rival = Boot.server.create(Guid.NewGuid().ToString(), "", "", "对手");
			damage(rival, 500);
			damage(a, 300);
		});
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.ui(rows + "1") != null));
		// Boss total 6240 minus 500 and 300 gives 5440; the rival ranks first with 500 and this
		// account second.
		Assert.Equal("5440/6240", Boot.label("Panel_boss/mc_top/mc_blood/txt"));
		Assert.Equal("对手", Boot.label(rows + "0/txt_name"));
		Assert.Equal("击杀伤害:500", Boot.label(rows + "0/txt_dmg"));
		// The top row shows a rank icon instead of the numeric rank text.
		Assert.True(!Boot.shown(rows + "0/txt_no") && Boot.shown(rows + "0/mc_rank"));
		Assert.Equal("ui_bj_di01", ((UISprite)Boot.ui(rows + "1/bg").GetComponent("UISprite")).spriteName);
		Assert.Equal("我的排名:2", Boot.label(bottom + "txt_paiming"));
		// The window label runs from boss_start_time to start + 4200: new_boss(-600, 3600) opens
		// it 600 seconds before now and closes it 3600 after, 4200 apart.
		int t = Boot.server.boss.boss_start_time;
		Assert.Equal(TimeManager.format_miao1970_to_hms(t) + "--" + TimeManager.format_miao1970_to_hms(t + 4200), Boot.label(bottom + "txt_start_end"));

		// Damage reported after the panel is open shows up without any click within the 3-second
		// wait, 5440 − 40 = 5400, so the panel polls the HP.
		damage(rival, 40);
		Assert.True(Boot.wait_for(() => Boot.label("Panel_boss/mc_top/mc_blood/txt") == "5400/6240", 3));

		// Row 0's reward button only shows the first rank's rewards; the same 300, 30000 and 3
		// reappear as the mail string "1,300;2,30000;2300001,3" below.
		Boot.click(rows + "0/btn_get");
		Assert.Equal("恶魔战结束后发送到邮箱", Boot.label("Panel_alert_ok_pic/txt_title"));
		Assert.Equal(new[] { "x300", "x30000", "x3" }, rewards());
	}

	[Fact]
	public void before_its_window_the_boss_counts_down_and_refuses_then_opens()
	{
		// The window opens 3 seconds from now, so the countdown starts under ten seconds, the
		// sword is refused with alert 1080, and the 5-second wait covers the rest.
		Boot.enter_city(a => { new_boss(3, 3600); a.daily.vip_daily_reward = 1; a.bag[GameServer.boss_key] = 1; });
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_cooldown_boss") != null));
		Assert.StartsWith("00:00:0", Boot.label(bottom + "txt_cooldown_boss"));
		click_sword();
		Boot.alert(1080);
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_cooldown_boss") == "", 5));
	}

	[Fact]
	public void a_trial_takes_a_key_counts_the_try_and_its_win_is_stored()
	{
		// Two keys, the VIP gift already taken and level-30 pets, so the trial can be entered and
		// won within 20 rounds.
		ServerAccount a = Boot.enter_city(x => {
			x.user.exp = 12000;
			x.daily.vip_daily_reward = 1;
			x.bag[GameServer.trial_key] = 2;
			foreach (PetData p in x.pets) p.pet_level = 30;
		});
		// Seeding the shared Random fixes the boards drawn, so the run repeats.
		UnityEngine.Random.rng = new System.Random(1);
		Boot.click("Panel_gongneng/shilian");
		Assert.True(Boot.wait_for(() => Boot.ui(start + "0") != null));
		Boot.click(start + "0");
		Boot.click(levels + "Panel_level/0");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_fuben_next/mc_center/mc_other") != null));
		Engine.run(1);
		Boot.click("Panel_fuben_next/mc_center/mc_other/prefab/pre_one_fuben_next_fight_jian");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		// Entering takes one key on the server (2 → 1), starts today's count at 1 for the battle,
		// and the client's bag agrees.
		Assert.Equal(1, Boot.server.have(a, GameServer.trial_key));
		Assert.Equal("6510101,1", a.daily.shilian);
		Assert.Equal(1, BagManager.get_item_num(GameServer.trial_key));
		fight(() => Boot.shown("Panel_fight_result_win"), 20);
		Assert.True(Boot.wait_for(() => a.fuben.Exists(f => f.chap_id == 10001)));
		// Stars depend on how the fight went, so any of 1 to 3 is accepted.
		Assert.Matches("^6510101,[123]$", a.fuben.Find(f => f.chap_id == 10001).stars_string);
	}

	[Fact]
	public void the_boss_is_fought_on_the_board_each_round_lowers_the_shared_hp_and_the_killer_wins()
	{
		ServerAccount rival = null;
		// The rival's 6200 leaves the boss 40 of its 6240 HP before this account fights.
		ServerAccount a = enter_boss(x => {
			rival = Boot.server.create(Guid.NewGuid().ToString(), "", "", "对手");
			damage(rival, 6200);
		});
		click_sword();
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		// Entering the boss battle consumes its only key.
		Engine.run(4);
		Assert.Equal(0, Boot.server.have(a, GameServer.boss_key));
		Assert.Equal("40/6240", Boot.label("Panel_pets/mc_top/mc_blood/txt"));
		// After one round the damage this account dealt, 40 minus the remaining HP, is what the
		// ranking credits to it.
		fight(() => Boot.server.boss.hp < 40, 1);
		Assert.Equal(40 - Boot.server.boss.hp, Boot.server.boss_ranking.Find(r => r.user_id == a.base_data.id).blood);

		// Keeps fighting until the last-blow alert appears; its title names the killer.
		fight(() => Boot.label("Panel_alert_simple/bg/txt_title") != null, 20);
		Assert.Equal("最后一刀是:神秘人", Boot.label("Panel_alert_simple/bg/txt_title"));
		Assert.Equal(a.base_data.id, Boot.server.boss_killer.user_id);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_fight_result_win")));
		// Only the killer gets experience: 100 here, against 0 in the next test, where another
		// account kills.
		Assert.True(Boot.wait_for(() => a.user.exp == 100));
		// The rival, first with 6200, is mailed the first rank's rewards.
		Assert.Equal("1,300;2,30000;2300001,3", rival.mails[rival.mails.Count - 1].reward);
		Engine.run(3);
		Boot.click("Panel_fight_result_win/mc_center/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_kaibaoxiang")));
		Boot.click("Panel_kaibaoxiang/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.ui(rows + "1") != null));
		Assert.Equal("我的排名:2", Boot.label(bottom + "txt_paiming"));
		// Back on the panel after the win, the sword's first child is inactive.
		Assert.False(Boot.ui(bottom + "mc_jian").transform.GetChild(0).gameObject.activeSelf);

		// the second rank's rewards, claimed from the mail
		int diamond = a.user.diamond, gold = a.user.gold, books = Boot.server.have(a, 2300001), mail = a.mails[a.mails.Count - 1].id;
		// The values taken just before (diamonds, gold, the count of item 2300001 and the newest
		// mail's id) let the claim be checked as differences: +200, +20000, +2.
		Boot.click("Panel_gongneng/mail");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_mail/mc_bottom/mc/Panel_goods/" + mail) != null));
		Boot.click("Panel_mail/mc_bottom/mc/Panel_goods/" + mail);
		// One frame lets the mail content panel fill its labels.
		Engine.step();
		Assert.Equal("恶魔战排名奖励", Boot.label("Panel_mail_content/txt_title"));
		Assert.Equal(3, Boot.ui("Panel_mail_content/icons").transform.childCount);
		Boot.click("Panel_mail_content/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert_ok_pic")));
		Assert.Equal(new[] { diamond + 200, gold + 20000, books + 2 }, new[] { a.user.diamond, a.user.gold, Boot.server.have(a, 2300001) });
		Assert.Equal(gold + 20000 + "", Boot.label("Panel_topui/top/txt_jinbi"));
		// Claiming removes the mail from the account.
		Assert.DoesNotContain(a.mails, m => m.id == mail);
	}

	[Fact]
	public void one_who_did_not_kill_the_boss_sees_a_win_without_rewards_and_goes_back_to_the_panel()
	{
		ServerAccount rival = null;
		// The rival has dealt nothing yet; its 9999 later puts it first and this account second.
		ServerAccount a = enter_boss(x => rival = Boot.server.create(Guid.NewGuid().ToString(), "", "", "对手"));
		click_sword();
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		Engine.run(4);
		fight(() => Boot.server.boss.hp < 6240, 1);
		// 9999 exceeds the HP left after one round, so the rival's report kills the boss while
		// this account's battle is still running.
		damage(rival, 9999);
		Assert.True(Boot.wait_for(() => Boot.label("Panel_alert_simple/bg/txt_title") == "最后一刀是:对手", 3));
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_fight_result_win"), 5));
		// The win still records 1 to 3 stars for the boss battle 6520001.
		Assert.InRange(FubenManager.get_star_by_battleid(6520001), 1, 3);
		Engine.run(3);
		// No experience for a fight whose boss another account killed.
		Assert.Equal(0, a.user.exp);
		Boot.click("Panel_fight_result_win/mc_center/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_paiming") == "我的排名:2"));
	}

	[Fact]
	public void a_lost_boss_battle_waits_its_cooldown_or_diamonds_and_below_level_15_or_without_a_key_the_entries_refuse()
	{
		// Command 3011 reports this account's boss battle as lost, which starts the cooldown read
		// below.
		ServerAccount a = enter_boss(x => {
			damage(x, 100);
			Boot.server.command("{\"cmdid\":3011,\"user_id\":" + x.base_data.id + ",\"battle_id\":" + GameServer.boss_battle_id + "}");
		});
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_cooldown") != null));
		Assert.StartsWith("00:00:", Boot.label(bottom + "txt_cooldown"));
		click_sword();
		// During the cooldown the sword offers an immediate retry for 20 diamonds; paying leaves
		// 80 and clears my_dead_time in ranking row 0.
		Assert.Equal("花费20钻石立即再次挑战恶魔？", Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_xiao/0_0")));
		Assert.Equal(80, a.user.diamond);
		Assert.Equal(0, Boot.server.boss_ranking[0].my_dead_time);

		// Re-enters with only the VIP gift set: no experience and no boss key.
		Boot.enter_city(x => x.daily.vip_daily_reward = 1);
		Boot.click("Panel_gongneng/shilian");
		Assert.True(Boot.wait_for(() => Boot.ui(start + "0") != null));
		Boot.click(start + "0");
		// Without the experience the trials chapter is refused with alert 1122.
		Boot.alert(1122);
		Boot.click("Panel_shilian_start/mc_bottom/mc/btn_back");
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_start_end") != null));
		// Without a key the sword loads no battle and the purchase button appears; buying shows 3
		// keys.
		click_sword();
		Engine.run(1);
		Assert.Null(Boot.ui("Panel_loading_fight"));
		Assert.True(Boot.shown(bottom + "mc/mc_btn_2"));
		Boot.click(bottom + "mc/mc_btn_2/btn_get");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "mc/mc_btn_3/txt") == "3"));
	}

	[Fact]
	public void the_server_limits_trial_tries_and_boss_entries_and_mails_the_rewards_of_a_boss_that_outlived_its_window_before_the_next()
	{
		// Starts the server without entering the city; everything here goes through command
		// strings.
		Boot.start();
		new_boss(-600, 3600);
		ServerAccount a = Boot.server.create(Guid.NewGuid().ToString(), "", "", "甲");
		a.bag[GameServer.trial_key] = 9;
		// enter sends 3001, the battle entry, for this account and the given battle id, and
		// returns the raw reply.
		Func<int, string> enter = id => Boot.server.command("{\"cmdid\":3001,\"user_id\":" + a.base_data.id + ",\"battle_id\":" + id + "}");
		// k % 2 alternates 6510101 and 6510102 and all five succeed; the sixth, 6510103, gets
		// 1182, while 6510201 still enters, so that count does not cover it.
		for (int k = 0; k < 5; k++) Assert.Contains("\"error\":0", enter(6510101 + k % 2));
		Assert.Contains("\"error\":1182", enter(6510103));
		Assert.Contains("\"error\":0", enter(6510201));
		// Without a boss key the boss battle is refused with 1175.
		Assert.Contains("\"error\":1175", enter(6520001));
		a.bag[GameServer.boss_key] = 1;
		damage(a, 100);
		try {
			// no request until the next day: its boss comes after the old one's rewards are mailed
			Boot.server.time_shift = 86400;
			Boot.server.command("{\"cmdid\":6003,\"user_id\":" + a.base_data.id + "}");
			Assert.Equal("1,300;2,30000;2300001,3", Assert.Single(a.mails).reward);
			Assert.Empty(Boot.server.boss_ranking);
			// With the new boss's window closed too, entry fails with 1082 and the key stays in
			// the bag.
			Boot.server.boss.boss_end_time = (int)Boot.server.now() - 1;
			Assert.Contains("\"error\":1082", enter(6520001));
			Assert.Equal(1, a.bag[GameServer.boss_key]);
		}
		finally {
			// Restored in finally so later tests on the same server don't run a day ahead, even
			// after a failed assertion.
			Boot.server.time_shift = 0;
		}
	}

	// the boss's panel, today's boss open since 10 minutes, for an account with a key and the VIP gift taken
	static ServerAccount enter_boss(Action<ServerAccount> setup)
	{
		// new_boss runs before setup, so any damage the setup reports lands on the fresh boss.
		ServerAccount a = Boot.enter_city(x => {
			new_boss(-600, 3600);
			x.daily.vip_daily_reward = 1;
			x.bag[GameServer.boss_key] = 1;
			setup(x);
		});
		// Reseeded after the city is entered so the boss board is the same each run.
		UnityEngine.Random.rng = new System.Random(1);
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_start_end") != null));
		return a;
	}

	// chains as the game's auto mode picks them, each after the board is free again, until done (at most max)
	static void fight(Func<bool> done, int max)
	{
		// Stops after max chains or as soon as done holds; done is checked before each chain.
		for (int k = 0; k < max && !done(); k++) {
			// Picks the chain the auto mode would, from the live board, ice and wall maps; cells
			// are then addressed as Panel_xiao/i_j.
			List<I_J> chain = FightMath.get_auto_xiao_list(Fight.map, Fight.ice_map, Fight.dang_map);
			Engine.drag(chain.ConvertAll(c => Boot.ui("Panel_xiao/" + c.i + "_" + c.j)).ToArray());
			// The black box's collider blocks input while a round plays; the wait also ends on
			// done, since the battle may end mid-round.
			Boot.wait_for(() => !Boot.ui("Panel_pets/mc_bottom/mc_black_box").GetComponent<BoxCollider>().enabled || done(), 20);
			// 1.5 seconds more for the throws that follow the round.
			Engine.run(1.5f);
		}
		// Fails if done still doesn't hold 5 seconds after the last chain.
		Assert.True(Boot.wait_for(done, 5));
	}

	static void click_sword()
	{
		Boot.click(bottom + "mc_jian/prefab/pre_one_fuben_fight_jian");
	}

	static string[] rewards()
	{
		// Texts of the active labels under the alert's reward list, in hierarchy order.
		return Array.ConvertAll(Boot.ui("Panel_alert_ok_pic/Panel_rewards").GetComponentsInChildren<UILabel>(false), l => l.text);
	}

	// today's boss again at full HP, its window from `from` to `to` seconds from now
	static void new_boss(int from, int to)
	{
		// Seconds since midnight on a UTC+8 clock: (now + 28800) % 86400. At 12:00 that is 43200,
		// so new_boss(-600, 3600) sets the window to 42600–46800.
		int t = (int)((Boot.server.now() + 8 * 3600) % 86400);
		Boot.server.boss_from = t + from;
		Boot.server.boss_to = t + to;
		Boot.server.boss = null;
	}

	// another player's fight reporting its damage to the boss (what 6002 sends every round)
	static void damage(ServerAccount a, int hp)
	{
		// The reporter's own HP is sent as a fixed 100.
		Boot.server.command("{\"cmdid\":6002,\"user_id\":" + a.base_data.id + ",\"boss_lose_hp\":" + hp + ",\"my_hp\":100}");
	}
}
