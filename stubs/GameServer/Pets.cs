// Stand-in for the game's PHP server, pets: feeding, summoning and buying pets, equipment, breakthrough, star-up, the
// soul shop's refresh and the skill level, each computed from the account's pets and bag with the game's own tables.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public const int err_no_souls = 1190, err_pet_level = 1191;   // Error_tip "兽魂不足", "宠物等级不足，无法装备"

	PetData pet(ServerAccount a, int key_id)
	{
		PetData p = a.pets.Find(x => x.id == key_id);
		if (p == null) throw new Refused(err_refused);
		return p;
	}

	// feed: the food's food_exp each, exp kept at Pet_expInfo(4200000 + player level).total, level by the game's rule
	// (PetManager.get_pet_level_by_exp) but not above the player's; a pet already full refuses (1063), no food 1058
	CMD_RES_BASIC cmd_1012(cmd_req_1012 req)
	{
		ServerAccount a = refreshed(user(req.user_id));
		PetData p = pet(a, req.pet_key_id);
		Item_goodsInfo food = Item_goodsInfo.getItem(req.food_id);
		if (food == null || food.food_exp <= 0 || req.food_num <= 0) throw new Refused(err_refused);
		int cap = Pet_expInfo.getItem(4200000 + a.user.user_level).total;
		if (p.pet_exp >= cap) throw new Refused(1063);
		take(a, req.food_id, req.food_num, 1058);
		p.pet_exp = Math.Min(cap, p.pet_exp + food.food_exp * req.food_num);
		p.pet_level = Math.Min(a.user.user_level, PetManager.get_pet_level_by_exp(p.pet_exp, p.pet_level));
		return new cmd_res_1012 { petdata = p, numgoods = new NumGoods { item_id = req.food_id, item_num = have(a, req.food_id) } };
	}

	// summon from souls: zhaohuan_num of its zhaohuan_id
	CMD_RES_BASIC cmd_1013(cmd_req_1013 req)
	{
		ServerAccount a = user(req.user_id);
		Pet_baseInfo info = Pet_baseInfo.getItem(req.pet_id);
		if (info == null || info.zhaohuan_id == 0) throw new Refused(err_refused);
		if (a.pets.Exists(x => x.pet_id == req.pet_id)) throw new Refused(1186);
		take(a, info.zhaohuan_id, info.zhaohuan_num, err_no_souls);
		PetData p = add_pet(a, req.pet_id);
		return new cmd_res_1013 { numgoods = new NumGoods { item_id = info.zhaohuan_id, item_num = have(a, info.zhaohuan_id) }, petdata = p };
	}

	// the soul shop's buy: the card shows zhaohuan_num diamonds as the price
	CMD_RES_BASIC cmd_1033(cmd_req_1033 req)
	{
		ServerAccount a = user(req.user_id);
		Pet_baseInfo info = Pet_baseInfo.getItem(req.pet_id);
		if (info == null) throw new Refused(err_refused);
		if (a.pets.Exists(x => x.pet_id == req.pet_id)) throw new Refused(1186);
		take(a, 1, info.zhaohuan_num, 1087);
		return new cmd_res_1033 { petdata = add_pet(a, req.pet_id), money_data = money(a) };
	}

	// equip slot item_pos (0 hp, 1 dmg, 2 def, 3 spd) with that slot's item of the pet's quality, from the bag
	CMD_RES_BASIC cmd_4001(cmd_req_4001 req)
	{
		ServerAccount a = user(req.user_id);
		PetData p = pet(a, req.pet_key_id);
		if (req.item_pos < 0 || req.item_pos > 3 || BagManager.get_tupo_need_goods(p.pet_id, p.quality)[req.item_pos] != req.item_id) throw new Refused(err_refused);
		if (p.pet_level < Item_goodsInfo.getItem(req.item_id).level_limit) throw new Refused(err_pet_level);
		take(a, req.item_id, 1, err_refused);
		if (req.item_pos == 0) p.item_hp = req.item_id;
		else if (req.item_pos == 1) p.item_dmg = req.item_id;
		else if (req.item_pos == 2) p.item_def = req.item_id;
		else p.item_spd = req.item_id;
		return new cmd_res_4001 { pet_info = p, item_pos = req.item_pos, item_id = req.item_id };
	}

	// combine one item from its compose materials, for PanelZhuangBei's gold by scale (500 .. 4000)
	CMD_RES_BASIC cmd_4002(cmd_req_4002 req)
	{
		ServerAccount a = user(req.user_id);
		Item_goodsInfo item = Item_goodsInfo.getItem(req.item_id);
		if (item == null || item.compose == string.Empty) throw new Refused(err_refused);
		int[] gold = { 500, 1000, 2000, 3000, 4000 };
		int cost = gold[Math.Clamp(item.scale - 1, 0, gold.Length - 1)];
		List<NumGoods> need = goods(item.compose);
		if (need.Exists(g => have(a, g.item_id) < g.item_num)) throw new Refused(1001);
		take(a, UserInfoManager.gold_id, cost, 1150);
		foreach (NumGoods g in need) take(a, g.item_id, g.item_num, 1001);
		give(a, req.item_id, 1);
		return new cmd_res_4002 { item_id = req.item_id, money_data = money(a) };
	}

	// breakthrough: the four items of its quality worn, quality + 1 (up to 9); they stay on (and count) until the next
	// quality's four replace them one by one
	CMD_RES_BASIC cmd_4003(cmd_req_4003 req)
	{
		ServerAccount a = user(req.user_id);
		PetData p = pet(a, req.pet_key_id);
		List<int> need = BagManager.get_tupo_need_goods(p.pet_id, p.quality);
		if (p.quality >= 9 || p.item_hp != need[0] || p.item_dmg != need[1] || p.item_def != need[2] || p.item_spd != need[3]) throw new Refused(err_refused);
		p.quality++;
		return new cmd_res_4003 { pet_info = p };
	}

	// star-up: Pet_shengxingInfo of its star costs shouhun souls (config.pet_update_star_need_id) and jinbi gold
	CMD_RES_BASIC cmd_4004(cmd_req_4004 req)
	{
		ServerAccount a = user(req.user_id);
		PetData p = pet(a, req.pet_key_id);
		Pet_shengxingInfo row = Pet_shengxingInfo.getItems().Find(s => s.star_level == p.star);
		if (row == null) throw new Refused(err_refused);
		int soul = config.pet_update_star_need_id;
		if (have(a, soul) < row.shouhun) throw new Refused(err_no_souls);
		take(a, UserInfoManager.gold_id, row.jinbi, 1150);
		take(a, soul, row.shouhun, err_no_souls);
		p.star++;
		return new cmd_res_4004 { money_data = money(a), numgood = new NumGoods { item_id = soul, item_num = have(a, soul) }, pet_info = p };
	}

	// the soul shop's new cards: XiaohaoInfo(5009) diamonds
	CMD_RES_BASIC cmd_4007(cmd_req_4007 req)
	{
		ServerAccount a = user(req.user_id);
		take(a, 1, int.Parse(XiaohaoInfo.getItem(5009).xiaohao_cishu), 1087);
		return new cmd_res_4007 { money_data = money(a) };
	}

	// skill level + 1: one skill book and Skill_xiaohaoInfo(3000 + skill level) gold, not above the pet's level (1092)
	CMD_RES_BASIC cmd_8001(cmd_req_8001 req)
	{
		ServerAccount a = user(req.user_id);
		PetData p = pet(a, req.pet_key_id);
		if (p.skill_level >= p.pet_level) throw new Refused(1092);
		if (have(a, config.skill_book_id) < 1) throw new Refused(err_refused);
		take(a, UserInfoManager.gold_id, Skill_xiaohaoInfo.getItem(3000 + p.skill_level).jinbi_xiaohao, 1150);
		take(a, config.skill_book_id, 1, err_refused);
		p.skill_level++;
		a.user.zhanli += UserInfoManager.get_zhanli_from_pet(p.pet_id);
		return new cmd_res_8001 { money_data = money(a), petdata = p };
	}

	// the console's `give USER_ID ITEM_ID NUM`: items or money into an account, as the GM panel adds them
	public string give_item(int id, int item_id, int num)
	{
		lock (this) {
			ServerAccount a = account(id);
			if (a == null) return "no account " + id;
			give(a, item_id, num);
			return "account " + id + ": " + item_id + " = " + have(a, item_id);
		}
	}
}
