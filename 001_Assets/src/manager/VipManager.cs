/*
 * Holds static recharge state shared by the VIP and gift-pack panels, and maps a VIP level to its
 * VipInfo row. Row ids start at 4001 for level 0.
 */
using UnityEngine;
using cmd;


public class VipManager : MonoBehaviour
{
    public static bool init_bool;
    public static bool panel_mode_chongzhi;

    public static bool chongzhi_403=false;

    /// <summary>
    /// This is the recharge row id of the latest pay call. The panels send it with ext in request
    /// 9008.
    /// </summary>
    public static int chongzhi_xml_id;

    public static string ext=string.Empty;

    /// <summary>
    /// Level 3 reads row 4004. The level is not range-checked.
    /// </summary>
    public static VipInfo get_info_by_vip_level(int level)
    {
        return VipInfo.getItem(4001 + level);
    }

    public static VipInfo get_info_by_my_vip_level()
    {
        return VipInfo.getItem(4001 + UserInfoManager.base_info.vip);
    }

    public static void load_xml()
    {
        print(1);
        xmlMng.load_chongzhi_xml();
        if (!init_bool)
        {
            init_bool = true;
        }
    }

    static void cmd_res(CMD_RES_BASIC cmd)
    {
        print("========ShopManager++++++cmd_res===" + cmd.cmdid);
        switch (cmd.cmdid)
        {
            case 5001:
                break;
            case 5002:
                break;
        }
    }
}
