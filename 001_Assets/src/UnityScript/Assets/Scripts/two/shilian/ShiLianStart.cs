/*
 * Builds a two-row chapter list and opens the level panel for the row clicked. Each row shows an
 * icon, a time text taken from a comma-separated tip string, and the chapter name of the first
 * battle of chapter 10001 + row. A click checks for user level 15 and stores the chapter id in
 * ShiLianManager.shilian_chat_id, which PanelShiLian then reads. It then replaces this panel with
 * PanelShiLian.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message;

public class ShiLianStart : MonoBehaviour
{
    Transform mc;
    List<int> arr;

    List<List<int>> arr_day;

    Transform Panel_level;

    string[] days;
    void Start()
    {
        OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets", null));

        mc = transform.Find("mc_bottom").Find("mc");

        Panel_level = mc.Find("Panel_level");

        UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;

        init();
    }

    void init()
    {
        // Tip 1139 must split into at least three comma-separated parts, or the reads below throw
        // an index error.
        days = Error_tipInfo.getItem(1139).tips.Split(',');

     
        List<string> arr_close = new List<string>();

        arr_close.Add(days[0]);
        arr_close.Add(days[1]);
        arr_close.Add(days[2]);


        int day = TimeManager.get_day();

        

        for (int i = 0; i < 2; i++)
        {
            GameObject one = UIUtil.makeui("prefab/pre_one_shilian_title");
            one.AddComponent<UIDragScrollView>();

            one.transform.parent = Panel_level;
            // Rows stack 170 units apart starting at y 180, so row 1 sits at y 10.
            one.transform.localPosition = new Vector3(0, 180 - 170 * i, 0);
            one.transform.localScale = Vector3.one;

            one.name = string.Empty + i;



            UIUtil.load_icon(one, "resource_svn/res/fuben/shilian/" + (i + 1), 1000, 1);
            UIUtil.hideUISprite(one);


            // Chapter ids are 10001 + row, and each chapter needs at least one battle for the
            // label lookup.
            List<BattleInfo> arr_t = FubenManager.get_battle_list_by_chap_id(10001 + i);

            UIUtil.showTxt(one.transform.Find("txt_time").gameObject, arr_close[i]);
            UIUtil.showTxt(one.transform.Find("Label").gameObject, BattleInfo.getItem(arr_t[0].id).chap_name);


            if (i == 2)
            {
                UIEventListener.Get(one).onClick = click_unlock; ;
            }
            else
            {
                UIEventListener.Get(one).onClick = click_one;

                

                NGUITools.SetActive(one.transform.Find("mc_lock").gameObject, false);
            }


        }
    }
    void click_unlock(GameObject go)
    {
        Alert.show(1061, string.Empty);
    }

    void click_one(GameObject go)
    {
        if (UserInfoManager.base_info.user_level < 15)
        {
            Alert.show(1122, string.Empty);
            return;
        }

        int index = int.Parse(go.name);

        int day = TimeManager.get_day();

        print(day);
        

        // The shared id must be set before PanelShiLian.init, since that panel reads it rather
        // than its argument for the battle list.
        ShiLianManager.shilian_chat_id = 10001 + index;


        GameObject go_one = ModuleManager.loadModule("panel/Panel_shilian");

        PanelShiLian shilian = (PanelShiLian)go_one.GetComponent("PanelShiLian");

        shilian.init(ShiLianManager.shilian_chat_id);

        Destroy(gameObject);

    }

    void click_back(GameObject go)
    {
        // Undoes the event_hide_zhuye_pets published in Start.
        OtherEvent.owner.publish(new EventData("event_show_zhuye_pets", null));
        Destroy(gameObject);
    }
}
