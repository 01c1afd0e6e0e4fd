/*
 * Drives the main city through Boot: the pets walking on the home page, the gathering entrance,
 * the function menu and its slide, the top bar buttons and icons, level-up, the setup panel with
 * rename, gift codes and head, sign-in, the idle logout and the GM panel. Each test seeds the
 * account in enter_city's lambda, clicks UI paths and checks the UI labels and the returned
 * ServerAccount. The helpers opens, gm and alert_tips repeat the click-then-check steps.
 * word_filter_rules swaps the static banned-word list and restores it in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 6: the main city, its top bar and function menu, and the player's own panels.
public class MainCityTests
{
	[Fact]
	public void home_page_walks_the_pets_hides_them_under_panels_and_comes_back()
	{
		// daily.farm = 2 leaves one gathering try of three, so the entrance first reads 1/3.
		ServerAccount account = Boot.enter_city(a => { a.user.exp = 600; a.daily.farm = 2; });
		// The five pets of a new account each walk as a child of Panel_pet_walkout.
		Assert.Equal(5, Boot.ui("Panel_pet_walkout").transform.childCount);
		Boot.click("Panel_topui/top/Panel_icon/btn_qiandao");
		Engine.step();
		// Opening a panel over the home page hides the walking pets, and closing it brings them
		// back.
		Assert.False(Boot.shown("Panel_pet_walkout"));
		Boot.click("Panel_qiandao/mc_bottom/btn_close");
		Engine.step();
		Assert.True(Boot.shown("Panel_pet_walkout/pet_1"));
		Boot.click("Panel_zhu_jie_mian/mc_land/btn_zhengxing");
		Boot.click("Panel_zhu_jie_mian/build/mc_fuben");
		Assert.True(Boot.ui("Panel_zhengxing") != null && Boot.ui("Panel_fuben") != null);
		// the gathering building opens the entrance, whose round counts a try; none left, it is refused
		Assert.Equal("1/3", caiji_entrance());
		Boot.click("Panel_caiji_start/mc_bottom/mc/btn_caiji");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_caiji") != null && Boot.ui("Panel_zhu_jie_mian") == null && Boot.ui("Panel_pet_walkout") == null));
		// Entering gathering counts a try on both the server and the client.
		Assert.True(Boot.wait_for(() => account.daily.farm == 3 && DailyManager.get_farm_num() == 3));
		// Quitting gathering returns to the city and restores the home page, the walking pets and
		// the top bar.
		CaijiManager.click_quit();
		Engine.step();
		Assert.True(Boot.shown("Panel_zhu_jie_mian") && Boot.shown("Panel_pet_walkout/pet_5") && Boot.shown("Panel_topui"));
		Assert.Equal("0/3", caiji_entrance());
		Boot.click("Panel_caiji_start/mc_bottom/mc/btn_caiji");
		// With no tries left the entrance is refused with tip 1084, and gathering does not open.
		Boot.alert(1084);
		Assert.Null(Boot.ui("Panel_caiji"));
	}

	/// <summary>
	/// Opens the gathering entrance and returns its today-remaining label. The wait on the cooldown
	/// label makes sure the entrance data has been filled before it is read.
	/// </summary>
	static string caiji_entrance()
	{
		Boot.click("Panel_zhu_jie_mian/build/mc_caiji");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_caiji_start/mc_bottom/mc/txt_cooldown") != null));
		return Boot.label("Panel_caiji_start/mc_bottom/mc/txt_today_remain");
	}

	[Fact]
	public void function_menu_opens_the_panels_nothing_else_opens_and_slides_with_the_top_bar()
	{
		Boot.enter_city();
		// Each pair is a menu button under Panel_gongneng and the panel it opens.
		string[][] buttons = {
			new[] { "caiji", "Panel_caiji_start" }, new[] { "chouka", "Panel_chouka" }, new[] { "mail", "Panel_mail" },
			new[] { "shilian", "Panel_shilian_start" }, new[] { "boss", "Panel_boss" } };
		opens("Panel_gongneng/", buttons);
		Transform menu = Boot.ui("Panel_gongneng").transform;
		float y = menu.localPosition.y;
		TopuiManager.move_hide_gongneng();
		// 1.2 s lets the slide finish, and the menu then sits 300 units lower, compared to one
		// decimal place.
		Engine.run(1.2f);
		Assert.Equal(y - 300, menu.localPosition.y, 1);
		TopuiManager.move_show_gongneng();
		Engine.run(1.2f);
		Assert.Equal(y, menu.localPosition.y, 1);
	}

	[Fact]
	public void top_bar_buttons_open_what_they_name_and_the_power_follows()
	{
		Boot.enter_city();
		// Each pair is a path under Panel_topui and the panel it opens. Both btn_vip and
		// btn_diamond lead to Panel_vip.
		string[][] buttons = {
			new[] { "down/mc_btns/bag", "Panel_bag" }, new[] { "down/mc_btns/pet", "Panel_petlist" },
			new[] { "down/mc_btns/renwu", "Panel_task" }, new[] { "down/mc_btns/shop", "Panel_shop" },
			new[] { "down/mc_btns/paihang", "Panel_social" }, new[] { "top/btn_vip", "Panel_vip" },
			new[] { "top/btn_diamond", "Panel_vip" }, new[] { "top/btn_money", "Panel_zhaocaimao" },
			new[] { "top/btn_tili", "Panel_alert_pay" }, new[] { "top/Panel_icon/btn_tuzi", "Panel_vip_everyday" },
			new[] { "top/Panel_icon/btn_chaozhi", "Panel_shouchong_chaozhilibao" },
			new[] { "top/Panel_icon/btn_shouchong", "Panel_shouchong" }, new[] { "top/touxiang", "Panel_setup" } };
		opens("Panel_topui/", buttons);
		Boot.click("Panel_topui/down/mc_btns/zhuye");
		Assert.Equal("zhuye", Topui.btn_state);
		// With no recharges, the recharge icon stays hidden.
		Assert.False(Boot.shown("Panel_topui/top/Panel_icon/btn_chongzhi"));
		Boot.click("Panel_topui/top/Panel_icon/btn_qiandao");
		// On a fresh account, sign-in shows tip 1156 instead of the sign-in panel.
		Assert.Equal(Error_tipInfo.getItem(1156).tips, alert_tips());
		Assert.Equal(UserInfoManager.base_info.zhanli + "", Boot.label("Panel_zhanli/txt_zhanli"));
		// The power label follows base_info.zhanli after update_zhanli.
		UserInfoManager.update_zhanli(30);
		Assert.Equal(UserInfoManager.base_info.zhanli + "", Boot.label("Panel_zhanli/txt_zhanli"));
	}

	[Fact]
	public void top_bar_icons_follow_the_recharges()
	{
		// With recharges 401 and 403 on record, the recharge icon shows and both first-recharge
		// icons hide.
		Boot.enter_city(a => a.user.chongzhi = "401,403");
		Assert.True(Boot.shown("Panel_topui/top/Panel_icon/btn_chongzhi"));
		Assert.False(Boot.shown("Panel_topui/top/Panel_icon/btn_shouchong"));
		Assert.False(Boot.shown("Panel_topui/top/Panel_icon/btn_chaozhi"));
		Boot.click("Panel_topui/top/Panel_icon/btn_chongzhi");
		Assert.True(Boot.ui("Panel_vip") != null && VipManager.panel_mode_chongzhi);
	}

	[Fact]
	public void gm_exp_over_a_level_shows_the_level_up_panel()
	{
		ServerAccount account = Boot.enter_city(a => a.user.exp = 50);
		// Item 3 through the GM panel adds 60 exp, so 50 + 60 = 110 crosses into level 2, as the
		// top bar and the account then show.
		Boot.gm_add_item(3, 60);
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_levelup") != null));
		Engine.step();
		Assert.Equal(new[] { "1", "2", "61", "61", "61", "62" }, new[] { "mc_1/txt_prev", "mc_1/txt_next", "mc_2/txt_prev",
			"mc_2/txt_next", "mc_3/txt_prev", "mc_3/txt_next" }.Select(l => Boot.label("Panel_levelup/" + l)));
		Assert.Equal("lv 2", Boot.label("Panel_topui/top/txt_level"));
		Assert.Equal("61/62", Boot.label("Panel_topui/top/txt_tili"));
		Assert.Equal(110, account.user.exp);
		Boot.click("Panel_levelup/alpha");
		// The one-second limit checks that a tap on the backdrop closes the panel promptly.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_levelup") == null, 1));
	}

	[Fact]
	public void setup_shows_the_player_and_toggles_the_music()
	{
		// 150 exp is shown as level 2 with 50/200 on its bar.
		Boot.enter_city(a => a.user.exp = 150);
		Boot.click("Panel_topui/top/touxiang");
		Engine.step();
		Assert.Equal(LoginProcess.guid, Boot.label("Panel_setup/txt_id"));
		Assert.Equal("2", Boot.label("Panel_setup/txt_level"));
		Assert.Equal("50/200", Boot.label("Panel_setup/txt_exp"));
		Assert.Equal(UserInfoManager.base_info.zhanli + "", Boot.label("Panel_setup/txt_level_max"));
		Assert.Equal("声音:开", Boot.label("Panel_setup/btn_music/txt"));
		Boot.click("Panel_setup/btn_music");
		Assert.Equal("声音:关", Boot.label("Panel_setup/btn_music/txt"));
		Assert.False(SoundManager.musicbool);
		// With music off, SoundManager.musicbool is false and the saved musicbool pref holds 1.
		Assert.Equal(1, PlayerPrefs.GetInt("musicbool"));
		Boot.click("Panel_setup/btn_music");
		Assert.Equal("声音:开", Boot.label("Panel_setup/btn_music/txt"));
		Assert.True(SoundManager.musicbool);
	}

	[Fact]
	public void rename_takes_a_random_or_typed_name_refuses_banned_ones_and_costs_100_diamonds()
	{
		// A paid rename costs 100 diamonds, so 150 becomes 50, and a second rename runs short.
		ServerAccount account = Boot.enter_city(a => a.user.diamond = 150);
		Boot.click("Panel_topui/top/touxiang");
		Engine.step();
		Boot.click("Panel_setup/btn_rename");
		// The wait also covers the banned-word list loading, since the name check needs it.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_rename") != null && xmlLoader.pingbizi.Length > 0));
		Engine.step();
		Boot.click("Panel_rename/btn_touzi");
		// The dice button fills a random name that begins with one of NameInfo's xing values.
		Assert.True(Boot.wait_for(() => NameInfo.getItems().Exists(n => Boot.label("Panel_rename/txt_name/Label").StartsWith(n.xing))));
		// A banned word and an empty name are both refused with tip 1170.
		foreach (string bad in new[] { "傻逼", "" }) {
			Engine.type(Boot.ui("Panel_rename/txt_name"), bad);
			Boot.click("Panel_rename/btn_ok");
			Assert.Equal(Error_tipInfo.getItem(1170).tips, alert_tips());
		}
		Engine.type(Boot.ui("Panel_rename/txt_name"), "Tommy");
		Boot.click("Panel_rename/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_rename") == null));
		Assert.Equal("Tommy", account.user.user_name);
		Assert.Equal(50, account.user.diamond);
		Assert.Equal("Tommy", Boot.label("Panel_topui/top/txt_name"));
		Assert.Equal("Tommy", Boot.label("Panel_setup/txt_name"));
		Assert.Equal("50", Boot.label("Panel_topui/top/txt_zuanshi"));
		Boot.click("Panel_setup/btn_rename");
		Engine.step();
		Boot.click("Panel_rename/btn_ok");
		// With 50 diamonds left, a second rename opens the pay alert with tip 1087.
		Assert.Equal(Error_tipInfo.getItem(1087).tips, Boot.label("Panel_alert_pay/txt_content"));
	}

	[Fact]
	public void rename_during_the_naming_guide_step_is_free_and_named_even_with_setup_closed()
	{
		// Taking 4005107 out of the finished guide steps leaves the naming step open, and 0
		// diamonds shows that this rename costs nothing.
		ServerAccount account = Boot.enter_city(a => { a.user.xinshou = Boot.guide_done.Replace(",4005107", ""); a.user.diamond = 0; });
		Boot.click("Panel_topui/top/touxiang");
		Engine.step();
		Boot.click("Panel_setup/btn_rename");
		Boot.click("Panel_setup/btn_close");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_rename/btn_touzi")));
		// During the guide step the rename panel has no cancel button.
		Assert.False(Boot.shown("Panel_rename/btn_cancel"));
		string name = Boot.label("Panel_rename/txt_name/Label");
		Boot.click("Panel_rename/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_rename") == null));
		Assert.Equal(name, account.user.user_name);
		Assert.Equal(name, UserInfoManager.base_info.user_name);
		Assert.Equal(0, account.user.diamond);
	}

	// the banned-word check: words anywhere in the name; an empty entry or list bans nothing, an empty name is refused
	[Fact]
	public void word_filter_rules()
	{
		// pingbizi is static, so it is saved here and put back in the finally block for the other
		// tests.
		string list = xmlLoader.pingbizi;
		try {
			xmlLoader.pingbizi = "fuck,妓女,";
			Assert.True(PingBiManager.is_bad_world("a妓女b"));
			Assert.True(PingBiManager.is_bad_world(""));
			Assert.False(PingBiManager.is_bad_world("Tom"));
			xmlLoader.pingbizi = "";
			Assert.False(PingBiManager.is_bad_world("Tom"));
		} finally {
			xmlLoader.pingbizi = list;
		}
	}

	[Fact]
	public void gift_code_of_8_characters_is_redeemed_once_by_mail()
	{
		ServerAccount account = Boot.enter_city();
		Boot.click("Panel_topui/top/touxiang");
		Engine.step();
		// Each pair is a typed code and the tip expected. A 7-character code and an unknown code
		// both get 1166, the first use of the valid code gets 1167 and its second use gets 1165.
		string[][] tries = { new[] { "PET8888", "1166" }, new[] { "PET88888", "1167" }, new[] { "PET88888", "1165" }, new[] { "ZZZZZZZZ", "1166" } };
		foreach (string[] t in tries) {
			Boot.click("Panel_setup/btn_libaoma");
			Engine.step();
			Engine.type(Boot.ui("Panel_libaoma/txt_name"), t[0]);
			Boot.click("Panel_libaoma/btn_ok");
			Assert.Equal(Error_tipInfo.getItem(int.Parse(t[1])).tips, alert_tips());
		}
		// Only the one accepted redemption adds a mail, and that mail carries the reward of mail
		// 8050030.
		Assert.Single(account.mails);
		Assert.Equal(8050030, account.mails[0].mail_id);
		Assert.Equal(YoujianInfo.getItem(8050030).reward, account.mails[0].reward);
	}

	[Fact]
	public void head_is_chosen_among_the_owned_pets()
	{
		ServerAccount account = Boot.enter_city();
		Boot.click("Panel_topui/top/touxiang");
		Engine.step();
		Boot.click("Panel_setup/btn_face");
		// Head icons are named by the pet's res_id, so the third pet's res_id names both the icon
		// to click and the head expected.
		int head = Pet_baseInfo.getItem(account.pets[2].pet_id).res_id;
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_head/mc_bottom/Panel_reward/icons/" + head) != null));
		Boot.click("Panel_head/mc_bottom/Panel_reward/icons/" + head + "/icon");
		Assert.True(Boot.wait_for(() => UserInfoManager.base_info.head == head));
		Assert.Equal(head, account.user.head);
	}

	[Fact]
	public void sign_in_gives_todays_reward_doubled_at_its_vip_once_a_day()
	{
		ServerAccount account = Boot.enter_city(a => { a.user.exp = 600; a.user.vip = 1; });
		Assert.True(Boot.shown("Panel_topui/top/Panel_icon/btn_qiandao/red"));
		Boot.click("Panel_topui/top/Panel_icon/btn_qiandao");
		// The cell qiandao30 exists once the reward grid is built.
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_qiandao/mc_bottom/Panel_reward/icons/qiandao30") != null));
		Assert.False(Boot.shown("Panel_qiandao/mc_bottom/Panel_reward/icons/qiandao0/mc_gou"));
		Boot.click("Panel_qiandao/mc_bottom/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_qiandao/mc_bottom/Panel_reward/icons/qiandao0/mc_gou")));
		// The claim sets gold to 3000 on the server and on the top bar.
		Assert.Equal(3000, account.user.gold);
		Assert.Equal("3000", Boot.label("Panel_topui/top/txt_jinbi"));
		Assert.True(Boot.ui("Panel_alert_ok_pic") != null);
		Assert.False(Boot.shown("Panel_topui/top/Panel_icon/btn_qiandao/red"));
		Boot.click("Panel_qiandao/mc_bottom/btn_ok");
		// A second sign-in on the same day gets tip 1088, and qiandao_num stays 1.
		Assert.Equal(Error_tipInfo.getItem(1088).tips, alert_tips());
		Assert.Equal(1, account.qiandao_num);
	}

	[Fact]
	public void sign_in_red_dot_is_hidden_at_start_when_today_is_signed()
	{
		// Recording today's server day as signed keeps the dot hidden from the start.
		Boot.enter_city(a => { a.qiandao_day = Boot.server.day(); a.qiandao_num = 1; });
		Assert.False(Boot.shown("Panel_topui/top/Panel_icon/btn_qiandao/red"));
	}

	[Fact]
	public void returning_after_more_than_600_seconds_asks_to_log_in_again()
	{
		Boot.enter_city();
		// Pausing stops the client's game-time clock while the server jumps 900 s, and resuming
		// makes the client compare the two.
		Engine.pause(true);
		Boot.server.time_shift += 900;   // more than 600 s past the client's clock, which runs on game time
		string tips;
		try {
			Engine.pause(false);
			tips = alert_tips();
		} finally {
			// The shift is undone before the assert, so a failure still leaves the server clock as
			// it was.
			Boot.server.time_shift -= 900;
		}
		Assert.Equal(Error_tipInfo.getItem(1169).tips, tips);
		// The client goes back to login and clears the top bar, while the GM panel stays.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_login") && Boot.ui("Panel_topui") == null && Boot.ui("DebugGM") != null));
	}

	[Fact]
	public void gm_panel_adds_items_money_and_pets_and_opens_panels()
	{
		// zhengxing holds five slots, and a 0 is an empty one, so the added pet 4600007 fills the
		// second.
		ServerAccount account = Boot.enter_city(a => a.user.zhengxing = "4600001,0,0,0,0");
		Boot.gm_add_item(2100006, 2);
		// Item 1 adds diamonds: 100 + 50 gives the 150 the top bar waits for.
		Boot.gm_add_item(1, 50);
		Assert.True(Boot.wait_for(() => Boot.label("Panel_topui/top/txt_zuanshi") == "150" && BagManager.get_item_num(2100006) == 2));
		Assert.Equal(2, account.bag[2100006]);
		gm("txt_pet_add", "7");
		Boot.click("DebugGM/mc_cmd/btn_add_pet");
		Assert.True(Boot.wait_for(() => account.user.zhengxing == "4600001,4600007,0,0,0"));
		Assert.Contains(account.pets, p => p.pet_id == 4600007);
		Assert.NotNull(UserInfoManager.get_petinfo_by_petid(4600007));
		string[][] cmds = { new[] { "2", "Panel_zhaocaimao" }, new[] { "3", "Panel_vip" }, new[] { "1", "Panel_pet_info" } };
		foreach (string[] c in cmds) {
			gm("txt_cmd", c[0]);
			Boot.click("DebugGM/mc_cmd/btn_do");
			Engine.step();
			Assert.True(Boot.ui(c[1]) != null, c[1]);
		}
		// Opening panels from the GM commands leaves the home page unloaded.
		Assert.Null(Boot.ui("Panel_zhu_jie_mian"));
	}

	// each button (a path under root) opens its panel, which is then closed again
	static void opens(string root, string[][] buttons)
	{
		foreach (string[] b in buttons) {
			Boot.click(root + b[0]);
			Assert.True(Boot.ui(b[1]) != null, b[1]);
			ModuleManager.unloadModule(b[1]);
			Engine.step();
		}
	}

	/// <summary>
	/// Types text into one of the GM panel's input fields.
	/// </summary>
	static void gm(string field, string text)
	{
		Engine.type(Boot.ui("DebugGM/mc_cmd/" + field), text);
	}

	// the tips of the alert that comes up, then its OK closes it
	static string alert_tips()
	{
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_alert") != null));
		string tips = Boot.label("Panel_alert/txt_content");
		Boot.click("Panel_alert/btn_ok");
		// The step lets the alert close so that the next click does not land on it.
		Engine.step();
		return tips;
	}
}
