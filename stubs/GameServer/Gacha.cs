// Stand-in for the game's PHP server, the UFO draw (issue 9): 1027 the two draws' free timers, 1028 one draw, 1029 ten.
// Type 1 is the diamond draw (Chouka_baseInfo 801, free every 172800 s), type 2 the gold draw (802, free every 600 s,
// five free a day). A paid single costs cost·dazhe/100, a ten cost·dazhe/10. A roll picks a group of the row's pool by
// the zong_bfb weights (pet, zhaohuan_id, zhuangbei, jinbi_daoju, shiwu, daoju, each "id,n;id,n"), then one entry of
// it. A ten holds at most one pet, and one for sure when shichou_bide is set. A pet the account owns comes back with
// user_id 0 and as its souls: zhaohuan_num of its zhaohuan_id.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	CMD_RES_BASIC cmd_1027(cmd_req_1027 req)
	{
		ServerAccount a = user(req.user_id);
		return new cmd_res_1027 { data = new List<ChouKaData> { chouka(a, 1), chouka(a, 2) } };
	}

	CMD_RES_BASIC cmd_1028(cmd_req_1028 req)
	{
		ServerAccount a = user(req.user_id);
		ChouKaData d = chouka(a, req.chouka_type);
		cmd_res_1028 res = new cmd_res_1028 { chouka_data = d };
		bool gold = d.chouka_type == 2;
		if (req.is_free == 1 && now() >= d.chouka_time + (gold ? 600 : 172800) && (!gold || d.chouka_free_gold_num < 5)) {
			d.chouka_time = (int)now();
			if (gold) d.chouka_free_gold_num++;
		} else {
			res.money_data = pay(a, d.chouka_type, 100);
		}
		d.chouka_num++;
		if (!guide_draw(a, res)) res.get_goods = roll(a, d.chouka_type, true, false, ref res.petdata);
		return res;
	}

	CMD_RES_BASIC cmd_1029(cmd_req_1029 req)
	{
		ServerAccount a = user(req.user_id);
		ChouKaData d = chouka(a, req.chouka_type);
		cmd_res_1029 res = new cmd_res_1029 { chouka_data = d, get_goods = new List<NumGoods>() };
		pay(a, d.chouka_type, 10);
		Chouka_baseInfo row = Chouka_baseInfo.getItem(800 + d.chouka_type);
		bool bide = row.shichou_bide > 0 && row.pet != "";
		for (int i = 0; i < 10; i++) {
			NumGoods g = roll(a, d.chouka_type, res.petdata == null, bide && i == 9 && res.petdata == null, ref res.petdata);
			if (g != null) res.get_goods.Add(g);
		}
		d.chouka_num += 10;
		d.chouka_ten++;
		res.money_data = money(a);
		return res;
	}

	// the account's data of a draw type; the gold draw's free count starts again each day
	ChouKaData chouka(ServerAccount a, int type)
	{
		if (type != 1 && type != 2) throw new Refused(err_refused);
		ChouKaData d = a.chouka[type - 1];
		d.user_id = a.base_data.id;
		d.chouka_type = type;
		if (type == 2 && a.chouka_day != day()) d.chouka_free_gold_num = 0;
		if (type == 2) a.chouka_day = day();
		return d;
	}

	// the price of a draw (div 100 a single, 10 a ten) in diamonds or gold; the money left before the prize
	MoneyData pay(ServerAccount a, int type, int div)
	{
		Chouka_baseInfo row = Chouka_baseInfo.getItem(800 + type);
		take(a, type == 1 ? 1 : UserInfoManager.gold_id, row.cost * row.dazhe / div, type == 1 ? 1087 : 1150);
		return money(a);
	}

	// one prize, given to the account: the goods it adds, or null for a new pet (then in pet)
	NumGoods roll(ServerAccount a, int type, bool pets, bool only_pets, ref PetData pet)
	{
		Chouka_baseInfo row = Chouka_baseInfo.getItem(800 + type);
		string[] groups = { row.pet, row.zhaohuan_id, row.zhuangbei, row.jinbi_daoju, row.shiwu, row.daoju };
		int group = 0;
		if (!only_pets) {
			string[] bfb = row.zong_bfb.Split(',');
			int[] weight = new int[groups.Length];
			for (int i = 0; i < groups.Length; i++) {
				weight[i] = groups[i] != "" && (i > 0 || pets) && i < bfb.Length ? int.Parse(bfb[i]) : 0;
			}
			group = pick(weight);
		}
		List<NumGoods> pool = goods(groups[group]);
		NumGoods prize = pool[random.Next(pool.Count)];
		if (group > 0) {
			give(a, prize.item_id, prize.item_num);
			return new NumGoods { item_id = prize.item_id, item_num = prize.item_num };
		}
		return deal_pet(a, Pet_baseInfo.getItem(prize.item_id), ref pet);
	}

	// a prize pet: a new one joins the account (null back); one it owns comes as its souls (back), shown with user_id 0
	NumGoods deal_pet(ServerAccount a, Pet_baseInfo info, ref PetData pet)
	{
		if (!a.pets.Exists(p => p.pet_id == info.id)) {
			pet = add_pet(a, info.id);
			return null;
		}
		pet = new PetData { pet_id = info.id, user_id = 0, pet_level = 1, star = info.star, skill_level = 1 };
		give(a, info.zhaohuan_id, info.zhaohuan_num);
		return new NumGoods { item_id = info.zhaohuan_id, item_num = info.zhaohuan_num };
	}
}

public partial class ServerAccount
{
	public ChouKaData[] chouka = { new ChouKaData(), new ChouKaData() };   // the diamond draw, the gold draw
	public int chouka_day;                                                 // day (yyyymmdd) of chouka_free_gold_num
}
