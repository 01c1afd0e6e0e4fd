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
		res.get_goods = deal_pet(a, info, ref res.petdata);
		return true;
	}
}
