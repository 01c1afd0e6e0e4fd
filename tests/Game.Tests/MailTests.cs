/*
 * Drives the game client end to end through Boot against its in-process server, checking the mail
 * list, reading and claiming mail, the mail red dot and the daily and main tasks. Each test seeds
 * the server account in the lambda it passes to Boot.enter_city, then clicks UI paths and waits
 * with Boot.wait_for until the client has caught up. Assertions read both the UI labels and the
 * ServerAccount that enter_city returns. Boot.server.time_shift lives on the shared server, so any
 * test that moves it resets it in a finally block.
 */
using System;
using UnityEngine;
using Xunit;

// Issue 10: mail with its red dot, and the daily and main tasks.
public class MailTests
{
	/// <summary>
	/// Rows of the mail list are named by their number under list, and list.TrimEnd('/') is the
	/// grid that holds them; tasks is the prefix of the task panel.
	/// </summary>
	const string list = "Panel_mail/mc_bottom/mc/Panel_goods/", tasks = "Panel_task/mc_bottom/mc/";

	[Fact]
	public void mail_list_shows_up_to_100_rows_with_title_sender_date_and_icon()
	{
		// This seeds 101 mails: two through send_mail, one added straight to the list and 98 from
		// the loop (4..101). Only 100 rows are expected to show.
		Boot.enter_city(a => {
			Boot.server.send_mail(a, 8050101);
			// send_mail returns the stored mail, so setting is_open here makes this one read
			// before login, and its row gets a different icon from the unread one.
			Boot.server.send_mail(a, 8050102).is_open = 1;
			// Adding to a.mails directly skips send_mail, so this mail keeps its own title, sender
			// and mail_time, which row 3 shows with the time formatted using colons.
			a.mails.Add(new MailData { id = 3, mail_id = 10000001, mail_time = 1700000000, title = "维护补偿", sender = "GM" });
			for (int i = 4; i <= 101; i++) Boot.server.send_mail(a, 8050101);
		});
		Boot.click("Panel_gongneng/mail");
		// Row 100 appearing means the list has been built. Engine.run(1) lets it settle before its
		// children are counted.
		Assert.True(Boot.wait_for(() => Boot.ui(list + "100") != null));
		Engine.run(1);
		Assert.Equal(100, Boot.ui(list.TrimEnd('/')).transform.childCount);
		Assert.Equal("欢迎来到萌宠世界", Boot.label(list + "1/txt_title"));
		Assert.Equal("系统", Boot.label(list + "1/txt_sender"));
		Assert.Equal("2023:11:15", Boot.label(list + "3/txt_time"));
		Assert.Equal("维护补偿", Boot.label(list + "3/txt_title"));
		Assert.Equal(new[] { "1", "2", "3" }, new[] { texture(list + "1/icon"), texture(list + "2/icon"), texture(list + "3/icon") });
	}

	[Fact]
	public void opening_a_mail_marks_it_read_and_claiming_adds_its_attachments()
	{
		ServerAccount a = Boot.enter_city(x => { Boot.server.send_mail(x, 8050101); Boot.server.send_mail(x, 8050102); });
		Boot.click("Panel_gongneng/mail");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "2") != null));
		Boot.click(list + "1");
		// Opening the mail must reach the server, so the test waits on the server copy rather than
		// on the UI.
		Assert.True(Boot.wait_for(() => a.mails[0].is_open == 1));
		Assert.Equal("冒险家，欢迎你！快带着你的宠物去冒险吧。", Boot.label("Panel_mail_content/txt_content"));
		Boot.click("Panel_mail_content/btn_ok");
		Engine.run(1);
		Assert.Null(Boot.ui("Panel_mail_content"));
		// Once read, row 1 shows texture "2", the same icon a read mail had in the previous test.
		Assert.Equal("2", texture(list + "1/icon"));

		Boot.click(list + "2");
		Engine.step();
		Assert.Equal("新手礼包", Boot.label("Panel_mail_content/txt_title"));
		Assert.Equal(3, Boot.ui("Panel_mail_content/icons").transform.childCount);
		Boot.click("Panel_mail_content/btn_ok");
		// A claim both raises the reward alert and removes the row, so the wait needs both before
		// balances are read.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert_ok_pic") && Boot.ui(list + "2") == null));
		Assert.Equal(new[] { 150, 2000, 5 }, new[] { a.user.diamond, a.user.gold, Boot.server.have(a, 2100002) });
		Assert.Equal("2000", Boot.label("Panel_topui/top/txt_jinbi"));
		// The mail with attachments is deleted on claim, while the read mail without attachments
		// stays.
		Assert.Single(a.mails);
	}

	[Fact]
	public void red_dot_shows_while_mail_waits_and_mail_comes_again_at_noon_and_after_a_recharge()
	{
		// time_shift is shared server state, so the finally resets it even when an assert fails.
		try {
			ServerAccount a = Boot.enter_city(x => {
				Boot.server.send_mail(x, 8050101);
				long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				// This picks a shift so that server time of day lands at 43155 s. For example,
				// with now % 86400 = 50000 the shift is (43155 - 50000 + 86400) % 86400 = 79555,
				// and 50000 + 79555 wraps to 43155. The + 86400 keeps the result non-negative.
				Boot.server.time_shift = ((12 * 3600 - 45) - now % 86400 + 86400) % 86400;   // 11:59:15 at login
			});
			const string red = "Panel_gongneng/mail/red";
			Assert.True(Boot.shown(red));
			Boot.click("Panel_gongneng/mail");
			Assert.True(Boot.wait_for(() => Boot.ui(list + "1") != null));
			Boot.click(list + "1");
			Assert.True(Boot.wait_for(() => !Boot.shown(red)));
			Boot.click("Panel_mail_content/btn_close");
			Boot.click("Panel_mail/mc_bottom/mc/btn_back");

			Boot.server.send_mail(a, 8050102);
			// A mail sent on the server is not pushed to the client, so after 5 s the dot is still
			// off.
			Engine.run(5);
			Assert.False(Boot.shown(red));
			// Noon comes 45 s after login, so a 70 s wait covers it with room to spare.
			Assert.True(Boot.wait_for(() => Boot.shown(red), 70));   // 12:00 server time: the list comes again
			Boot.click("Panel_gongneng/mail");
			Assert.True(Boot.wait_for(() => Boot.ui(list + "2") != null));
			Boot.click(list + "2");
			Boot.click("Panel_mail_content/btn_ok");
			Assert.True(Boot.wait_for(() => !Boot.shown(red) && a.mails.Count == 1));

			Boot.server.send_mail(a, 8050101);
			// Marking order 401 as paid and then sending the recharge request makes the client
			// fetch mail again, and the new unread mail lights the dot.
			Boot.server.mark_paid(a.base_data.id, 401);
			PhpManager.request(new cmd_req_9008(LoginProcess.key_id, LoginProcess.guid, "", 401));
			Assert.True(Boot.wait_for(() => Boot.shown(red)));
		}
		finally {
			Boot.server.time_shift = 0;
		}
	}

	[Fact]
	public void a_finished_daily_task_is_claimed_for_its_reward()
	{
		// Setting the farm count to 2 makes daily task 4100001 read 2/2, which finishes it.
		ServerAccount a = Boot.enter_city(x => Boot.server.console_daily(x.base_data.id, "farm", "2"));
		open_tasks("4100001");
		Assert.Equal("2/2", Boot.label(tasks + "Panel_tasks/mc_contain/4100001/txt_num"));
		// A finished task shows get instead of go. Task 4100003, at 0/1, shows no get.
		Assert.False(Boot.shown(tasks + "Panel_tasks/mc_contain/4100001/btn_go"));
		Assert.Equal("0/1", Boot.label(tasks + "Panel_tasks/mc_contain/4100003/txt_num"));
		Assert.False(Boot.shown(tasks + "Panel_tasks/mc_contain/4100003/btn_get"));
		Boot.click(tasks + "Panel_tasks/mc_contain/4100001/btn_get");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert_ok_pic") && Boot.ui(tasks + "Panel_tasks/mc_contain/4100001") == null));
		Assert.Equal("农场丰收", Boot.label("Panel_alert_ok_pic/txt_title"));
		Assert.Equal(new[] { 3000, 5 }, new[] { a.user.gold, Boot.server.have(a, 2100002) });
		Assert.Equal("3000", Boot.label("Panel_topui/top/txt_jinbi"));
	}

	[Fact]
	public void a_finished_main_task_is_claimed_and_the_next_of_its_chain_shows()
	{
		// With 1000 exp, main task 4100901 is finished. btn_1 switches to the tab that lists the
		// main tasks.
		ServerAccount a = Boot.enter_city(x => x.user.exp = 1000);
		open_tasks("4100001");
		Boot.click(tasks + "btn_1");
		Assert.True(Boot.wait_for(() => Boot.ui(tasks + "Panel_tasks/mc_contain/4100901") != null));
		Assert.True(Boot.shown(tasks + "Panel_tasks/mc_contain/4100901/btn_get"));
		Assert.False(Boot.shown(tasks + "Panel_tasks/mc_contain/4100101/btn_get"));
		Boot.click(tasks + "Panel_tasks/mc_contain/4100901/btn_get");
		Assert.True(Boot.wait_for(() => Boot.ui(tasks + "Panel_tasks/mc_contain/4100902") != null && Boot.ui(tasks + "Panel_tasks/mc_contain/4100901") == null));
		Assert.Equal("声名鹊起", Boot.label(tasks + "Panel_tasks/mc_contain/4100902/txt_name"));
		// Slot 9 of main_claimed keeps the id of the last claimed task of that chain.
		Assert.Equal(new[] { 120, 2000, 4100901 }, new[] { a.user.diamond, a.user.gold, a.main_claimed[9] });
	}

	[Fact]
	public void go_takes_the_player_to_where_the_task_is_done()
	{
		Boot.enter_city();
		// Each pair is a task row and the panel its go button should open.
		string[][] go = { new[] { "4100003", "Panel_zhaocaimao" }, new[] { "4100004", "Panel_social" },
			new[] { "4100301", "Panel_petlist" }, new[] { "4100501", "Panel_petlist_food" },
			new[] { "4101001", "Panel_caiji_start" }, new[] { "4100101", "Panel_fuben" } };
		foreach (string[] g in go) {
			open_tasks("4100001");
			// Tasks whose type is below 100 sit on the tab opened by btn_1, so the test switches
			// to it first.
			if (RenwuInfo.getItem(int.Parse(g[0])).type < 100) Boot.click(tasks + "btn_1");
			Assert.True(Boot.wait_for(() => Boot.ui(tasks + "Panel_tasks/mc_contain/" + g[0]) != null));
			Boot.click(tasks + "Panel_tasks/mc_contain/" + g[0] + "/btn_go");
			Assert.True(Boot.wait_for(() => Boot.ui("Panel_task") == null && Boot.ui(g[1]) != null), g[1]);
			// Unloading the reached panel returns to the city before the next task is opened.
			ModuleManager.unloadModule(g[1]);
			Engine.step();
		}
	}

	[Fact]
	public void claims_refuse_unfinished_tasks_second_claims_and_mail_without_attachments()
	{
		ServerAccount a = Boot.enter_city(x => { x.user.exp = 1000; Boot.server.send_mail(x, 8050101); Boot.server.send_mail(x, 8050102); });
		int id = a.base_data.id;
		// error sends a raw JSON command to the server and returns its error field, which tests
		// the server's checks without the client's own checks in front of them.
		Func<int, string, int> error = (cmd, fields) =>
			(int)Newtonsoft.Json.Linq.JObject.Parse(Boot.server.command("{\"cmdid\":" + cmd + ",\"user_id\":" + id + "," + fields + "}"))["error"];
		// Here 1210 refuses an unfinished task, 0 accepts a claim and 1211 refuses a second claim
		// of the same task.
		Assert.Equal(1210, error(1019, "\"task_id\":4100001"));
		Boot.server.console_daily(id, "farm", "2");
		Assert.Equal(0, error(1019, "\"task_id\":4100001"));
		Assert.Equal(1211, error(1019, "\"task_id\":4100001"));
		// Moving a day ahead gives a fresh daily state, so the same task can be finished and
		// claimed again.
		Boot.server.time_shift = 86400;
		try {
			Boot.server.console_daily(id, "farm", "2");
			Assert.Equal(0, error(1019, "\"task_id\":4100001"));   // a new day: the daily task again
		}
		finally {
			Boot.server.time_shift = 0;
		}
		Assert.Equal(1210, error(1020, "\"task_id\":4100902"));   // not the next of its chain
		Assert.Equal(1210, error(1020, "\"task_id\":4100101"));   // no battle passed
		Assert.Equal(0, error(1020, "\"task_id\":4100901"));
		Assert.Equal(1211, error(1020, "\"task_id\":4100901"));
		Assert.Equal(1210, error(1020, "\"task_id\":4100902"));   // level 5, not 10
		// Mail id 1 has no attachments and is refused with 1212. Mail id 2 has attachments and can
		// be claimed once.
		Assert.Equal(1212, error(1023, "\"id\":1"));
		Assert.Equal(0, error(1023, "\"id\":2"));
		Assert.Equal(1212, error(1023, "\"id\":2"));
		// Diamonds are the start of 100, plus 20 from task 4100901, plus 50 from the mail. Gold is
		// the start of 1000, plus two daily claims of 2000, plus 1000 from the main task, plus
		// 1000 from the mail.
		Assert.Equal(new[] { 100 + 20 + 50, 1000 + 2 * 2000 + 1000 + 1000 }, new[] { a.user.diamond, a.user.gold });
	}

	/// <summary>
	/// Opens the task panel and waits for the given row. The half second lets the panel settle
	/// before rows are clicked.
	/// </summary>
	static void open_tasks(string row)
	{
		Boot.click("Panel_topui/down/mc_btns/renwu");
		Assert.True(Boot.wait_for(() => Boot.ui(tasks + "Panel_tasks/mc_contain/" + row) != null));
		Engine.run(0.5f);
	}

	// the name of the texture an icon loaded (UIUtil.load_icon puts it on a child "Texture")
	static string texture(string path)
	{
		// The icon image sits on a child named Texture, and the name of its material's main
		// texture tells the icons apart.
		return Boot.ui(path + "/Texture").GetComponent<UITexture>().material.mainTexture.name;
	}
}
