/*
 * Static hub for shop server responses. init subscribes cmd_res once, guarded by init_bool, and
 * setnull unsubscribes and clears the guard so init can subscribe again. Response 5001 is kept in
 * res5001. Response 5002 shows the bought goods, updates money and publishes event_shop_buy_result
 * with the item id.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;

public class ShopManager : MonoBehaviour
{
    public static int shop_id;

    public static bool show_tuzi;

    public static cmd_res_5001 res5001;

    static bool init_bool;
    public static void init()
    {
        if (init_bool == false)
        {
            init_bool = true;
            PhpManager.publisher.OnPublish += new Publisher.PublishEventHander(cmd_res);
        }
    }

    public static void setnull()
    {
        init_bool = false;

        PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
    }

    static void cmd_res(CMD_RES_BASIC cmd)
    {
        print("========ShopManager++++++cmd_res===" + cmd.cmdid);
        switch (cmd.cmdid)
        {
            case 5001:
                // Only the latest 5001 response is kept; each new one replaces the last.
                res5001 = (cmd_res_5001)cmd;

                break;
            case 5002:

                cmd_res_5002 c5002 = (cmd_res_5002)cmd;

                Alert.show_reward(string.Empty, c5002.buy_good);

                UserInfoManager.update_money(c5002.money_data);

                OtherEvent.owner.publish(new EventData("event_shop_buy_result", c5002.buy_good.item_id));

                break;
        }
    }


    /// <summary>
    /// Linear scan by res_id that returns the first match, or null when no row has that goods id.
    /// </summary>
    public static ShangdianInfo get_info_by_goods_id(int id)
    {
        List<ShangdianInfo> arr = ShangdianInfo.getItems();

        for (int i = 0; i < arr.Count; i++)
        {
            if (arr[i].res_id == id)
            {
                return arr[i];
            }
        }

        return null;
    }
}
