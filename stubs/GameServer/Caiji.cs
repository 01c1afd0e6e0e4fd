// Gathering (issue 14): the daily farm round, its tools, chest and upgrades (2000, 2002-2008; 2001 is in GameServer.cs).
using System.Collections.Generic;

public partial class GameServer
{
	public const int caiji_cooldown = 600;          // seconds from a round's start until the next may start
	public const int wood_id = 2100005;             // what an upgrade costs besides gold
	public const int chest_num = 3;                 // a chest holds this many of one good

	// today's counters and stamina, as a round loads
	CMD_RES_BASIC cmd_2000(cmd_req_2000 req)
	{
		ServerAccount a = refreshed(user(req.user_id));
		return new cmd_res_2000 { daily_data = daily(a), total_tili = a.user.tili };
	}

	// the bars' steps as the round leaves them (the client sends the steps only)
	CMD_RES_BASIC cmd_2002(cmd_req_2002 req)
	{
		CaijiData c = user(req.user_id).caiji;
		c.food1_step = req.data.food1_step;
		c.food2_step = req.data.food2_step;
		c.food3_step = req.data.food3_step;
		c.wood_step = req.data.wood_step;
		c.egg_step = req.data.egg_step;
		return new CMD_RES_BASIC();
	}

	// one row (0..4: food1, food2, food3, wood, egg) a level up, for the gold and wood of its Caiji_shengji row
	// (8001 + level; the client then shows the next row)
	CMD_RES_BASIC cmd_2003(cmd_req_2003 req)
	{
		ServerAccount a = user(req.user_id);
		CaijiData c = a.caiji;
		int t = req.sheng_type;
		int level = new int[] { c.food1_level, c.food2_level, c.food3_level, c.wood_level, c.egg_level }[t];
		Caiji_shengjiInfo row = Caiji_shengjiInfo.getItem(8001 + level);
		if (Caiji_shengjiInfo.getItem(8002 + level) == null) throw new Refused(err_refused);   // the table's last level
		int wood = new int[] { row.shengji_food1, row.shengji_food2, row.shengji_food3, row.shengji_wood, row.shengji_egg1 }[t];
		if (have(a, UserInfoManager.gold_id) < row.shengji_gold) throw new Refused(1150);
		take(a, wood_id, wood, 1001);
		take(a, UserInfoManager.gold_id, row.shengji_gold, 1150);
		if (t == 0) c.food1_level++;
		if (t == 1) c.food2_level++;
		if (t == 2) c.food3_level++;
		if (t == 3) c.wood_level++;
		if (t == 4) c.egg_level++;
		return new cmd_res_2003 { sheng_type = t, reduce_good = new NumGoods { item_id = wood_id, item_num = wood }, money_data = money(a) };
	}

	// a round starts: one of today's tries (the VIP row's nongchang_cishu), then the cooldown
	CMD_RES_BASIC cmd_2004(cmd_req_2004 req)
	{
		ServerAccount a = user(req.user_id);
		DailyData d = daily(a);
		if (d.farm >= VipInfo.getItem(4001 + a.user.vip).nongchang_cishu) throw new Refused(1084);
		if (a.caiji.caiji_time + caiji_cooldown > now()) throw new Refused(1083);
		d.farm++;
		a.caiji.caiji_time = (int)now();
		return new CMD_RES_BASIC();
	}

	// the goods of the bars that filled, into the bag
	CMD_RES_BASIC cmd_2005(cmd_req_2005 req)
	{
		give(user(req.user_id), req.get_goods);
		return new cmd_res_2005 { get_goods = req.get_goods };
	}

	// tools for diamonds: each at its price in Xiaohao 5006 ("item,price;...")
	CMD_RES_BASIC cmd_2006(cmd_req_2006 req)
	{
		ServerAccount a = user(req.user_id);
		NumGoods price = goods(XiaohaoInfo.getItem(5006).xiaohao_cishu).Find(g => g.item_id == req.item_id);
		if (price == null || req.item_num <= 0) throw new Refused(1160);
		take(a, 1, price.item_num * req.item_num, 1087);
		give(a, req.item_id, req.item_num);
		return new cmd_res_2006 { money_data = money(a), get_good = new NumGoods { item_id = req.item_id, item_num = req.item_num } };
	}

	// a tool used on the board
	CMD_RES_BASIC cmd_2007(cmd_req_2007 req)
	{
		take(user(req.user_id), req.item_id, 1, 1111);
		return new cmd_res_2007 { reduce_good = new NumGoods { item_id = req.item_id, item_num = 1 } };
	}

	// a chest opened on the board: chest_num of one good, drawn by the goods weights of the farm level's season row
	CMD_RES_BASIC cmd_2008(cmd_req_2008 req)
	{
		ServerAccount a = user(req.user_id);
		List<int> w = xmlMng.get_bfb_arr_caiji(Caiji.season(a.user.user_level < 20 ? 1 : a.user.user_level / 10));
		w[0] = 0;
		List<NumGoods> rewards = new List<NumGoods> { new NumGoods { item_id = 2100001 + pick(w), item_num = chest_num } };
		daily(a).farm_baoxiang++;
		give(a, rewards);
		return new cmd_res_2008 { rewards = rewards };
	}
}
