using UnityEngine;

// Base of every request (cmd_req_*): its public fields are the JSON body PhpManager posts.
public class CMD_BASIC
{
	public int cmdid;

	// cmdid of the response UserInfoManager casts each case to
	public const int cmd_RES_LOAD_USERDATA = 1006;
	public const int cmd_RES_ADD_PET = 1008;
	public const int cmd_RES_LOAD_PETS = 1009;
	public const int cmd_RES_CHANGE_ZHENGXING = 1013;
	public const int cmd_RES_CONSUME_TILI = 1016;
	public const int cmd_RES_FINISH_STORY_MISSION = 1019;
	public const int cmd_RES_BATTLE_MISSION = 1020;
	public const int cmd_RES_ADD_XINSHOU_STEP = 1031;
	public const int cmd_RES_ITEM_ZHAUNGBEI_PET = 4001;
	public const int cmd_RES_ITEM_TUPO_PET = 4003;
	public const int cmd_RES_PET_JINHUA = 4004;
	public const int cmd_RES_USER_ADD_DIAMOND_GOLD = 5005;
	public const int cmd_RES_USER_BUY_GOODS = 9008;
	public const int vip_cmd_res_vip_get_gift = 100002;
	public const int vip_cmd_res_get_cash_num = 100003;
}
