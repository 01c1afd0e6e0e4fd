/*
 * Tests the bag, the shops, the lucky cat, paid actions, VIP and recharge by clicking panel paths
 * and comparing labels with the server account. Boot.enter_city starts each test in the main city
 * with the given server state. Accounts left unset there begin with 1000 gold and 100 diamonds, as
 * the sale and first-charge checks show. pay sends a raw 7003 command straight to the server to
 * prove that a limit the client shows is also enforced there. children and counts read a
 * container's children in hierarchy order, and counts expects a "txt" label under each child. ok
 * clicks a panel's btn_ok and advances one frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 7: the bag, the shops, the lucky cat, the paid actions, VIP and recharge, each job run as a player reaches it.
public class ItemsTests
{
	/// <summary>
	/// grid holds one child per bag item, named "goods" followed by the item id; detail is the pane
	/// filled when one is picked.
	/// </summary>
	const string bag = "Panel_bag", grid = "Panel_bag/items_zhu/Panel_goods/goods_all", detail = "Panel_bag/items_xiangxi";
	const string top = "Panel_topui/top", icons = "Panel_topui/top/Panel_icon";

	/// <summary>
	/// Child names of the container, in hierarchy order.
	/// </summary>
	static List<string> children(string path)
	{
		List<string> list = new List<string>();
		foreach (Transform c in Boot.ui(path).transform) list.Add(c.name);
		return list;
	}

	// the count under each item icon in a container
	static List<string> counts(string path)
	{
		List<string> list = new List<string>();
		// Each child needs a "txt" child with a UILabel, or Find returns null and the lookup
		// throws.
		foreach (Transform c in Boot.ui(path).transform) list.Add(c.Find("txt").GetComponent<UILabel>().text);
		return list;
	}

	static string alert()
	{
		return Boot.label("Panel_alert/txt_content");
	}

	static string pay(int type, int battle = 0)
	{
		// Builds the request JSON by string concatenation. battle_id also carries an item id for
		// type 12. The raw response is returned, and tests search it for "error":N.
		return Boot.server.command("{\"cmdid\":7003,\"user_id\":" + LoginProcess.key_id + ",\"type\":" + type + ",\"battle_id\":" + battle + "}");
	}

	static void ok(string panel)
	{
		Boot.click(panel + "/btn_ok");
		// One frame, so the panel's reaction to ok is visible.
		Engine.step();
	}

	static void open_bag()
	{
		Boot.click("Panel_topui/down/mc_btns/bag");
		// Waits until the grid has one child per item from BagManager.get_items, so it is fully
		// built. The half second that follows lets its layout settle.
		Assert.True(Boot.wait_for(() => Boot.ui(grid) != null && Boot.ui(grid).transform.childCount == BagManager.get_items().Count));
		Engine.run(0.5f);
	}

	static void pick(int item_id)
	{
		Boot.click(grid + "/goods" + item_id);
		// A second for the detail pane to fill in.
		Engine.run(1);
	}

	[Fact]
	public void bag_lays_out_equipment_materials_fragments_other_filters_and_shows_a_detail()
	{
		Boot.enter_city(a => { a.bag[2900001] = 2; a.bag[2500001] = 4; a.bag[2300001] = 3; a.bag[2200002] = 1; });
		open_bag();
		// The grid is sorted by item id whatever order the bag was seeded in, and each count label
		// lines up with its item.
		Assert.Equal(new[] { "goods2200002", "goods2300001", "goods2500001", "goods2900001" }, children(grid));
		Assert.Equal(new[] { "1", "3", "4", "2" }, counts(grid));

		// Opens the sort menu. The mc_sh filter leaves only 2500001, and mc_back brings all four
		// back.
		Boot.click(bag + "/items_zhu/btn_sort");
		Boot.click(bag + "/items_zhu/mc_sort/mc_sh");
		Engine.step();
		Assert.Equal(new[] { "goods2500001" }, children(grid));
		Boot.click(bag + "/items_zhu/mc_sort/mc_back");
		Engine.run(1);
		Assert.Equal(4, children(grid).Count);

		// For equipment 2200002 the pane shows name, effect, count and a sell price of 50. The use
		// button stays hidden.
		pick(2200002);
		Assert.Equal("木利爪", Boot.label(detail + "/txt_itemsname"));
		Assert.Equal("攻击+5", Boot.label(detail + "/txt_itemsms"));
		Assert.Equal("1", Boot.label(detail + "/txt_num"));
		Assert.Equal("50", Boot.label(detail + "/txt_jinbi"));
		Assert.False(Boot.shown(detail + "/shiyong_button"));
	}

	[Fact]
	public void an_egg_opens_after_five_taps_and_a_pet_card_brings_its_pet_once()
	{
		ServerAccount a = Boot.enter_city(x => { x.bag[GameServer.egg_id] = 2; x.bag[2100551] = 2; });
		open_bag();
		pick(GameServer.egg_id);
		Boot.click(detail + "/shiyong_button");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_openegg/baoxiang/Sprite") != null));
		// The box opens after five taps; only then does btn_ok appear.
		for (int i = 0; i < 5; i++) Boot.click("Panel_openegg/baoxiang/Sprite");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_openegg/btn_ok")));
		// The reward counts in their order. Gold reads 1200, which is 1000 plus the 200 of the
		// first reward, and the server keeps one egg.
		Assert.Equal(new[] { "200", "1", "2", "1", "1" }, counts("Panel_openegg/icons"));
		Assert.Equal(1, a.bag[GameServer.egg_id]);
		Assert.Equal("1200", Boot.label(top + "/txt_jinbi"));
		ok("Panel_openegg");
		Engine.run(1);
		Assert.Null(Boot.ui("Panel_openegg"));
		Assert.Equal("1", Boot.label(grid + "/goods" + GameServer.egg_id + "/txt"));
		// The egg's rewards include one 2900002, now in the grid.
		Assert.Equal("1", Boot.label(grid + "/goods2900002/txt"));

		pick(2100551);
		Boot.click(detail + "/shiyong_button");
		// The pet card gives pet 4600034 to both client and server and uses one card. A second use
		// is refused with an alert, and the server keeps the card.
		Assert.True(Boot.wait_for(() => UserInfoManager.my_pets.Exists(p => p.pet_id == 4600034)));
		Assert.True(a.pets.Exists(p => p.pet_id == 4600034));
		Engine.run(1);
		Assert.Equal("1", Boot.label(grid + "/goods2100551/txt"));
		pick(2100551);
		Boot.click(detail + "/shiyong_button");
		Assert.True(Boot.wait_for(() => alert() == "已经拥有这个宠物了"));
		Assert.Equal(1, a.bag[2100551]);
	}

	[Fact]
	public void selling_one_then_all_pays_gold_and_the_bag_closes_the_gap()
	{
		ServerAccount a = Boot.enter_city(x => { x.bag[2900002] = 3; x.bag[2900001] = 1; });
		open_bag();
		pick(2900002);
		Boot.click(detail + "/chushou_button");
		// The sell panel prices one of 2900002 at 120. After btn_one, gold is 1000 + 120 = 1120
		// and 2 remain.
		Assert.Equal("120", Boot.label("Panel_sell_goods/txt_money"));
		Assert.Equal(new[] { "3" }, counts("Panel_sell_goods/icon"));
		Boot.click("Panel_sell_goods/btn_one");
		Assert.True(Boot.wait_for(() => Boot.label(top + "/txt_jinbi") == "1120"));
		Assert.Equal("获得金币120", Boot.label("Panel_alert_simple/bg/txt_title"));
		Assert.Equal(new[] { "2" }, counts("Panel_sell_goods/icon"));
		Assert.Equal("2", Boot.label(grid + "/goods2900002/txt"));
		// btn_all sells the remaining 2 for 240, giving 1360. The panel closes and the grid keeps
		// only 2900001.
		Boot.click("Panel_sell_goods/btn_all");
		Assert.True(Boot.wait_for(() => Boot.label(top + "/txt_jinbi") == "1360"));
		Engine.run(1);
		Assert.Null(Boot.ui("Panel_sell_goods"));
		Assert.Equal(new[] { "goods2900001" }, children(grid));
		// On the server the item is gone, either as a missing key or as a count of 0.
		Assert.False(a.bag.ContainsKey(2900002) && a.bag[2900002] > 0);
	}

	[Fact]
	public void opening_the_shop_offers_to_sell_the_junk_at_once()
	{
		// Opening the egg first puts its rewards in the bag, so opening the shop finds two junk
		// entries to offer.
		ServerAccount a = Boot.enter_city(x => { x.bag[2900001] = 1; x.bag[GameServer.egg_id] = 1; });
		open_bag();
		pick(GameServer.egg_id);
		Boot.click(detail + "/shiyong_button");
		Assert.True(Boot.wait_for(() => a.bag[GameServer.egg_id] == 0));
		Boot.click("Panel_topui/down/mc_btns/shop");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert_ok_pic_close")));
		Assert.Equal("确定出售以下物品？", Boot.label("Panel_alert_ok_pic_close/txt_title"));
		Assert.Equal(2, children("Panel_alert_ok_pic_close/Panel_rewards").Count);
		// The offer totals 270 for both entries. Gold goes from 1200 after the egg to 1470.
		Assert.Equal("270", Boot.label("Panel_alert_ok_pic_close/txt_money"));
		ok("Panel_alert_ok_pic_close");
		Assert.True(Boot.wait_for(() => Boot.label(top + "/txt_jinbi") == "1470"));
		// No type 4 goods remain and both junk ids are at 0 on the server, while the egg's
		// equipment 2200001 is not sold.
		Assert.Empty(BagManager.get_goods_by_type(4));
		Assert.Equal(0, a.bag[2900001] + a.bag[2900002]);
		Assert.Equal(1, a.bag[2200001]);
	}

	[Fact]
	public void the_shop_sells_its_rows_and_sends_a_short_player_to_the_cat_or_to_recharge()
	{
		// 600 gold covers row 0 once; 5 diamonds are short for row 2.
		ServerAccount a = Boot.enter_city(x => { x.user.gold = 600; x.user.diamond = 5; });
		Boot.click("Panel_topui/down/mc_btns/shop");
		string rows = "Panel_shop/mc_bottom/mc/Panel_goods/";
		// Rows 0 to 7 exist and row 8 does not, so the shop has eight rows.
		Assert.True(Boot.wait_for(() => Boot.ui(rows + "7") != null));
		Assert.Null(Boot.ui(rows + "8"));
		Assert.Equal("苹果x5", Boot.label(rows + "0/txt_name"));
		Assert.Equal("500", Boot.label(rows + "0/txt_zhe_money"));
		Assert.Equal("40", Boot.label(rows + "5/txt_zhe_money"));
		Assert.Equal("8", Boot.label(rows + "5/txt_zhe"));

		// Row 0 costs 500: 600 - 500 leaves 100 gold, and the server gets 5 of 2100002.
		Boot.click(rows + "0/btn_get");
		Assert.True(Boot.wait_for(() => Boot.label(top + "/txt_jinbi") == "100"));
		Assert.True(Boot.shown("Panel_alert_ok_pic"));
		Assert.Equal(5, a.bag[2100002]);
		ok("Panel_alert_ok_pic");
		// The second buy of row 0 is short of gold. The alert's ok opens the lucky cat panel.
		Boot.click(rows + "0/btn_get");
		Assert.Equal("金币不足，是否使用招财猫？", Boot.label("Panel_alert_pay/txt_content"));
		ok("Panel_alert_pay");
		Assert.True(Boot.shown("Panel_zhaocaimao"));
		// Row 2 is short of diamonds. The alert's ok opens the VIP recharge page.
		Boot.click(rows + "2/btn_get");
		Assert.Equal("钻石不足，是否前往充值？", Boot.label("Panel_alert_pay/txt_content"));
		ok("Panel_alert_pay");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_vip/mc/Panel_buy")));

		// the rabbit (Fuben.cs shows it once for a VIP 6 player) opens shop 2
		Boot.enter_city(x => x.user.vip = 6);
		// Logging in as VIP 6 sets ShopManager.show_tuzi. The test then loads Panel_tuzi itself,
		// and its ok opens a three-row shop.
		Assert.True(ShopManager.show_tuzi);
		ModuleManager.loadModule("panel/Panel_tuzi");
		Engine.step();
		ok("Panel_tuzi");
		Assert.True(Boot.wait_for(() => Boot.ui(rows + "2") != null));
		Assert.Equal("兔子商店", Boot.label("Panel_shop/mc_bottom/mc/mc_title/Label"));
		Assert.Null(Boot.ui(rows + "3"));
		Assert.Equal("试炼钥匙x1", Boot.label(rows + "0/txt_name"));
	}

	[Fact]
	public void a_limited_item_is_bought_up_to_its_daily_number()
	{
		ServerAccount a = Boot.enter_city(x => x.user.diamond = 100);
		// as PanelZhuangBei.click_buy opens it for an item with buy_cishu
		ModuleManager.loadModule("panel/Panel_alert_buy_item").GetComponent<PanelBuyItem>().init(2200001);
		string p = "Panel_alert_buy_item/Panel_rewards/";
		// Two buys left today at 20 diamonds each, none owned.
		Assert.Equal("2", Boot.label(p + "txt_num"));
		Assert.Equal("20", Boot.label(p + "txt_price"));
		Assert.Equal("0", Boot.label(p + "txt_ihave"));
		// Each buy raises the owned count by one, lowers the left count by one and shows a
		// confirmation.
		for (int i = 1; i <= 2; i++) {
			Boot.click("Panel_alert_buy_item/btn_ok");
			Assert.True(Boot.wait_for(() => Boot.label(p + "txt_ihave") == i + ""));
			Assert.Equal(2 - i + "", Boot.label(p + "txt_num"));
			Assert.True(Boot.shown("Panel_alert_ok_pic"));
		}
		// 100 - 2 × 20 = 60 diamonds, and two items on the server.
		Assert.Equal(60, a.user.diamond);
		Assert.Equal(2, a.bag[2200001]);
		// The third buy is stopped by the client's alert, and the server also refuses type 12 with
		// error 1159.
		Boot.click("Panel_alert_buy_item/btn_ok");
		Assert.Equal("今日购买次数已用完", alert());
		Assert.Contains("\"error\":1159", pay(12, 2200001));
	}

	[Fact]
	public void the_lucky_cat_turns_diamonds_into_gold_up_to_the_vip_number()
	{
		ServerAccount a = Boot.enter_city(x => x.user.diamond = 100);
		Boot.click(top + "/btn_money");
		Engine.step();
		// Three uses left; the first costs 10 diamonds for 1000 gold.
		Assert.Equal("3/3", Boot.label("Panel_zhaocaimao/txt_today_num"));
		Assert.Equal("10", Boot.label("Panel_zhaocaimao/txt_diamond"));
		Assert.Equal("1000", Boot.label("Panel_zhaocaimao/txt_gold"));
		Boot.click("Panel_zhaocaimao/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_zhaocaimao/txt_today_num") == "2/3"));
		Assert.Equal("获得金币1000", Boot.label("Panel_alert_simple/bg/txt_title"));
		Assert.Equal(20, Boot.ui("Panel_zhaocaimao").transform.childCount - 5);
		Assert.Equal("2000", Boot.label(top + "/txt_jinbi"));
		Assert.Equal("15", Boot.label("Panel_zhaocaimao/txt_diamond"));
		Boot.click("Panel_zhaocaimao/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_zhaocaimao/txt_today_num") == "1/3"));
		Boot.click("Panel_zhaocaimao/btn_ok");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_zhaocaimao/txt_today_num") == "0/3"));
		// Each use costs 5 more diamonds and gives 200 more gold. Diamonds go 100 - 10 - 15 - 20 =
		// 55, and gold goes 1000 + 1000 + 1200 + 1400 = 4600.
		Assert.Equal(100 - 10 - 15 - 20, a.user.diamond);
		Assert.Equal(1000 + 1000 + 1200 + 1400, a.user.gold);
		// The fourth use is refused by the client. The server refuses type 5 with error 1088.
		Boot.click("Panel_zhaocaimao/btn_ok");
		Assert.Equal("今日次数已用完", alert());
		Assert.Contains("\"error\":1088", pay(5));
	}

	[Fact]
	public void stamina_is_bought_from_the_top_bar_at_todays_price_up_to_the_vip_number()
	{
		ServerAccount a = Boot.enter_city(x => x.user.diamond = 120);
		// Two buys at 50 diamonds each. Each adds 60 stamina past the shown cap of 61: 121/61,
		// then 181/61.
		for (int i = 1; i <= 2; i++) {
			Boot.click(top + "/btn_tili");
			Assert.Equal("花费50钻石购买体力？", Boot.label("Panel_alert_pay/txt_content"));
			ok("Panel_alert_pay");
			Assert.True(Boot.wait_for(() => alert() == "购买体力成功"));
			ok("Panel_alert");
			Assert.Equal(61 + 60 * i + "/61", Boot.label(top + "/txt_tili"));
		}
		// 120 - 2 × 50 = 20 diamonds left, and two buys counted today.
		Assert.Equal(20, a.user.diamond);
		Assert.Equal(2, DailyManager.get_tili_buy_num());
		Assert.False(PayManager.enough_diamond(21));
		// The third buy is quoted at 100 diamonds, more than the 20 left, yet the answer is the
		// used-up count message. Stamina stays at 181 on the server.
		Boot.click(top + "/btn_tili");
		Assert.Equal("花费100钻石购买体力？", Boot.label("Panel_alert_pay/txt_content"));
		ok("Panel_alert_pay");
		Assert.True(Boot.wait_for(() => alert() == "今日次数已用完，提升VIP可增加次数"));
		Assert.Equal(181, a.user.tili);
	}

	[Fact]
	public void paid_actions_cost_the_clients_price_for_todays_count_and_stop_at_their_limit()
	{
		ServerAccount a = Boot.enter_city(x => x.user.diamond = 1000);
		// the elite reset, as FubenNext.click_buy asks for it: VIP 0 buys 5 a battle
		for (int i = 0; i < 5; i++) {
			PayManager.show_alert(7002, 6500101);
			// The i-th reset costs 10 × (i + 1) diamonds: 10 + 20 + 30 + 40 + 50 = 150 in all.
			Assert.Equal("花费" + 10 * (i + 1) + "钻石重置今日挑战次数？", Boot.label("Panel_alert_pay/txt_content"));
			ok("Panel_alert_pay");
			Assert.True(Boot.wait_for(() => DailyManager.get_jingying_buy_num_by_battleid(6500101) == i + 1));
		}
		Assert.Equal(1000 - 150, a.user.diamond);
		// A sixth reset shows the limit message instead of a price.
		PayManager.show_alert(7002, 6500101);
		Assert.Equal("今日次数已用完，提升VIP可增加次数", Boot.label("Panel_alert_pay/txt_content"));
		// The server also refuses a sixth reset for battle 6500101 with error 1171, while battle
		// 6500102 still resets, so the count is kept per battle id.
		Assert.Contains("\"error\":1171", pay(1, 6500101));
		Assert.Contains("\"error\":0", pay(1, 6500102));

		// the boss cooldown (priced as PayManager prices type 8, the last price past its end) and the revive
		int before = a.user.diamond;
		// Before each charge the client's daily data is refreshed from the server account, so the
		// client's price for this count can be compared with what the server charges.
		for (int i = 0; i < 6; i++) {
			DailyManager.update_daily_data(a.daily);
			int cost = PayManager.get_need_money_by_type_simple(8);
			pay(8);
			Assert.Equal(before -= cost, a.user.diamond);
		}
		// A revive costs the price of revive_xiaohao at count 0. With 10 diamonds the server
		// refuses with 1087 and leaves the diamonds as they were.
		pay(11);
		Assert.Equal(before - GameServer.price(GameServer.revive_xiaohao, 0), a.user.diamond);
		a.user.diamond = 10;
		Assert.Contains("\"error\":1087", pay(11));
		Assert.Equal(10, a.user.diamond);
	}

	[Fact]
	public void vip_shows_progress_and_pages_and_only_a_paid_recharge_credits()
	{
		ServerAccount a = Boot.enter_city(x => { x.user.vip = 1; x.user.diamond_chongzhi = 100; });
		Boot.click(top + "/btn_vip");
		Engine.run(1);
		string vip = "Panel_vip/mc/";
		// At VIP 1 with 100 recharged, the top shows VIP 2 as next and 200 still needed. The
		// privileges page opens on VIP 2.
		Assert.Equal("VIP 1", Boot.label(vip + "mc_top/txt_my_vip"));
		Assert.Equal("VIP 2", Boot.label(vip + "mc_top/mc_diamond/txt_my_vip_next"));
		Assert.Equal("200", Boot.label(vip + "mc_top/txt_need"));
		Assert.Equal("VIP 2", Boot.label(vip + "Panel_tequan/txt_vip"));
		Boot.click(vip + "Panel_tequan/btn_next");
		Assert.Equal("VIP 3", Boot.label(vip + "Panel_tequan/txt_vip"));
		// Three prev clicks from VIP 3 end at VIP 1, so paging stops at VIP 1.
		Boot.click(vip + "Panel_tequan/btn_prev");
		Boot.click(vip + "Panel_tequan/btn_prev");
		Boot.click(vip + "Panel_tequan/btn_prev");
		Assert.Equal("VIP 1", Boot.label(vip + "Panel_tequan/txt_vip"));

		// Six products, rows 0 to 5; row 2 is priced ￥68.
		Boot.click(vip + "mc_top/btn_chongzhi");
		Assert.True(Boot.wait_for(() => Boot.ui(vip + "Panel_buy/5") != null));
		Assert.Equal("￥68", Boot.label(vip + "Panel_buy/2/txt_rmb"));
		// Clicking a product only shows an alert and a pre_loading_click layer. Clicking its bg
		// queries the payment, and an unpaid order fails without any diamonds.
		Boot.click(vip + "Panel_buy/2");
		Assert.Equal("暂未开放充值", alert());
		Boot.click("pre_loading_click/bg");
		Assert.True(Boot.wait_for(() => alert() == "query failed！"));
		Assert.Equal(100, a.user.diamond);

		Boot.click(vip + "Panel_buy/2");
		// Once the server marks product 403 as paid, the same query credits 680 diamonds: 100 +
		// 680 = 780, and the account is VIP 2.
		Boot.server.mark_paid(LoginProcess.key_id, 403);
		Boot.click("pre_loading_click/bg");
		Assert.True(Boot.wait_for(() => alert() == "充值成功，获得680钻石，当前VIP2"));
		Assert.Equal(780, a.user.diamond);
		Assert.Equal("VIP 2", Boot.label(vip + "mc_top/txt_my_vip"));
		Assert.Equal("780", Boot.label(top + "/txt_zuanshi"));
		// After a paid recharge the recharge icon shows and the first-charge and value-pack icons
		// are hidden. Mails 8050009 and 8050012 are sent.
		Assert.True(Boot.shown(icons + "/btn_chongzhi"));
		Assert.False(Boot.shown(icons + "/btn_shouchong") || Boot.shown(icons + "/btn_chaozhi"));
		Assert.Equal(new[] { 8050009, 8050012 }, a.mails.ConvertAll(m => m.mail_id));
	}

	[Fact]
	public void the_vip_daily_gift_is_claimed_once_a_day_at_the_players_level()
	{
		ServerAccount a = Boot.enter_city(x => x.user.vip = 1);
		Boot.click(icons + "/btn_tuzi");
		string rows = "Panel_vip_everyday/mc_bottom/mc/Panel_level/";
		Engine.step();
		// Levels 1 to 4 are listed. Only the player's level 1 row has a claim button.
		Assert.Equal(new[] { "1", "2", "3", "4" }, children("Panel_vip_everyday/mc_bottom/mc/Panel_level"));
		Assert.Equal(new[] { "2", "1000", "10" }, counts(rows + "1/mc_icon"));
		Assert.False(Boot.shown(rows + "2/btn_get"));
		Boot.click(rows + "1/btn_get");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_alert_ok_pic")));
		// The claim adds 1000 gold, giving 2000, and 2 of 2400013.
		Assert.Equal("2000", Boot.label(top + "/txt_jinbi"));
		Assert.Equal(2, a.bag[2400013]);
		// The red dot on the icon still exists but is hidden.
		Assert.NotNull(Boot.ui(icons + "/btn_tuzi/red"));
		Assert.False(Boot.shown(icons + "/btn_tuzi/red"));
		Assert.Equal("已领", Boot.label(rows + "1/btn_hui/txt"));
		// A second claim sent as command 5007 is refused with error 1088.
		Assert.Contains("\"error\":1088", Boot.server.command("{\"cmdid\":5007,\"user_id\":" + LoginProcess.key_id + "}"));
	}

	[Fact]
	public void first_charge_and_value_pack_show_their_rewards_and_lead_to_payment()
	{
		ServerAccount a = Boot.enter_city();
		Boot.click(icons + "/btn_shouchong");
		Engine.step();
		// The first-charge panel's three rewards. Its ok closes it and opens the VIP recharge
		// page.
		Assert.Equal(new[] { "1", "20000", "5" }, counts("Panel_shouchong/icons"));
		ok("Panel_shouchong");
		Assert.Null(Boot.ui("Panel_shouchong"));
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_vip/mc/Panel_buy")));
		Boot.click("Panel_vip/mc/mc_top/btn_close");
		Engine.step();

		Boot.click(icons + "/btn_chaozhi");
		Engine.step();
		// The value pack lists six rewards. Its ok sets chongzhi_xml_id to 403 and runs the same
		// unpaid-payment path as a VIP product.
		Assert.Equal(6, counts("Panel_shouchong_chaozhilibao/icons").Count);
		ok("Panel_shouchong_chaozhilibao");
		Assert.Equal(403, VipManager.chongzhi_xml_id);
		Assert.Equal("暂未开放充值", alert());
		Boot.click("pre_loading_click/bg");
		Assert.True(Boot.wait_for(() => alert() == "query failed！"));
		Engine.step();
		// The loading layer is gone one frame after the failure.
		Assert.Null(Boot.ui("pre_loading_click"));
		// Diamonds stay at 100 and no recharge is recorded.
		Assert.Equal(100, a.user.diamond);
		Assert.Equal("", a.user.chongzhi);
	}

	[Fact]
	public void todays_counters_load_at_start_and_a_new_day_starts_them_again()
	{
		// Seeded counts: two stamina buys and one lucky cat use, so the cat shows 2 of 3 left.
		Boot.enter_city(x => { x.daily.tili_buy = 2; x.daily.zhaocaimao = 1; });
		Assert.Equal(2, DailyManager.get_tili_buy_num());
		Boot.click(top + "/btn_money");
		Engine.step();
		Assert.Equal("2/3", Boot.label("Panel_zhaocaimao/txt_today_num"));
		try {
			// Moving the server clock forward by a day and starting again on the same prefs must
			// reset both counters.
			Boot.server.time_shift += 24 * 3600;
			Boot.start(Boot.prefs_folder);
			Assert.True(Boot.wait_for(() => Boot.shown("Panel_login/btn_enter")));
			Boot.click("Panel_login/btn_enter");
			Assert.True(Boot.wait_for(() => Boot.shown("Panel_topui") && Boot.ui("Panel_loading_empty") == null));
			Assert.Equal(0, DailyManager.get_tili_buy_num());
			Boot.click(top + "/btn_money");
			Engine.step();
			Assert.Equal("3/3", Boot.label("Panel_zhaocaimao/txt_today_num"));
		}
		finally {
			// Restored in finally so the shifted clock cannot reach other tests.
			Boot.server.time_shift = 0;
		}
	}
}
