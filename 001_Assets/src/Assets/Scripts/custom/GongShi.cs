using UnityEngine;

//the game's formulas: player level from exp, pet stats, element advantage, skill values
public class GongShi
{
	//Role_expInfo(4200300+L).total = exp needed to pass level L (the rule of PetManager.get_pet_level_by_exp)
	public static int get_user_level_by_exp(int exp)
	{
		int lv = 1;
		for (int i = 1; i < config.max_user_level; i++) {
			Role_expInfo item = Role_expInfo.getItem(4200300 + i);
			if (item == null || exp < item.total) {
				break;
			}
			lv = i + 1;
		}
		return lv;
	}

	//exp gained inside the current level
	public static int get_current_level_exp()
	{
		Role_expInfo prev = Role_expInfo.getItem(4200299 + UserInfoManager.base_info.user_level);
		return UserInfoManager.base_info.exp - (prev == null ? 0 : prev.total);
	}

	//base + growth per level; growth = jc/100 raised by star_rate% a star above the first (as PanelSimpleInfo shows it)
	static float stat(int basic, int jc, Pet_baseInfo info, int lv, int star)
	{
		return basic + (lv - 1) * jc / 100f * (1 + (star - 1) * info.star_rate * 0.01f);
	}

	public static float get_total_hp_pc(Pet_baseInfo info, int lv, int star)
	{
		return stat(info.hp, info.hp_jc, info, lv, star);
	}

	public static float get_total_dmg_pc(Pet_baseInfo info, int lv, int star)
	{
		return stat(info.dmg, info.dmg_jc, info, lv, star);
	}

	public static float get_total_def_pc(Pet_baseInfo info, int lv, int star)
	{
		return stat(info.def, info.def_jc, info, lv, star);
	}

	public static float get_total_spd_pc(Pet_baseInfo info, int lv, int star)
	{
		return stat(info.spd, info.spd_jc, info, lv, star);
	}

	//0 hp, 1 dmg, 2 def, 3 spd: the stat of the equipped item slots
	static int item_stat(Item_goodsInfo item, int which)
	{
		if (item == null) {
			return 0;
		}
		int[] arr = new int[]{item.hp, item.dmg, item.def, item.spd};
		return arr[which];
	}

	//an owned pet: level and star growth, its four equipped items, then the fate bonus of the formation
	static int total(OnePetInfo pet, int which)
	{
		PetData d = pet.data;
		Pet_baseInfo info = pet.info;
		int[] basic = new int[]{info.hp, info.dmg, info.def, info.spd};
		int[] jc = new int[]{info.hp_jc, info.dmg_jc, info.def_jc, info.spd_jc};
		float s = stat(basic[which], jc[which], info, d.pet_level, d.star);
		int[] items = new int[]{d.item_hp, d.item_dmg, d.item_def, d.item_spd};
		for (int i = 0; i < 4; i++) {
			if (items[i] != 0) {
				s += item_stat(Item_goodsInfo.getItem(items[i]), which);
			}
		}
		Pet_yuanfenInfo yf = UserInfoManager.yuanfen_dict == null ? null : UserInfoManager.get_yuanfen_by_pet_id(pet.pet_id);
		if (yf != null) {
			int[] per = new int[]{yf.hp_per, yf.dmg_per, yf.def_per, yf.spd_per};
			int[] fix = new int[]{yf.hp_fix, yf.dmg_fix, yf.def_fix, yf.spd_fix};
			s = s * (100 + per[which]) / 100f + fix[which];
		}
		return (int)s;
	}

	public static int get_total_hp(OnePetInfo pet)
	{
		return total(pet, 0);
	}

	public static int get_total_dmg(OnePetInfo pet)
	{
		return total(pet, 1);
	}

	public static int get_total_def(OnePetInfo pet)
	{
		return total(pet, 2);
	}

	public static int get_total_spd(OnePetInfo pet)
	{
		return total(pet, 3);
	}

	//types 1 fire, 2 wood, 3 water, 4 light, 5 dark: fire>wood>water>fire, light and dark beat each other
	//0 even, 1 the attacker has the advantage, 2 the disadvantage (PetAction.kezhi_dmg_arr 100/150/50)
	public static int kezhi_type(int atk, int def)
	{
		if (atk >= 1 && atk <= 3 && def >= 1 && def <= 3) {
			if (def == atk % 3 + 1) {
				return 1;
			}
			if (atk == def % 3 + 1) {
				return 2;
			}
		}
		if ((atk == 4 && def == 5) || (atk == 5 && def == 4)) {
			return 1;
		}
		return 0;
	}

	//skill values grow by *_rate each skill level above 1 (PetAction.skill_4); a computer pet's skill level is the battle's pet level
	static int skill_value(OnePetInfo pet, bool is_computer, int which)
	{
		Pet_skillInfo ps = Pet_skillInfo.getItem(pet.info.skill_act);
		if (ps == null) {
			return 0;
		}
		int lv = is_computer ? FightManager.battleinfo.pet_level : pet.data.skill_level;
		int[] basic = new int[]{ps.dmg, ps.dmg_fix, ps.dmg_buff};
		int[] rate = new int[]{ps.dmg_rate, ps.dmg_fix_rate, ps.dmg_buff_rate};
		return basic[which] + (lv - 1) * rate[which];
	}

	//percent of the attack
	public static int get_skill_dmg_xishu(OnePetInfo pet, bool is_computer)
	{
		return skill_value(pet, is_computer, 0);
	}

	//flat damage added
	public static int get_skill_dmg_fix_xishu(OnePetInfo pet, bool is_computer)
	{
		return skill_value(pet, is_computer, 1);
	}

	//hp healed or taken
	public static int get_dmg_buff_xishu(OnePetInfo pet, bool is_computer)
	{
		return skill_value(pet, is_computer, 2);
	}
}
