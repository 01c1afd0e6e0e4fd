// Stand-in for the game's server, the new-player guide (issue 16): the steps themselves are kept by 1031 and sent in
// 1006 (GameServer.cs). The gacha step (4005109) deals the guide's pets: while the account has not done it, the first
// single draw of each kind brings the pet PanelChouKa waits for (4600003 from the gold draw, then 4600004 from the
// diamond draw), as a new pet, or as its souls when the account has it.
using System;

public partial class GameServer
{
	bool guide_draw(ServerAccount a, cmd_res_1028 res)
	{
		ChouKaData d = res.chouka_data;
		if (Array.IndexOf(a.user.xinshou.Split(','), "4005109") >= 0 || d.chouka_num != 1) return false;
		Pet_baseInfo info = Pet_baseInfo.getItem(d.chouka_type == 2 ? 4600003 : 4600004);
		if (!a.pets.Exists(p => p.pet_id == info.id)) {
			res.petdata = add_pet(a, info.id);
			return true;
		}
		res.petdata = new PetData { pet_id = info.id, pet_level = 1, star = info.star, skill_level = 1 };
		give(a, info.zhaohuan_id, info.zhaohuan_num);
		res.get_goods = new NumGoods { item_id = info.zhaohuan_id, item_num = info.zhaohuan_num };
		return true;
	}
}
