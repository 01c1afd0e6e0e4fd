// Stand-in for the game's server, dungeons: the sweep (3010), the chapter chest (3012) and the nine-box chest (4006),
// over the account's FubenData (stars_string "battle,star;..." per chapter and mode, baoxiang 1 once claimed) and its
// daily counters, with BattleInfo, KaibaoxiangInfo, BaoxiangInfo, DropInfo and VipInfo.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public const int err_no_tili = 1201;

	// the chapter's FubenData (chap, jingying), made on first use
	public FubenData fuben_data(ServerAccount a, int chap_id, int jingying)
	{
		FubenData fd = a.fuben.Find(f => f.chap_id == chap_id && f.jingying == jingying);
		if (fd == null) {
			fd = new FubenData { user_id = a.base_data.id, chap_id = chap_id, jingying = jingying, stars_string = "" };
			a.fuben.Add(fd);
		}
		return fd;
	}

	// stars won in one battle, or in a whole chapter (battle_id 0)
	int stars(FubenData fd, int battle_id = 0)
	{
		int n = 0;
		foreach (NumGoods one in goods(fd.stars_string)) {
			if (battle_id == 0 || one.item_id == battle_id) n += one.item_num;
		}
		return n;
	}

	// the nine boxes of a battle's chest: its KaibaoxiangInfo row's three tiers, each shuffled (the first three opens
	// are free and come from the first tier)
	public List<NumGoods> nine_boxes(BattleInfo b, bool drop02)
	{
		List<NumGoods> nine = new List<NumGoods>();
		KaibaoxiangInfo row = KaibaoxiangInfo.getItem(int.Parse(drop02 ? b.drop02_id : b.drop01_id));
		foreach (string tier in new string[] { row.baoxiang1, row.baoxiang2, row.baoxiang3 }) {
			List<NumGoods> three = goods(tier);
			for (int i = three.Count - 1; i > 0; i--) {
				int j = random.Next(i + 1);
				NumGoods t = three[i]; three[i] = three[j]; three[j] = t;
			}
			nine.AddRange(three);
		}
		return nine;
	}

	// sweep a battle won before: its stamina (6, elite 12) and a ticket 2400013, within the VIP's daily count for it;
	// exp and gold as a win gives them, and the nine boxes to open (an elite battle deals its drop02 chest)
	CMD_RES_BASIC cmd_3010(cmd_req_3010 req)
	{
		ServerAccount a = refreshed(user(req.user_id));
		BattleInfo b = BattleInfo.getItem(req.battle_id);
		if (b == null || stars(fuben_data(a, b.chap_id, b.jingying), b.id) <= 0) throw new Refused(1108);
		DailyData d = daily(a);
		if (count(d.jingying_sao, b.id) >= VipInfo.getItem(4001 + a.user.vip).chongzhijingying_cishu) throw new Refused(1088);
		int tili = tili_cost(b);
		if (a.user.tili < tili) throw new Refused(err_no_tili);
		take(a, 2400013, 1, 1183);
		a.user.tili -= tili;
		give(a, 3, b.exp01);
		give(a, UserInfoManager.gold_id, b.money01);
		d.jingying_sao = counted(d.jingying_sao, b.id);
		bool drop02 = b.jingying == 1 && b.drop02_id != "";
		return new cmd_res_3010 {
			money_data = money(a), daily_data = d, total_tili = a.user.tili, exp = b.exp01, gold = b.money01,
			levelinfo = new LevelInfoData { user_level = a.user.user_level, exp = a.user.exp, tili = a.user.tili },
			get_goods = nine_boxes(b, drop02), is_drop02 = drop02
		};
	}

	// the chapter chest: once, with the chapter's normal stars at BaoxiangInfo.star_lingqu; its DropInfo rows' goods
	CMD_RES_BASIC cmd_3012(cmd_req_3012 req)
	{
		ServerAccount a = user(req.user_id);
		BaoxiangInfo info = BaoxiangInfo.getItem(10000 + req.chap_id);
		FubenData fd = fuben_data(a, req.chap_id, 0);
		if (info == null || fd.baoxiang == 1) throw new Refused(1135);
		if (stars(fd) < info.star_lingqu) throw new Refused(1134);
		fd.baoxiang = 1;
		List<NumGoods> rewards = new List<NumGoods>();
		foreach (string id in info.drop01_id.Split(',')) {
			rewards.AddRange(goods(DropInfo.getItem(int.Parse(id)).drop_res));
		}
		give(a, rewards);
		return new cmd_res_3012 { rewards = rewards };
	}

	// one box of a nine-box chest: the item the client dealt must be one of the chest's (the battle's drop rows, or
	// row 100001's soul counts for a soul-shop chest); from the fourth open on it takes a key. A pet not yet owned
	// joins the account; one already owned comes as its count of souls 2100001.
	CMD_RES_BASIC cmd_4006(cmd_req_4006 req)
	{
		ServerAccount a = user(req.user_id);
		BattleInfo b = BattleInfo.getItem(req.battle_id);
		List<string> rows = new List<string>();
		if (b != null) {
			foreach (string id in new string[] { b.drop01_id, b.drop02_id }) {
				KaibaoxiangInfo row = id == "" ? null : KaibaoxiangInfo.getItem(int.Parse(id));
				if (row != null) rows.AddRange(new string[] { row.baoxiang1, row.baoxiang2, row.baoxiang3 });
			}
		}
		else if (req.battle_id == req.item_id) {
			KaibaoxiangInfo hun = KaibaoxiangInfo.getItem(100001);
			foreach (string n in (hun.baoxiang1 + "," + hun.baoxiang2 + "," + hun.baoxiang3).Split(',')) rows.Add(req.item_id + "," + n);
		}
		if (req.index < 0 || req.index > 8 || !goods(string.Join(";", rows)).Exists(g => g.item_id == req.item_id && g.item_num == req.item_num)) {
			throw new Refused(err_refused);
		}
		if (req.index >= 3) take(a, req.key_id, 1, req.key_id == 2400002 ? 1181 : 1180);
		cmd_res_4006 res = new cmd_res_4006 { index = req.index, click_box_pos = req.click_box_pos,
			get_good = new NumGoods { item_id = req.item_id, item_num = req.item_num } };
		Pet_baseInfo pet = Pet_baseInfo.getItem(req.item_id);
		if (pet != null && a.pets.Exists(p => p.pet_id == pet.id)) {
			give(a, config.pet_update_star_need_id, req.item_num);
		}
		else if (pet != null) {
			res.petdata = add_pet(a, pet.id);
		}
		else {
			give(a, req.item_id, req.item_num);
		}
		res.key_goods = new NumGoods { item_id = req.key_id, item_num = have(a, req.key_id) };
		return res;
	}

	// the console's `set USER_ID stars BATTLE,STAR;...`: the stars of one chapter (found from its first battle), as if won
	string set_stars(ServerAccount a, string value)
	{
		BattleInfo b = BattleInfo.getItem(goods(value)[0].item_id);
		fuben_data(a, b.chap_id, b.jingying).stars_string = value;
		return "account " + a.base_data.id + ": chapter " + b.chap_id + (b.jingying == 1 ? " elite" : "") + " stars " + value;
	}
}
