// Stand-in for the game's PHP server, rankings and likes (issue 15): the four ranking lists (8003 power, 9001 level,
// 8002 recharge, 8004 furthest battle), a like (9002) and a player's team (4005), from the accounts the server holds.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
	public int zan_tili = 2;                         // stamina a like gives the liker

	CMD_RES_BASIC cmd_8003(cmd_req_8003 req)
	{
		user(req.user_id);
		return new cmd_res_8003 { zandata = ranking<ZhanliData>(a => a.user.zhanli) };
	}

	CMD_RES_BASIC cmd_9001(cmd_req_9001 req)
	{
		user(req.user_id);
		return new cmd_res_9001 { zandata = ranking<ZanData>(a => a.user.exp) };
	}

	CMD_RES_BASIC cmd_8002(cmd_req_8002 req)
	{
		user(req.user_id);
		return new cmd_res_8002 { zandata = ranking<ChongzhiRankData>(a => a.user.diamond_chongzhi) };
	}

	CMD_RES_BASIC cmd_8004(cmd_req_8004 req)
	{
		user(req.user_id);
		return new cmd_res_8004 { zandata = ranking<FarestLevelData>(fighting) };
	}

	// every account, highest figure first (the earlier account first on a tie), as the row class of its tab:
	// the account's UserData fields plus its like count and furthest battle
	List<T> ranking<T>(Func<ServerAccount, int> figure)
	{
		List<ServerAccount> all = new List<ServerAccount>(accounts);
		all.Sort((x, y) => figure(x) != figure(y) ? figure(y).CompareTo(figure(x)) : x.base_data.id.CompareTo(y.base_data.id));
		return all.ConvertAll(a => {
			JObject row = JObject.FromObject(refreshed(a).user);
			row["zan"] = a.zan;
			row["fighting"] = fighting(a);
			return row.ToObject<T>();
		});
	}

	// the furthest normal dungeon battle won: the highest battle id with a star in the chapters' "battle,star;..." lists
	static int fighting(ServerAccount a)
	{
		int best = 0;
		foreach (FubenData f in a.fuben) {
			if (f.jingying != 0 || f.chap_id >= 10000) continue;
			foreach (NumGoods b in goods(f.stars_string)) {
				if (b.item_num > 0) best = Math.Max(best, b.item_id);
			}
		}
		return best;
	}

	// a like: the player's like count +1 and stamina to the liker, once per player a day (1088 after that)
	CMD_RES_BASIC cmd_9002(cmd_req_9002 req)
	{
		ServerAccount a = user(req.user_id), to = user(req.zan_user_id);
		int last;
		if (a.zan_days.TryGetValue(req.zan_user_id, out last) && last == day()) throw new Refused(1088);
		a.zan_days[req.zan_user_id] = day();
		to.zan++;
		give(a, 4, zan_tili);
		return new cmd_res_9002 { tili = zan_tili, zan_user_id = req.zan_user_id };
	}

	// a player's team: the pets standing in the formation's slots
	CMD_RES_BASIC cmd_4005(cmd_req_4005 req)
	{
		user(req.user_id);
		ServerAccount b = user(req.get_user_id);
		List<PetData> team = new List<PetData>();
		foreach (string slot in b.user.zhengxing.Split(',')) {
			PetData p = b.pets.Find(x => x.pet_id + "" == slot);
			if (p != null) team.Add(p);
		}
		return new cmd_res_4005 { pets_infos = team };
	}
}

public partial class ServerAccount
{
	public int zan;                                             // likes this player has been given
	public Dictionary<int, int> zan_days = new Dictionary<int, int>();   // liked player id -> day (yyyymmdd) of the last like
}
