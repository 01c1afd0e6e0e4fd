// The fight board's commands (issue 11): entering a battle takes its stamina (3001), a win grants the battle's exp, gold and
// nine drops with 1-3 stars by the steps left (3002), the dungeon's stars are kept (3006), a loss is recorded (3011), five
// steps are bought for diamonds during a battle (5006), and a win's record keeps the losses before it (7008).
using System;
using System.Collections.Generic;

public partial class GameServer
{
	BattleInfo battle(int id)
	{
		BattleInfo b = BattleInfo.getItem(id);
		if (b == null) throw new Refused(err_refused);
		return b;
	}

	// dungeon battles cost 6 stamina, elite ones 12 (trials and the boss take their keys on the client)
	public static int tili_cost(BattleInfo b)
	{
		if (b.chap_id >= 10000) return 0;
		return b.jingying == 1 ? FubenManager.hard_mode_tili_cost : FubenManager.normal_mode_tili_cost;
	}

	// stars by the steps left: fewer than 2 one, 2-3 two, 4 or more three
	public static int star_by_steps(int remain_step)
	{
		if (remain_step < 2) return 1;
		return remain_step >= 4 ? 3 : 2;
	}

	// the nine goods of a battle's chest (its drop01_id KaibaoxiangInfo row, three boxes of three)
	public static List<NumGoods> nine_drops(BattleInfo b)
	{
		KaibaoxiangInfo k = KaibaoxiangInfo.getItem(int.Parse(b.drop01_id));
		return goods(k.baoxiang1 + ";" + k.baoxiang2 + ";" + k.baoxiang3);
	}

	CMD_RES_BASIC cmd_3001(cmd_req_3001 req)
	{
		ServerAccount a = refreshed(user(req.user_id));
		BattleInfo b = battle(req.battle_id);
		int cost = tili_cost(b);
		if (a.user.tili < cost) throw new Refused(err_no_tili);
		keyed_battle(a, b);
		a.user.tili -= cost;
		a.fight_battle = b.id;
		return new cmd_res_3001 { battle_id = b.id, cost_tili = cost, daily_data = daily(a) };
	}

	// only the battle entered can be won, once
	CMD_RES_BASIC cmd_3002(cmd_req_3002 req)
	{
		ServerAccount a = user(req.user_id);
		BattleInfo b = battle(req.battle_id);
		if (a.fight_battle != b.id) throw new Refused(err_refused);
		a.fight_battle = 0;
		List<NumGoods> drops = nine_drops(b);
		give(a, drops);
		give(a, UserInfoManager.gold_id, b.money01);
		give(a, 3, b.exp01);
		LevelInfoData levelinfo = new LevelInfoData { user_level = a.user.user_level, exp = a.user.exp, tili = a.user.tili };
		bool drop02 = KaibaoxiangInfo.getItem(int.Parse(b.drop01_id)).type == 4;
		return new cmd_res_3002 { get_goods = drops, get_gold = b.money01, levelinfo = levelinfo,
			star = star_by_steps(req.remain_step), is_drop02 = drop02, daily_data = daily(a) };
	}

	// a chapter's stars "battle,star;...": a battle keeps its best
	CMD_RES_BASIC cmd_3006(cmd_req_3006 req)
	{
		ServerAccount a = user(req.user_id);
		FubenData fd = fuben_data(a, req.chap_id, req.jingying);
		List<string> stars = new List<string>(fd.stars_string.Split(';', StringSplitOptions.RemoveEmptyEntries));
		int k = stars.FindIndex(s => s.Split(',')[0] == req.fuben_small + "");
		int star = Math.Min(3, req.fuben_star);
		if (k < 0) stars.Add(req.fuben_small + "," + star);
		else stars[k] = req.fuben_small + "," + Math.Max(star, int.Parse(stars[k].Split(',')[1]));
		fd.stars_string = string.Join(";", stars);
		fd.battle_time = (int)now();
		return new cmd_res_3006 { fubendata = fd };
	}

	CMD_RES_BASIC cmd_3011(cmd_req_3011 req)
	{
		ServerAccount a = user(req.user_id);
		a.fight_battle = 0;
		boss_lost(a, req.battle_id);
		int n;
		a.fight_losses.TryGetValue(req.battle_id, out n);
		a.fight_losses[req.battle_id] = n + 1;
		return new CMD_RES_BASIC();
	}

	// five steps, for the XiaohaoInfo row's diamonds, while the battle is on
	CMD_RES_BASIC cmd_5006(cmd_req_5006 req)
	{
		ServerAccount a = user(req.user_id);
		if (a.fight_battle != req.battle_id) throw new Refused(err_refused);
		take(a, 1, int.Parse(XiaohaoInfo.getItem(PanelBuyStep.xiaohao_id).xiaohao_cishu), 1087);
		return new cmd_res_5006 { money_data = money(a) };
	}

	// type 10: a battle won after num losses
	CMD_RES_BASIC cmd_7008(cmd_req_7008 req)
	{
		ServerAccount a = user(req.user_id);
		a.fight_records.Add(req.type + "," + req.level_id + "," + req.num);
		return new CMD_RES_BASIC();
	}
}

public partial class ServerAccount
{
	public int fight_battle;                                             // the battle entered (3001) and not yet over
	public Dictionary<int, int> fight_losses = new Dictionary<int, int>(); // battle id -> battles lost (3011)
	public List<string> fight_records = new List<string>();              // "type,battle,losses before" (7008)
}
