/*
 * Tests the draw panel and the new-pet card through the client UI, and also by sending raw JSON
 * commands to the in-process server. A test fixes a draw's outcome by overwriting a
 * Chouka_baseInfo row under the server lock, and Dispose reloads the table from xml after each
 * test. open enters the city and opens the draw panel. draw and chou click through the UFO, and
 * close_card dismisses the card. Time-dependent server rules are driven by moving
 * Boot.server.time_shift, which is reset in a finally block.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Issue 9: the UFO draw (PanelChouKa from the function menu's chouka) and the new-pet card.
public class GachaTests : IDisposable
{
	/// <summary>
	/// mc1 holds the diamond draw and mc2 the gold draw; in each, item0 is the free slot, item1 the
	/// single and item2 the ten.
	/// </summary>
	const string bottom = "Panel_chouka/mc_bottom/", dia = bottom + "mc1/", gold = bottom + "mc2/";

	// a test sets a draw's pool (the server reads it, the client never does); afterwards the table is read again
	static void pool(int id, string zong_bfb, string pet, string shiwu)
	{
		// The server reads these rows while it handles draws, so they are changed under its lock.
		lock (Boot.server) {
			Chouka_baseInfo row = Chouka_baseInfo.getItem(id);
			row.zong_bfb = zong_bfb;
			row.pet = pet;
			row.shiwu = shiwu;
		}
	}

	public void Dispose()
	{
		// Reloads every draw row from the loaded xml, so a pool set by one test never reaches
		// another.
		lock (Boot.server) Chouka_baseInfo.init(xmlLoader.all_xml);
	}

	static ServerAccount open(Action<ServerAccount> setup = null)
	{
		ServerAccount me = Boot.enter_city(setup);
		Boot.click("Panel_gongneng/chouka");
		// The panel counts as open once the gold ten's price label exists; one more frame lets it
		// settle.
		Assert.True(Boot.wait_for(() => Boot.label(gold + "item2/txt_money") != null));
		Engine.step();
		return me;
	}

	// a draw's btn_next, then its single (item1) or ten (item2)
	static void draw(string mc, string item)
	{
		Boot.click(mc + "item0/btn_next");
		chou(mc + item);
	}

	// a draw's button once the last UFO has gone
	static void chou(string item)
	{
		// Waits until the UFO is hidden, because a draw button is only clicked after the last UFO
		// has gone.
		Assert.True(Boot.wait_for(() => !Boot.shown("Panel_chouka/Panel_ufo")));
		Boot.click(item + "/btn_chou");
	}

	static Transform icons { get { return Boot.ui("Panel_reward_chouka/icons").transform; } }

	static string icon_txt(int i)
	{
		return icons.GetChild(i).Find("txt").GetComponent<UILabel>().text;
	}

	// the card takes a click once its light is on
	static void close_card()
	{
		Engine.run(1);
		Boot.click("Panel_get_new_pet/bg");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_get_new_pet") == null));
	}

	static JObject send(ServerAccount a, int cmdid, int type, int free = 0)
	{
		// The JSON is built by hand with cmdid, user_id, chouka_type and is_free; the server's
		// whole answer is parsed.
		return JObject.Parse(Boot.server.command("{\"cmdid\":" + cmdid + ",\"user_id\":" + a.base_data.id + ",\"chouka_type\":" + type + ",\"is_free\":" + free + "}"));
	}

	[Fact]
	public void the_draw_opens_with_its_free_timers_counting_down_the_free_gold_count_and_the_prices()
	{
		open(a => {
			// The diamond free draw was used 100 seconds ago and the gold one 700 seconds ago; 2
			// free gold draws are used today, and chouka_day is today so that count is kept.
			int now = (int)Boot.server.now();
			a.chouka[0].chouka_time = now - 100;
			a.chouka[1].chouka_time = now - 700;
			a.chouka[1].chouka_free_gold_num = 2;
			a.chouka_day = Boot.server.day();
		});
		string[] shown = { Boot.label(dia + "item0/txt_money"), Boot.label(dia + "item2/txt_money"), Boot.label(gold + "item0/txt_money"),
			Boot.label(gold + "item0/txt_time"), Boot.label(gold + "item0/hou"), Boot.label(gold + "item2/txt_money") };
		// 5 free gold draws less the 2 used gives 3/5.
		Assert.Equal(new[] { "270", "2700", "免费", "免费次数:", "3/5", "2000" }, shown);
		string left = Boot.label(dia + "item0/txt_time");
		// A 48-hour timer used 100 seconds ago leaves 47:58:20, so only the hours and minutes are
		// pinned.
		Assert.StartsWith("47:58:", left);
		Engine.run(2);
		// A later label is smaller, and the fixed-width digits make an ordinal comparison valid.
		Assert.True(string.CompareOrdinal(Boot.label(dia + "item0/txt_time"), left) < 0);
	}

	[Fact]
	public void a_ten_a_free_single_and_a_paid_single_take_their_price_and_show_their_prizes()
	{
		ServerAccount me = open(a => a.user.gold = 2300);
		// ten: nine stacks of ten apples, and the pet a ten always holds, last, as a head; the light turns
		pool(802, "0,0,0,0,100,0", "4600022", "2100002,10");
		draw(gold, "item2");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_reward_chouka/btn_again")));
		Assert.Equal(10, icons.childCount);
		Assert.Equal("10", icon_txt(8));
		Assert.NotNull(icons.GetChild(9).GetComponent<OneHeadIcon>());
		Assert.Empty(Engine.errors);
		Transform light = Boot.ui("Panel_reward_chouka/light").transform;
		float z = light.localEulerAngles.z;
		Engine.step();
		Assert.NotEqual(z, light.localEulerAngles.z);
		Assert.Equal("烈焰凤凰", Boot.label("Panel_get_new_pet/card/pet_card_huode/txt_name"));
		// The ten costs 2000 of the 2300 gold, leaving 300, and nine stacks of ten give 90 of the
		// item.
		Assert.Equal(new[] { 300, 90, 6, 1 }, new[] { me.user.gold, BagManager.get_goods_by_id(2100002).item_num, me.pets.Count, me.chouka[1].chouka_ten });
		Assert.Equal("300", Boot.label("Panel_topui/top/txt_jinbi"));
		Assert.Contains(UserInfoManager.my_pets, p => p.pet_id == 4600022);
		close_card();

		// free single
		Boot.click("Panel_reward_chouka/btn_ok");
		// The next single is free, so gold stays at 300, the free count becomes 1, and the item
		// goes from 90 to 95.
		pool(802, "0,0,0,0,100,0", "", "2100002,5");
		chou(gold + "item1");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_reward_chouka/icons") && icons.childCount == 1));
		Assert.Equal("5", icon_txt(0));
		Assert.Equal(new[] { 300, 1, 95 }, new[] { me.user.gold, me.chouka[1].chouka_free_gold_num, BagManager.get_goods_by_id(2100002).item_num });
		Assert.Equal("200", Boot.label(gold + "item1/txt_money"));

		// paid single: a pet already owned shows tip 1133 and comes as its souls
		Boot.click("Panel_reward_chouka/btn_ok");
		// A pool that gives only pet 4600001, already owned, on a paid single.
		pool(802, "100,0,0,0,0,0", "4600001", "");
		chou(gold + "item1");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_get_new_pet") != null));
		Assert.Equal(Error_tipInfo.getItem(1133).tips, Boot.label("Panel_get_new_pet/txt_tips"));
		Assert.Equal("10", icon_txt(0));
		// That single costs 200 (300 to 100) and adds 10 of item 2500001; the pet count stays at
		// 6.
		Assert.Equal(new[] { 100, 10, 10, 6 }, new[] { me.user.gold, me.bag[2500001], BagManager.get_goods_by_id(2500001).item_num, me.pets.Count });
		Assert.Equal("100", Boot.label("Panel_topui/top/txt_jinbi"));
	}

	[Fact]
	public void a_new_pet_card_turns_its_light_after_a_second_and_a_click_closes_it_and_says_so()
	{
		ServerAccount me = open();
		pool(801, "100,0,0,0,0,0", "4600034", "");
		List<object> finished = new List<object>();
		// Records the data each published event carries, to check which pet ids the card reports
		// when it closes.
		XinShouEvent.PublishEventHander seen = e => finished.Add(((EventData)e).data);
		XinShouEvent.owner.OnPublish += seen;
		try {
			draw(dia, "item1");
			Assert.True(Boot.wait_for(() => Boot.ui("Panel_get_new_pet") != null));
			Assert.False(Boot.shown("Panel_reward_chouka"));
			Assert.Equal("深海巨鲸", Boot.label("Panel_get_new_pet/card/pet_card_huode/txt_name"));
			Assert.Contains(UserInfoManager.my_pets, p => p.pet_id == 4600034);
			Assert.Contains(me.pets, p => p.pet_id == 4600034 && p.user_id == me.base_data.id);
			Transform light = Boot.ui("Panel_get_new_pet/card/bg_light").transform;
			Assert.False(light.gameObject.activeSelf);
			// The light stays hidden for the first second, then shows and rotates.
			Engine.run(1.1f);
			float z = light.localEulerAngles.z;
			Engine.run(0.5f);
			Assert.True(light.gameObject.activeSelf && light.localEulerAngles.z > z);
			close_card();
			Assert.Equal(new object[] { 4600034 }, finished);

			// the souls form (as the dungeon chest opens it): the star animation, 2100001 x n, then it closes itself
			PanelGetNewPet card = (PanelGetNewPet)ModuleManager.loadModule("panel/Panel_get_new_pet").GetComponent("PanelGetNewPet");
			// The souls form with count 7: it shows the star animation, then item 2100001 x7, and
			// closes itself.
			card.init(4600001, true, 7);
			Engine.run(1.5f);
			Assert.Contains(Boot.ui("Panel_get_new_pet/card").GetComponentsInChildren<Transform>(true), t => t.name == "prefab/pre_one_jinhua_level_up");
			Engine.run(1);
			Assert.Equal("7", Boot.label("Panel_get_new_pet/card/iconcard/txt"));
			Assert.Equal(2100001, Boot.ui("Panel_get_new_pet/card/iconcard").GetComponent<OneIcon>().id);
			// The card must close itself within 2 seconds, and it adds its own pet id to the
			// events.
			Assert.True(Boot.wait_for(() => Boot.ui("Panel_get_new_pet") == null, 2));
			Assert.Equal(new object[] { 4600034, 4600001 }, finished);
		}
		finally {
			// The handler is removed even on failure, so the owner keeps no reference to this
			// test's list.
			XinShouEvent.owner.OnPublish -= seen;
		}
	}

	[Fact]
	public void a_draw_without_the_money_is_refused_before_the_ufo_and_by_the_server()
	{
		ServerAccount me = open(a => {
			a.user.gold = 100;
			// The gold free draw was just used, so a single has to be paid for with only 100 gold.
			a.chouka[1].chouka_time = (int)Boot.server.now();
		});
		draw(gold, "item1");
		Engine.run(2);
		// The client refuses with 1150 before the UFO appears, and neither draw count moves.
		Assert.Equal(Error_tipInfo.getItem(1150).tips, Boot.label("Panel_alert_pay/txt_content"));
		Assert.False(Boot.shown("Panel_chouka/Panel_ufo"));
		Boot.click("Panel_alert_pay/btn_cancel");
		Engine.step();
		draw(dia, "item2");
		Engine.run(2);
		Assert.Equal(Error_tipInfo.getItem(1087).tips, Boot.label("Panel_alert_pay/txt_content"));
		Assert.False(Boot.shown("Panel_chouka/Panel_ufo"));
		Assert.Equal(new[] { 0, 0 }, new[] { me.chouka[0].chouka_num, me.chouka[1].chouka_num });

		// The server refuses the same draws with the same tips, and gold, diamonds and the count
		// stay unchanged.
		Assert.Equal(1150, (int)send(me, 1028, 2)["error"]);
		Assert.Equal(1087, (int)send(me, 1029, 1)["error"]);
		Assert.Equal(new[] { 100, 100, 0 }, new[] { me.user.gold, me.user.diamond, me.chouka[1].chouka_num });
	}

	[Fact]
	public void the_server_frees_draws_on_their_timers_five_gold_a_day_and_puts_one_pet_in_a_ten()
	{
		ServerAccount me = Boot.enter_city(a => a.user.diamond = 4000);
		try {
			// from 10:00 of a game day (UTC+8), so that the five gold draws fall in one day
			lock (Boot.server) Boot.server.time_shift += 86400 - (Boot.server.now() + 8 * 3600) % 86400 + 10 * 3600;
			Assert.Equal(JTokenType.Null, send(me, 1028, 1, 1)["money_data"].Type);
			// The first free diamond draw returns null money data; a second right after it is
			// paid, 4000 - 270 = 3730.
			Assert.Equal(3730, (int)send(me, 1028, 1, 1)["money_data"]["diamond"]);
			// Two days on, the diamond draw is free again.
			lock (Boot.server) Boot.server.time_shift += 172800;
			Assert.Equal(JTokenType.Null, send(me, 1028, 1, 1)["money_data"].Type);

			// Five free gold draws ten minutes apart, with the counter going from 1 to 5.
			for (int i = 1; i <= 5; i++) {
				Assert.Equal(JTokenType.Null, send(me, 1028, 2, 1)["money_data"].Type);
				Assert.Equal(i, me.chouka[1].chouka_free_gold_num);
				lock (Boot.server) Boot.server.time_shift += 600;
			}
			// The sixth gold draw is paid, so its money data carries the new gold.
			Assert.Equal(800, (int)send(me, 1028, 2, 1)["money_data"]["gold"]);
			lock (Boot.server) Boot.server.time_shift += 86400;
			// The next day, command 1027 reports the gold free count back at 0.
			Assert.Equal(0, (int)send(me, 1027, 0)["data"][1]["chouka_free_gold_num"]);
		}
		finally {
			// The clock is put back even if an assertion fails.
			lock (Boot.server) Boot.server.time_shift = 0;
		}

		pool(801, "100,0,0,0,1,0", "4600006;4600007;4600008", "2100004,1");
		// Removing the pool's pets makes the ten's pet new to the account.
		me.pets.RemoveAll(p => p.pet_id >= 4600006);   // the draws above may have dealt one of the pool's pets
		JObject ten = send(me, 1029, 1);
		Assert.Equal(me.base_data.id, (int)ten["petdata"]["user_id"]);
		// The ten gives nine goods, all of item 2100004, besides the pet in petdata.
		Assert.Equal(9, ((JArray)ten["get_goods"]).Count);
		Assert.All(ten["get_goods"], g => Assert.Equal(2100004, (int)g["item_id"]));
	}
}
