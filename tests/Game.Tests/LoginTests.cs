/*
 * Tests the login screen from a fresh start: the server list, the notice, guest quick start,
 * registration and login with their refusals, automatic login, reset, and entry to the main city.
 * Boot.start() starts on empty prefs, while Boot.start(Boot.prefs_folder) reuses the prefs saved
 * by the previous start, which is how the automatic-login and notice-once checks work. area_shown,
 * where both the server area and btn_enter are shown, serves as the logged-in state.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Issue 3: start, login and the main city, each job run from GameStart as a player would.
public class LoginTests
{
	const string login = "Panel_login";

	static void type(string path, string text)
	{
		Engine.type(Boot.ui(path), text);
	}

	static bool area_shown()
	{
		// Both the server area and btn_enter are shown once an account is logged in.
		return Boot.shown(login + "/mc_area") && Boot.shown(login + "/btn_enter");
	}

	static string alert_text()
	{
		return Boot.label("Panel_alert/txt_content");
	}

	[Fact]
	public void start_lists_the_servers_and_switches_server()
	{
		Boot.start();
		Assert.NotNull(Boot.ui(login + "/mc_area/mc_areas/one_server1"));
		Boot.click(login + "/mc_quick/btn_reg_quick");
		Assert.True(Boot.wait_for(area_shown));
		// After quick start the default server is selected. Choosing one_server0 sets
		// config.ip_serverId to 80001 and closes the list.
		Assert.Equal("2区 精灵森林", Boot.label(login + "/mc_area/txt_current_server"));
		Boot.click(login + "/mc_area/btn_change_area");
		Assert.True(Boot.shown(login + "/mc_area/mc_areas"));
		Boot.click(login + "/mc_area/mc_areas/one_server0");
		Assert.Equal("1区 萌宠乐园", Boot.label(login + "/mc_area/txt_current_server"));
		Assert.Equal(80001, config.ip_serverId);
		Assert.False(Boot.shown(login + "/mc_area/mc_areas"));
	}

	[Fact]
	public void notice_opens_by_itself_once_and_again_from_its_button()
	{
		Boot.start();
		// On empty prefs the notice opens by itself, with the text of GonggaoInfo item 301.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_gonggao")));
		Assert.True(Boot.wait_for(() => Boot.label("Panel_gonggao/Panel/txt_content") == GonggaoInfo.getItem(301).zhengwen));
		Boot.click("Panel_gonggao/btn_ok");
		Engine.step();
		Assert.Null(Boot.ui("Panel_gonggao"));

		// On the same prefs the notice stays closed, even after a second, until its button is
		// clicked.
		Boot.start(Boot.prefs_folder);
		Assert.True(Boot.wait_for(() => Boot.shown(login + "/btn_gonggao")));
		Engine.run(1);
		Assert.Null(Boot.ui("Panel_gonggao"));
		Boot.click(login + "/btn_gonggao");
		Assert.True(Boot.shown("Panel_gonggao"));
	}

	[Fact]
	public void quick_start_makes_a_guest_account_and_shows_area_and_enter()
	{
		Boot.start();
		// Waits for mc_quick to come to rest at y = -156 before clicking quick start.
		Assert.True(Boot.wait_for(() => Boot.ui(login + "/mc_quick").transform.localPosition.y == -156));
		Boot.click(login + "/mc_quick/btn_reg_quick");
		Assert.True(Boot.wait_for(area_shown));
		// The guid saved in PlayerPrefs must belong to the server account whose id is now key_id.
		string guid = PlayerPrefs.GetString(LoginProcess.local_user_guid);
		Assert.Equal(LoginProcess.key_id, Boot.server.accounts.Find(a => a.base_data.guid == guid).base_data.id);
	}

	[Fact]
	public void register_and_login_and_their_refusals()
	{
		// The TickCount suffix keeps repeated runs from hitting a name already registered.
		string name = "tom" + System.Environment.TickCount % 100000;
		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_login");
		// A one-letter name is refused as too short.
		type(login + "/mc_reg_login/txt_name", "a");
		type(login + "/mc_reg_login/txt_pwd", "secret");
		Boot.click(login + "/mc_reg_login/btn_reg");
		Assert.True(Boot.wait_for(() => alert_text() == "注册失败，用户名或者密码太短"));
		Boot.click("Panel_alert/btn_ok");

		type(login + "/mc_reg_login/txt_name", name);
		Boot.click(login + "/mc_reg_login/btn_reg");
		Assert.True(Boot.wait_for(area_shown));
		Assert.NotNull(Boot.server.account(name));

		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_login");
		type(login + "/mc_reg_login/txt_name", name);
		type(login + "/mc_reg_login/txt_pwd", "secret");
		Boot.click(login + "/mc_reg_login/btn_reg");
		// This wait is not asserted; the next line asserts the duplicate-name refusal.
		Boot.wait_for(() => alert_text() == "注册失败，已经有这个用户了");
		Assert.Equal("注册失败，已经有这个用户了", alert_text());
		Boot.click("Panel_alert/btn_ok");
		Engine.step();

		// A wrong password is refused and the area stays hidden. The correct one logs in as the
		// registered account.
		type(login + "/mc_reg_login/txt_pwd", "wrong");
		Boot.click(login + "/mc_reg_login/btn_login");
		Assert.True(Boot.wait_for(() => alert_text() == "用户名或者密码错误！"));
		Assert.False(area_shown());

		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_login");
		type(login + "/mc_reg_login/txt_name", name);
		type(login + "/mc_reg_login/txt_pwd", "secret");
		Boot.click(login + "/mc_reg_login/btn_login");
		Assert.True(Boot.wait_for(area_shown));
		Assert.Equal(Boot.server.account(name).base_data.id, LoginProcess.key_id);
	}

	[Fact]
	public void a_second_start_logs_in_by_itself()
	{
		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_quick");
		Assert.True(Boot.wait_for(area_shown));
		int guest = LoginProcess.key_id;
		// Cleared so that only the automatic login can set key_id again; the same is done for a
		// registered account below.
		LoginProcess.key_id = 0;
		Boot.start(Boot.prefs_folder);
		Assert.True(Boot.wait_for(area_shown));
		Assert.Equal(guest, LoginProcess.key_id);

		string name = "ann" + System.Environment.TickCount % 100000;
		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_login");
		type(login + "/mc_reg_login/txt_name", name);
		type(login + "/mc_reg_login/txt_pwd", "secret");
		Boot.click(login + "/mc_reg_login/btn_reg");
		Assert.True(Boot.wait_for(area_shown));
		LoginProcess.key_id = 0;
		Boot.start(Boot.prefs_folder);
		Assert.True(Boot.wait_for(area_shown));
		Assert.Equal(Boot.server.account(name).base_data.id, LoginProcess.key_id);
	}

	[Fact]
	public void reset_wipes_the_saved_account_and_shows_quick_start()
	{
		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_quick");
		Assert.True(Boot.wait_for(area_shown));
		// Reset must clear the saved guid and bring quick start back to -156. A later start on the
		// same prefs then does not log in.
		Boot.click(login + "/btn_reset");
		Engine.run(1.5f);
		Assert.False(area_shown());
		Assert.Equal(-156, Boot.ui(login + "/mc_quick").transform.localPosition.y);
		Assert.Equal(string.Empty, PlayerPrefs.GetString(LoginProcess.local_user_guid));
		Boot.start(Boot.prefs_folder);
		Engine.run(1.5f);
		Assert.False(area_shown());
	}

	[Fact]
	public void enter_game_shows_the_main_city_with_the_top_bar()
	{
		Boot.start();
		Boot.click(login + "/mc_quick/btn_reg_quick");
		Assert.True(Boot.wait_for(area_shown));
		ServerAccount account = Boot.server.account(LoginProcess.key_id);
		// Marking step 4005101 done keeps the guide from taking the account into its first battle.
		// Server values changed before btn_enter must appear in the top bar.
		account.user.xinshou += ",4005101";
		account.user.gold = 4321;
		account.user.vip = 2;
		// RoleExp(3) is the exp total of item 4200303. The top bar is expected to read "lv 4" with
		// a stamina cap of 64.
		account.user.exp = RoleExp(3);
		Boot.click(login + "/btn_enter");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_topui") && Boot.ui(login) == null && Boot.ui("Panel_loading_empty") == null));
		Engine.run(1);
		Assert.True(Boot.shown("Panel_zhu_jie_mian"));
		Assert.Equal(account.user.user_name, Boot.label("Panel_topui/top/txt_name"));
		Assert.Equal("lv 4", Boot.label("Panel_topui/top/txt_level"));
		Assert.Equal("2", Boot.label("Panel_topui/top/txt_vip"));
		Assert.Equal(account.user.diamond + "", Boot.label("Panel_topui/top/txt_zuanshi"));
		Assert.Equal("4321", Boot.label("Panel_topui/top/txt_jinbi"));
		Assert.Equal(account.user.tili + "/64", Boot.label("Panel_topui/top/txt_tili"));
	}

	// the exp that reaches level lv+1
	static int RoleExp(int lv)
	{
		// Item id 4200300 + lv, whose total is the exp needed for level lv + 1.
		return Role_expInfo.getItem(4200300 + lv).total;
	}
}
