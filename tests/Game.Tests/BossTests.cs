using System;
using UnityEngine;
using Xunit;

// Issue 13: the trials' entrance and levels, the world boss's panel, its fight and its end.
public class BossTests
{
	const string start = "Panel_shilian_start/mc_bottom/mc/Panel_level/", levels = "Panel_shilian/mc_bottom/mc/", bottom = "Panel_boss/mc_bottom/";
	const string rows = bottom + "Panel_reward/icons/";

	[Fact]
	public void trials_entrance_shows_the_chapters_with_their_days_and_opens_one()
	{
		Boot.enter_city(a => a.user.exp = 12000);
		Boot.click("Panel_gongneng/shilian");
		Assert.True(Boot.wait_for(() => Boot.ui(start + "1") != null));
		Assert.Equal("周一三五开放", Boot.label(start + "0/txt_time"));
		Assert.Equal("周二四六开放", Boot.label(start + "1/txt_time"));
		Assert.Equal("经验试炼", Boot.label(start + "1/Label"));
		Boot.click(start + "1");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_shilian_start") == null));
		Assert.Equal("经验1", Boot.label(levels + "Panel_level/0/Label"));
	}

	[Fact]
	public void trial_levels_show_todays_tries_sell_keys_after_the_vip_gift_and_open_a_level()
	{
		ServerAccount a = Boot.enter_city(x => { x.user.exp = 12000; x.daily.shilian = "6510101,2"; });
		Boot.click("Panel_gongneng/shilian");
		Assert.True(Boot.wait_for(() => Boot.ui(start + "0") != null));
		Boot.click(start + "0");
		Assert.Equal("3/5", Boot.label(levels + "txt_remain"));
		Assert.Equal("金币4", Boot.label(levels + "Panel_level/3/Label"));
		Assert.True(Boot.shown(levels + "mc_btn_1") && !Boot.shown(levels + "mc_btn_2"));
		Boot.click(levels + "mc_btn_1/btn_get");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_vip_everyday/mc_bottom/mc/Panel_level/0/btn_get") != null));
		Boot.click("Panel_vip_everyday/mc_bottom/mc/Panel_level/0/btn_get");
		Assert.True(Boot.wait_for(() => Boot.shown(levels + "mc_btn_2")));
		Assert.Equal("90", Boot.label(levels + "mc_btn_2/txt_money"));
		Boot.click(levels + "mc_btn_2/btn_get");
		Assert.True(Boot.wait_for(() => Boot.shown(levels + "mc_btn_3")));
		Assert.Equal("3", Boot.label(levels + "mc_btn_3/txt"));
		Assert.Equal(3, Boot.server.have(a, GameServer.trial_key));
		Assert.Equal(10, a.user.diamond);

		Boot.click(levels + "Panel_level/2");
		alert(1141);
		Boot.click(levels + "Panel_level/0");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_fuben_next/mc_center/mc_other/mc_step/txt") == "20"));
	}

	[Fact]
	public void boss_panel_shows_hp_ranking_window_and_rewards_and_polls_the_hp()
	{
		ServerAccount rival = null;
		Boot.enter_city(a => {
			new_boss(-600, 3600);
			rival = Boot.server.create(Guid.NewGuid().ToString(), "", "", "对手");
			damage(rival, 500);
			damage(a, 300);
		});
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.ui(rows + "1") != null));
		Assert.Equal("5440/6240", Boot.label("Panel_boss/mc_top/mc_blood/txt"));
		Assert.Equal("对手", Boot.label(rows + "0/txt_name"));
		Assert.Equal("击杀伤害:500", Boot.label(rows + "0/txt_dmg"));
		Assert.True(!Boot.shown(rows + "0/txt_no") && Boot.shown(rows + "0/mc_rank"));
		Assert.Equal("ui_bj_di01", ((UISprite)Boot.ui(rows + "1/bg").GetComponent("UISprite")).spriteName);
		Assert.Equal("我的排名:2", Boot.label(bottom + "txt_paiming"));
		int t = Boot.server.boss.boss_start_time;
		Assert.Equal(TimeManager.format_miao1970_to_hms(t) + "--" + TimeManager.format_miao1970_to_hms(t + 4200), Boot.label(bottom + "txt_start_end"));

		damage(rival, 40);
		Assert.True(Boot.wait_for(() => Boot.label("Panel_boss/mc_top/mc_blood/txt") == "5400/6240", 3));

		Boot.click(rows + "0/btn_get");
		Assert.Equal("恶魔战结束后发送到邮箱", Boot.label("Panel_alert_ok_pic/txt_title"));
		Assert.Equal(new[] { "x300", "x30000", "x3" }, rewards());
	}

	[Fact]
	public void before_its_window_the_boss_counts_down_and_refuses_then_opens()
	{
		Boot.enter_city(a => { new_boss(3, 3600); a.daily.vip_daily_reward = 1; a.bag[GameServer.boss_key] = 1; });
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_cooldown_boss") != null));
		Assert.StartsWith("00:00:0", Boot.label(bottom + "txt_cooldown_boss"));
		click_sword();
		alert(1080);
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_cooldown_boss") == "", 5));
	}

	[Fact]
	public void after_a_death_the_boss_waits_its_cooldown_or_diamonds()
	{
		ServerAccount a = Boot.enter_city(x => {
			new_boss(-600, 3600);
			x.daily.vip_daily_reward = 1;
			x.bag[GameServer.boss_key] = 1;
			damage(x, 100, 0);
		});
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.label(bottom + "txt_cooldown") != null));
		Assert.StartsWith("00:00:", Boot.label(bottom + "txt_cooldown"));
		click_sword();
		Assert.Equal("花费20钻石立即再次挑战恶魔？", Boot.label("Panel_alert_pay/txt_content"));
		Boot.click("Panel_alert_pay/btn_ok");
		Assert.True(Boot.wait_for(() => a.user.diamond == 80));
		Assert.Equal(0, Boot.server.boss_ranking[0].my_dead_time);
	}

	[Fact]
	public void boss_over_names_the_killer_and_mails_each_rank_its_rewards()
	{
		ServerAccount rival = null;
		ServerAccount a = Boot.enter_city(x => {
			new_boss(-600, 3600);
			rival = Boot.server.create(Guid.NewGuid().ToString(), "", "", "对手");
			damage(rival, 1000);
			damage(x, 9999);
		});
		Assert.Equal(a.base_data.id, Boot.server.boss_killer.user_id);
		Assert.Equal("1,300;2,30000;2300001,3", a.mails[a.mails.Count - 1].reward);
		Assert.Equal("1,200;2,20000;2300001,2", rival.mails[rival.mails.Count - 1].reward);
		Boot.click("Panel_gongneng/boss");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_boss/mc_top/mc_blood/txt") == "0/6240"));
		Assert.False(Boot.ui(bottom + "mc_jian").transform.GetChild(0).gameObject.activeSelf);
	}

	// the sword (named after its prefab's path, so not found by Boot.ui's path)
	static void click_sword()
	{
		Engine.click(Boot.ui(bottom + "mc_jian").transform.GetChild(0).gameObject);
	}

	static string[] rewards()
	{
		return Array.ConvertAll(Boot.ui("Panel_alert_ok_pic/Panel_rewards").GetComponentsInChildren<UILabel>(false), l => l.text);
	}

	static void alert(int code)
	{
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert")));
		Assert.Equal(Error_tipInfo.getItem(code).tips, Boot.label("Panel_alert/txt_content"));
		Boot.click("Panel_alert/btn_ok");
		Engine.step();
	}

	// today's boss again at full HP, its window from `from` to `to` seconds from now
	static void new_boss(int from, int to)
	{
		int t = (int)((Boot.server.now() + 8 * 3600) % 86400);
		Boot.server.boss_from = t + from;
		Boot.server.boss_to = t + to;
		Boot.server.boss = null;
	}

	// a fight's report of damage to the boss (what 6002 sends every round)
	static void damage(ServerAccount a, int hp, int my_hp = 100)
	{
		Boot.server.command("{\"cmdid\":6002,\"user_id\":" + a.base_data.id + ",\"boss_lose_hp\":" + hp + ",\"my_hp\":" + my_hp + "}");
	}
}
