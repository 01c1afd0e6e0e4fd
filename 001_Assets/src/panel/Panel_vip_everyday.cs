/*
 * Lists daily VIP gifts for the player's VIP level and up to three higher levels, capped below
 * level 7. Each row shows that level's day_zengsong rewards as icons. Only the player's own level
 * gets a claim button, which is hidden once DailyManager reports today's gift taken. Claiming
 * sends request 5007. Its response adds the rewards to the bag, updates daily data, publishes
 * "event_vip_daily_reward" and shows the rewards. Back publishes "event_show_zhuye_pets" before
 * closing.
 */
using System.Collections.Generic;
using UnityEngine;
using cmd;
using Proj;

public class PanelVipEveryDay:MonoBehaviour
{
    Transform mc;
    List<int> arr;
    List<List<int>> arr_day;
    Transform Panel_level;
    string[] days;
    void Start()
    {
        mc = transform.Find("mc_bottom").Find("mc");

        Panel_level = mc.Find("Panel_level");
        
        UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;

        init();
        Proj.PhpManager.publisher.OnPublish += cmd_res;
    }
    void OnDestroy()
    {
        Proj.PhpManager.publisher.OnPublish -= cmd_res;
    }
    /// <summary>
    /// The handler is static but subscribed only while a panel exists. The cast assumes that every
    /// 5007 response is a cmd_res_5007.
    /// </summary>
    static void cmd_res(CMD_RES_BASIC cmd)
    {
        print("========PanelVipEveryDay++++++cmd_res===" + cmd.cmdid);
        switch (cmd.cmdid)
        {
            case 5007:
                cmd_res_5007 a = cmd as cmd_res_5007;
                List<NumGoods> reward = BagManager.update_item_by_string(a.reward);
                DailyManager.update_daily_data(a.daily_data);

                RedEvent.owner.publish(new EventData("event_vip_daily_reward", null));

                Alert.show_rewards(string.Empty, reward);
                break;
        }
    }
    void init()
    {
        int LEVEL = UserInfoManager.base_info.vip;

        int j = 0;
        int num_show = 0;
        // Worked example: VIP 2 shows levels 2 to 5. VIP 5 is capped at 7 and shows levels 5 and
        // 6. At VIP 7 or above no row is built.
        num_show = LEVEL + 4;
        if (num_show > 7) { num_show = 7; }
        for (int i = LEVEL; i < num_show; i++)
        {
            GameObject obj = UIUtil.makeui("prefab/pre_one_vip_every");
            obj.transform.parent = Panel_level;
            // j counts built rows from 0, so rows sit at y -20, -150, -280 whatever the starting
            // level.
            obj.transform.localPosition = new Vector3(0, -130 * j-20, 0);
            obj.transform.localScale = Vector3.one;

            if (i == LEVEL)
            {
                // When already claimed, the claim button is hidden and the grey button shows 已领.
                // The click handler is still attached, but click_one checks again.
                if (DailyManager.is_already_get_vip_everyday())
                {
                    NGUITools.SetActive(obj.transform.Find("btn_get").gameObject, false);
                    UIUtil.showTxt(obj.transform.Find("btn_hui").Find("txt").gameObject, "已领");
                }

                UIEventListener.Get(obj.transform.Find("btn_get").gameObject).onClick = click_one;
            }
            else
            {
                NGUITools.SetActive(obj.transform.Find("btn_get").gameObject, false);
            }

            obj.name = string.Empty + i;

            Transform mc_icon = obj.transform.Find("mc_icon");
            // Rows use VipInfo 4001 + level, the same mapping as VipManager.get_info_by_vip_level.
            VipInfo info = VipInfo.getItem(4001 + i);
            mc_icon.localScale = Vector3.one*0.6f;
            string[] arr_day = info.day_zengsong.Split(new char[] { ';' });
            UIUtil.showTxt(obj.transform.Find("txt_vip").gameObject, "VIP " + i);
            // day_zengsong holds 'quality,count' pairs split by ';'. The icons are placed 106
            // units apart inside mc_icon, which is scaled to 0.6.
            for (int x = arr_day.Length, a = 0; a < x; a++)
            {
                string[] t = arr_day[a].Split(new char[] { ',' });
                int quality = int.Parse(t[0]);
                int num = int.Parse(t[1]);

                GameObject iconobj = BagManager.make_quality_icon(quality,mc_icon , 2, false, false);

                iconobj.transform.localPosition = new Vector3(a * 106, 0, 0);
                iconobj.transform.localScale = Vector3.one;
                UIUtil.showTxt(iconobj.transform.Find("txt").gameObject, num);
            }
            j++;
        }
    }

    /// <summary>
    /// The repeated check makes a second tap do nothing. The button is hidden and its sibling
    /// btn_hui marked claimed at once, without waiting for the 5007 response.
    /// </summary>
    void click_one(GameObject go)
    {
        if (DailyManager.is_already_get_vip_everyday())
        {
            return;
        }
        PhpManager.request(new cmd_req_5007(LoginProcess.key_id));
        NGUITools.SetActive(go, false);
        UIUtil.showTxt(go.transform.parent.Find("btn_hui").Find("txt").gameObject, "已领");
    }
    void click_back(GameObject go)
    {
        OtherEvent.owner.publish(new EventData("event_show_zhuye_pets", null));
        Destroy(gameObject);
    }
}
