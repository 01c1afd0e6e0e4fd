/*
 * Shows the levels of one chapter and gates entry behind a daily cap, a level and star check, the
 * is_already_get_vip_everyday check and a key item. init builds the level grid from the battle
 * list of ShiLianManager.shilian_chat_id and draws the one action button that fits the current
 * state. It also subscribes to server responses, so that 5005 or 5007 redraws that button. A level
 * click runs its checks in order and, if all pass, opens Panel_fuben_next; OnDestroy drops the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Message;

public class PanelShiLian : MonoBehaviour
{
    Transform mc;

    Transform Panel_level;

    int user_level;

    List<BattleInfo> arr;

    int chap_id;


    int total_times;
    int miao = 60;

    /// <summary>
    /// Daily attempt cap; both the remaining-count label and click_one compare against it.
    /// </summary>
    int max = 5;

    /// <summary>
    /// Goods id of the key item: its bag count picks the button shown, and its shop price sets the
    /// buy cost.
    /// </summary>
    int need_key_id=2400011;
    

    public void init(int _chap_id)
    {
        OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets", null));

        this.chap_id = _chap_id;

        mc = transform.Find("mc_bottom").Find("mc");

        Panel_level = mc.Find("Panel_level");

        UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;

        initpanel();

         // Removing before adding keeps a single subscription if init runs more than once on this
         // panel.
         PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
        PhpManager.publisher.OnPublish += new Publisher.PublishEventHander(cmd_res);
    }

    void cmd_res(CMD_RES_BASIC cmd)
    {
        print("========KaiBaoXiangPanel++++++cmd_res==="+cmd.cmdid);
        switch(cmd.cmdid)
        {
            case 5005:
                cmd_res_5005 c5005 = (cmd_res_5005)cmd;
            
                // The bag count is set from the bought goods before the redraw, because
                // show_btn_state reads that count.
                BagManager.update_item_num(c5005.buy_good.item_id,c5005.buy_good.item_num);
                
                show_btn_state();
                break;
            case 5007:
           
                Invoke("show_btn_state", 0.2f);
                break;
        }
    }

    void show_btn(int type)
    {
        NGUITools.SetActive(mc.Find("mc_btn_"+type).gameObject,  true  );
    }
    
   
    void click_lingqu(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_vip_everyday");
    }

    void click_buy(GameObject go)
    {
       
        PhpManager.request(new cmd_req_5005(LoginProcess.key_id,need_key_id,3));
    }
    
    /// <summary>
    /// Hides all three buttons, then shows exactly one. Button 1 shows while the VIP everyday check
    /// is false. Button 3 shows with the key count when the check is true and keys are held;
    /// otherwise button 2, the buy button, shows.
    /// </summary>
    void show_btn_state()
    {
        NGUITools.SetActive(mc.Find("mc_btn_1").gameObject, false);
        NGUITools.SetActive(mc.Find("mc_btn_2").gameObject, false);
        NGUITools.SetActive(mc.Find("mc_btn_3").gameObject, false);


        ShangdianInfo si = ShopManager.get_info_by_goods_id(need_key_id);

        // The buy cost shown is three times the shop price of the key; get_info_by_goods_id
        // returns the first shop row whose res_id matches.
        UIUtil.showTxt(mc.Find("mc_btn_2").Find("txt_money").gameObject,si.money_num*3);


        UIEventListener.Get(mc.Find("mc_btn_1").Find("btn_get").gameObject).onClick =click_lingqu;
        UIEventListener.Get(mc.Find("mc_btn_2").Find("btn_get").gameObject).onClick =click_buy;

        if (DailyManager.is_already_get_vip_everyday())
        {
            int num = BagManager.get_item_num(need_key_id);
            if (num > 0)
            {
                show_btn(3);

                UIUtil.showTxt(mc.Find("mc_btn_3").Find("txt").gameObject, num);
            }
            else
            {
                show_btn(2);
            }
        }
        else
        {
            show_btn(1);
        }
    }

    void OnDestroy()
    {
        PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
    }


    void initpanel()
    {
        show_btn_state();
        UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;

        FubenData fb_data = FubenManager.get_fuben_data_by_chap_id(chap_id, 0);
        // The daily count uses the shared chapter id, not the chap_id passed to init.
        total_times = DailyManager.get_shilian_totalnum_by_chap_id(ShiLianManager.shilian_chat_id);
        // Shows attempts left over the cap: 2 used of 5 gives 3/5.
        UIUtil.showTxt(mc.Find("txt_remain").gameObject, (max - total_times) + "/" + max);

        user_level = UserInfoManager.get_user_level();

        arr = FubenManager.get_battle_list_by_chap_id(ShiLianManager.shilian_chat_id);

        int num = arr.Count;

        print("num+++" + num);
        for (int i = 0; i < num; i++)
        {

            GameObject one = UIUtil.makeui("prefab/pre_one_shilian_one_level");
            one.transform.parent = Panel_level;
            // Two columns at x -130 and 130, with rows 170 apart starting at y 180: index 3 lands
            // at (130, 10).
            one.transform.localPosition = new Vector3(i%2==0?-130:130, 180-170*(i/2), 0);
            one.transform.localScale = Vector3.one;

            UIEventListener.Get(one).onClick = click_one;

            // The index is stored as the object name so click_one can parse it back to pick the
            // battle.
            one.name = string.Empty + i;

            if (is_lock_this_battle(i))
            {

                // The two calls differ only in the last argument, which carries the lock state.
                UIUtil.load_icon(one, "resource_svn/res/fuben/shilian/icon/" + arr[i].bossres_id, 1000, 1,true);
            }
            else
            {
                UIUtil.load_icon(one, "resource_svn/res/fuben/shilian/icon/" + arr[i].bossres_id, 1000, 1,false);
            }
            UIUtil.hideUISprite(one);

            UIUtil.showTxt(one.transform.Find("Label").gameObject, arr[i].fb_name);
        }

    }

    /// <summary>
    /// A battle is locked while the user level is below its level01_limit, or while its index is
    /// greater than the number of star records for its chapter. With 2 records, indices 0 to 2 are
    /// open and 3 onward are locked.
    /// </summary>
    bool is_lock_this_battle(int index)
    {
        if (user_level < arr[index].level01_limit)
        {
            return true;
        }

        List<OneFubenStar> star_arr = FubenManager.getFubenStars(arr[index].chap_id, 0);

        if (index > star_arr.Count)
        {
            return true;
        }

        return false;
    }

    void click_back(GameObject go)
    {
        Destroy(gameObject);
        // Returns to the chapter list by loading Panel_shilian_start after destroying this panel.
        ModuleManager.loadModule("panel/Panel_shilian_start");
    }

    void click_one(GameObject go)
    {
        // Checks run in this order, and the first that fails ends the click: daily cap, lock, VIP
        // everyday check, then key count.
        if (total_times >= max)
        {
            Alert.show(1182, string.Empty);
            return;
        }
        
        int index = int.Parse(go.name);

        if (is_lock_this_battle(index))
        {
            Alert.show(1141, string.Empty);
            return;
        }

        if (DailyManager.is_already_get_vip_everyday() == false)
        {
            // Scales button 1 up to 1.2 over 0.5 s, then back to 1 after a 0.8 s delay.
            iTween.ScaleTo(mc.Find("mc_btn_1").gameObject, iTween.Hash("time", 0.5f,"x",1.2f, "y", 1.2f));
            iTween.ScaleTo(mc.Find("mc_btn_1").gameObject, iTween.Hash("delay", 0.8f, "x", 1, "y", 1));
            return;
        }

        if (BagManager.get_item_num(need_key_id) > 0 == false)
        {
            SoundManager.playSoundByID("snd/ui/UI_wupinbuzu");
            // Plays a sound and scales button 2 to 1, then down to 0.8 after a 0.8 s delay.
            iTween.ScaleTo(mc.Find("mc_btn_2").gameObject, iTween.Hash("time", 0.5f,  "x", 1, "y", 1));
            iTween.ScaleTo(mc.Find("mc_btn_2").gameObject, iTween.Hash("delay", 0.8f,  "x", 0.8f, "y", 0.8f));
            return;
        }


        int num = BagManager.get_item_num(need_key_id);
        if (num <= 0)
        {
            Alert.show(1175, string.Empty);
            return;
        }
        GameObject go_fuben_next = ModuleManager.loadModule("Panel_fuben_next");
        FubenNext next = (FubenNext)go_fuben_next.GetComponent("FubenNext");
        // The next panel gets the battle id of the clicked level, not its grid index.
        next.init(arr[index].id);
    }
}
