// Issue 7 on the server stand-in: using items (egg, pet cards), the shops, selling, the VIP daily gift, the daily
// counters and the paid actions of 7003, each priced and limited from the game's tables.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public const int egg_id = 2100006;
	public const int revive_xiaohao = 5010;                     // XiaohaoInfo row of a revive's price
	public const int tili_bought = UserInfoManager.tili_basic;  // stamina one purchase gives: a basic bar

	// the pet cards PanelBag.click_use turns into pets: pet id -> card item
	static readonly Dictionary<int, int> pet_cards = new Dictionary<int, int> { { 4600022, 2100550 }, { 4600034, 2100551 } };

	// open an egg: one goes, its drop row (DropInfo of the egg's id, drop_res "id,n;id,n") comes in
	CMD_RES_BASIC cmd_3013(cmd_req_3013 req)
	{
		ServerAccount a = user(req.user_id);
		take(a, egg_id, 1, 1111);
		List<NumGoods> rewards = goods(DropInfo.getItem(egg_id).drop_res);
		give(a, rewards);
		return new cmd_res_3013 { rewards = rewards, remain_egg = new NumGoods { item_id = egg_id, item_num = have(a, egg_id) } };
	}

	// use a pet card: the card goes, the pet (level 1, its base star) joins; a pet already owned is refused
	CMD_RES_BASIC cmd_1032(cmd_req_1032 req)
	{
		ServerAccount a = user(req.user_id);
		int card;
		if (!pet_cards.TryGetValue(req.pet_id, out card)) throw new Refused(1111);
		if (a.pets.Exists(p => p.pet_id == req.pet_id)) throw new Refused(1186);
		take(a, card, 1, 1111);
		return new cmd_res_1032 { petdata = add_pet(a, req.pet_id), numgoods = new NumGoods { item_id = card, item_num = have(a, card) } };
	}

	// the shop opens (nothing in its reply)
	CMD_RES_BASIC cmd_5001(cmd_req_5001 req)
	{
		user(req.user_id);
		return new cmd_res_5001();
	}

	// buy a shop row (its type and res_id): res_num of the item for money_num·res_num·dazhe/100 gold or diamonds
	CMD_RES_BASIC cmd_5002(cmd_req_5002 req)
	{
		ServerAccount a = user(req.user_id);
		ShangdianInfo row = ShangdianInfo.getItems().Find(r => r.type == req.shop_type && r.res_id == req.goods_id);
		if (row == null || row.money_type > 2) throw new Refused(1160);
		take(a, row.money_type, row.money_num * row.res_num * row.dazhe / 100, row.money_type == 1 ? 1087 : 1150);
		give(a, row.res_id, row.res_num);
		return new cmd_res_5002 { buy_good = new NumGoods { item_id = row.res_id, item_num = row.res_num }, money_data = money(a) };
	}

	// sell n of an item for its sell_price each; the reply holds what is left
	CMD_RES_BASIC cmd_5003(cmd_req_5003 req)
	{
		ServerAccount a = user(req.user_id);
		int gold = sell(a, req.item_id, req.item_num);
		return new cmd_res_5003 { sell_good = new NumGoods { item_id = req.item_id, item_num = have(a, req.item_id) }, get_gold = gold };
	}

	// sell a list at once (the shop's junk alert)
	CMD_RES_BASIC cmd_5004(cmd_req_5004 req)
	{
		ServerAccount a = user(req.user_id);
		int gold = 0;
		foreach (NumGoods g in req.sell_goods) gold += sell(a, g.item_id, g.item_num);
		return new cmd_res_5004 { sell_goods = req.sell_goods, get_gold = gold };
	}

	int sell(ServerAccount a, int item_id, int num)
	{
		Item_goodsInfo info = Item_goodsInfo.getItem(item_id);
		if (info == null || item_id < 10) throw new Refused(1111);
		take(a, item_id, num, 1111);
		give(a, UserInfoManager.gold_id, info.sell_price * num);
		return info.sell_price * num;
	}

	// the VIP daily gift: VipInfo.day_zengsong of the player's level, once a day (vip_daily_reward > vip once claimed)
	CMD_RES_BASIC cmd_5007(cmd_req_5007 req)
	{
		ServerAccount a = user(req.user_id);
		DailyData d = daily(a);
		if (d.vip_daily_reward > a.user.vip) throw new Refused(1088);
		string reward = VipInfo.getItem(4001 + a.user.vip).day_zengsong;
		give(a, goods(reward));
		d.vip_daily_reward = a.user.vip + 1;
		return new cmd_res_5007 { reward = reward, daily_data = d };
	}

	CMD_RES_BASIC cmd_7002(cmd_req_7002 req)
	{
		return new cmd_res_7002 { daily_data = daily(user(req.user_id)) };
	}

	// A paid action, in diamonds: 1 an elite battle's extra tries, 4 stamina, 5 the lucky cat's gold, 8 the boss
	// cooldown, 11 a revive, 12 one limited item. The price is today's count's entry of its XiaohaoInfo row (the
	// cat's from ZhaocaimaoInfo, an item's its buy_jiage); today's number stops at the VIP level's (the item's buy_cishu).
	CMD_RES_BASIC cmd_7003(cmd_req_7003 req)
	{
		ServerAccount a = refreshed(user(req.user_id));
		DailyData d = daily(a);
		VipInfo vip = VipInfo.getItem(4001 + a.user.vip);
		switch (req.type) {
		case 1:
			int bought = count(d.jingying_buy, req.battle_id);
			limit(bought, vip.chongzhijingying_cishu, 1171);
			pay(a, price(5001, bought));
			d.jingying_buy = counted(d.jingying_buy, req.battle_id);
			d.jingying_sao = counters(goods(d.jingying_sao).FindAll(g => g.item_id != req.battle_id));
			break;
		case 4:
			limit(d.tili_buy, vip.tili_cishu, 1171);
			pay(a, price(5003, d.tili_buy));
			d.tili_buy++;
			a.user.tili += tili_bought;
			break;
		case 5:
			limit(d.zhaocaimao, vip.zhaocaimao_cishu, 1088);
			ZhaocaimaoInfo cat = ZhaocaimaoInfo.getItem(6001 + d.zhaocaimao);
			pay(a, cat.xuyao_zuanshi);
			give(a, UserInfoManager.gold_id, cat.huode_jinbi);
			d.zhaocaimao++;
			break;
		case 8:
			pay(a, price(5004, d.boss_clean_cd));
			d.boss_clean_cd++;
			boss_cooldown_cleared(a);
			break;
		case 11:
			pay(a, price(revive_xiaohao, 0));
			break;
		case 12:
			Item_goodsInfo item = Item_goodsInfo.getItem(req.battle_id);
			if (item == null || item.buy_cishu == 0) throw new Refused(1160);
			limit(count(d.item_buy, item.id), item.buy_cishu, 1159);
			pay(a, item.buy_jiage);
			d.item_buy = counted(d.item_buy, item.id);
			give(a, item.id, 1);
			break;
		default:
			throw new Refused(err_refused);
		}
		return new cmd_res_7003 { type = req.type, money_data = money(a), daily_data = d, tili = a.user.tili };
	}

	void pay(ServerAccount a, int diamonds)
	{
		take(a, 1, diamonds, 1087);
	}

	static void limit(int done, int most, int code)
	{
		if (done >= most) throw new Refused(code);
	}

	// entry n of a XiaohaoInfo row "c0,c1,...", the last one past its end (as PayManager prices)
	public static int price(int xiaohao_id, int n)
	{
		string[] arr = XiaohaoInfo.getItem(xiaohao_id).xiaohao_cishu.Split(',');
		return int.Parse(arr[Math.Min(n, arr.Length - 1)]);
	}

	// the daily "id,n;id,n" counters (item_buy, jingying_buy, jingying_sao, shilian): the count of one id, the list
	// with it one higher, and a list written back
	static int count(string list, int id)
	{
		foreach (NumGoods g in goods(list)) {
			if (g.item_id == id) return g.item_num;
		}
		return 0;
	}

	static string counted(string list, int id)
	{
		List<NumGoods> all = goods(list);
		NumGoods one = all.Find(g => g.item_id == id);
		if (one == null) all.Add(one = new NumGoods { item_id = id });
		one.item_num++;
		return counters(all);
	}

	static string counters(List<NumGoods> all)
	{
		return string.Join(";", all.ConvertAll(g => g.item_id + "," + g.item_num));
	}
}
