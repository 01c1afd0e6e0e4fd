/*
 * Drives the main-screen HUD: the top bar with name, level, VIP, diamonds, gold, stamina and head
 * icon; the bottom row of tab buttons; and the icon panel of feature buttons. TopuiManager calls
 * init once. It caches child transforms, wires click handlers, subscribes to several static event
 * publishers and to PhpManager server responses, and starts a stamina poll; OnDestroy removes the
 * same subscriptions. Tab handlers share the static btn_state, which holds the name of the
 * highlighted tab, so a click on the current tab does nothing. Server replies arrive in cmd_res,
 * which routes them by command id to handlers that update UserInfoManager.base_info and redraw
 * labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Topui : MonoBehaviour
{
    Transform mc_down;
    Transform mc_top;
    Transform mc_btns;
    GameObject mc_pet;
    GameObject mc_bag;
    GameObject mc_task;
    GameObject mc_ranking;
    GameObject mc_home;
    GameObject mc_shop;
    /// <summary>
    /// Holds the child name under mc_btns of the highlighted tab, or empty before the first
    /// highlight. Because the field is static, its value outlives any one Topui instance.
    /// </summary>
    public static String btn_state = string.Empty;
    public void init()
    {
        // Every other method relies on the transforms cached here, so init must run before any
        // handler or public method is used.
        print("+++++++Topui+++++++Start+");
        mc_down = transform.Find("down");
        mc_top = transform.Find("top");
        panel_icon = mc_top.Find("Panel_icon");
        touxiang = mc_top.Find("touxiang"); 
        mc_btns = mc_down.Find("mc_btns");
        mc_pet = mc_btns.Find("pet").gameObject;
        mc_bag = mc_btns.Find("bag").gameObject;
        UIUtil.grayui(mc_pet);
        mc_task = mc_btns.Find("renwu").gameObject;
        mc_ranking = mc_btns.Find("paihang").gameObject;
        mc_home = mc_btns.Find("zhuye").gameObject;
        mc_shop = mc_btns.Find("shop").gameObject;
        // The key carries the day of the month, for example "renwu_red7" on the 7th. A stored 1
        // means the task tab was already opened that day (see click_task), so its red dot stays
        // hidden.
        if (SoManager.GetInt("renwu_red" + DateTime.Now.Day) == 1)
        {
            NGUITools.SetActive(mc_task.transform.Find("red_point").gameObject, false);
        }

        UIEventListener.Get(mc_home).onClick = click_home;
        UIEventListener.Get(mc_bag).onClick = click_bag;
        UIEventListener.Get(mc_pet).onClick = click_pet;
        UIEventListener.Get(mc_task).onClick = click_task; 
        UIEventListener.Get(mc_shop).onClick = click_shop;
        UIEventListener.Get(mc_ranking).onClick = click_ranking;

        UIEventListener.Get(mc_top.Find("btn_diamond").gameObject).onClick = click_diamond;
        UIEventListener.Get(mc_top.Find("btn_tili").gameObject).onClick = click_tili;
        UIEventListener.Get(mc_top.Find("btn_vip").gameObject).onClick = click_vip;
        UIEventListener.Get(mc_top.Find("btn_money").gameObject).onClick = click_gold;

        UIEventListener.Get(panel_icon.Find("btn_qiandao").gameObject).onClick = click_qiandao;
        UIEventListener.Get(panel_icon.Find("btn_tuzi").gameObject).onClick = click_vip_every;
        UIEventListener.Get(panel_icon.Find("btn_chongzhi").gameObject).onClick = click_chongzhi;
        UIEventListener.Get(panel_icon.Find("btn_chaozhi").gameObject).onClick = click_chaozhi;
        UIEventListener.Get(panel_icon.Find("btn_shouchong").gameObject).onClick = click_shouchong;
        // If charge id 403 has already been bought, the chaozhi button is hidden; res_9008 applies
        // the same rule when a new charge response reports 403.
        if (UserInfoManager.is_chongzhi_this_money(403) == true)
        {
            NGUITools.SetActive(panel_icon.Find("btn_chaozhi").gameObject, false);
        }
        // Charge buttons are chosen first, then the top bar is filled, then the home tab is
        // highlighted, which also sets btn_state to "zhuye".
        show_shouchong();
        showinfo();
        show_btn_state("zhuye");
        // Each subscription here has a matching removal in OnDestroy. A new subscription needs its
        // removal added there too, or the publisher keeps calling a destroyed object.
        EventPublisher.owner.OnPublish += getevent;
        RedEvent.owner.OnPublish += get_red_event;
        ZhuYeEvent.owner.OnPublish += get_zhuye_event;
        OtherEvent.owner.OnPublish += get_other_event;
        // Asks the server for stamina 1 second after init and every 60 seconds after that, through
        // req_tili.
        InvokeRepeating("req_tili", 1, 60);
        PhpManager.publisher.OnPublish += cmd_res;
        MoneyEvent.owner.OnPublish += get_money_event;
        change_head(UserInfoManager.base_info.head);
        UIEventListener.Get(touxiang.gameObject).onClick = click_head;
        UIUtil.load_icon(mc_top.Find("mc_level_di").gameObject, "resource_svn/res/other/di", 99, 1, false, false);
        // Positions are captured 0.1 seconds later rather than here. Until then show_pos_top and
        // show_pos_down are 0, and move_show or move_hide would tween toward 0.
        Invoke("init_top_down_pos", 0.1f);
        // While guide step 4005101 is still needed, the whole HUD starts hidden.
        if (XinShouYinDaoManager.is_need_yindao_new(4005101) == true)
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
    /// <summary>
    /// Unsubscribes every handler added in init.
    /// </summary>
    void OnDestroy()
    {
        EventPublisher.owner.OnPublish -= getevent;
        RedEvent.owner.OnPublish -= get_red_event;
        ZhuYeEvent.owner.OnPublish -= get_zhuye_event;
        OtherEvent.owner.OnPublish -= get_other_event;
        PhpManager.publisher.OnPublish -= cmd_res;
        MoneyEvent.owner.OnPublish -= get_money_event;
    }
    void show_shouchong()
    {
        // The charge record counts as present only if it is non-null, not the text "null", and
        // longer than 2 characters. A value of "[]" (length 2) still shows the first-charge
        // button. Exactly one of the two buttons ends up active.
        if (UserInfoManager.base_info.chongzhi != "null" && UserInfoManager.base_info.chongzhi != null && UserInfoManager.base_info.chongzhi.Length > 2)
        {
            NGUITools.SetActive(panel_icon.Find("btn_chongzhi").gameObject, true);
            NGUITools.SetActive(panel_icon.Find("btn_shouchong").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(panel_icon.Find("btn_shouchong").gameObject, true);
            NGUITools.SetActive(panel_icon.Find("btn_chongzhi").gameObject, false);
        }
    }

    /// <summary>
    /// Records the shown Y positions used by move_show and move_hide, and sets the screen height
    /// from their gap: top 320 and bottom -320 give 640. It then requests command 1034, whose reply
    /// res_1034 uses to clear the sign-in red dot.
    /// </summary>
    void init_top_down_pos()
    {
        show_pos_top = (int)mc_top.localPosition.y;
        show_pos_down = (int)mc_down.localPosition.y;
        UIManager.screen_height = show_pos_top - show_pos_down;
        PhpManager.request(new cmd_req_1034(LoginProcess.key_id, 0));
    }

    /// <summary>
    /// A money change redraws all five top-bar values from the cached base_info.
    /// </summary>
    void get_money_event(EventBasic eb)
    {
        if (eb.eventname == "event_money_changed")
        {
            show_gold(UserInfoManager.base_info.gold);
            show_diamond(UserInfoManager.base_info.diamond);
            show_tili();
            show_vip(UserInfoManager.base_info.vip); 
            show_level(UserInfoManager.base_info.user_level);
        }
    }

    /// <summary>
    /// Both events recompute the pet tab's red dot from the bag contents.
    /// </summary>
    void getevent(EventBasic eb)
    {
        if (eb.eventname == "event_bag_data_recevied") //如果背包中有需更换装备，就添加小红点提示
        { 
            bool need_show_red = BagManager.is_need_show_red_point();
            NGUITools.SetActive(mc_pet.transform.Find("red_point").gameObject, need_show_red);
        }
        else if (eb.eventname == "event_zhuangbei_one_item") //如果背包中有需更换装备，就添加小红点提示
        {
            bool need_show_red = BagManager.is_need_show_red_point();
            NGUITools.SetActive(mc_pet.transform.Find("red_point").gameObject, need_show_red);
        }
    }

    /// <summary>
    /// These events show or hide either the whole HUD or only the icon panel. get_zhuye_event and
    /// click_home publish the show events, so this object also reacts to its own messages.
    /// </summary>
    void get_other_event(EventBasic eb)
    {
        if (eb.eventname == "event_tili_changed")
        {
            show_tili();
        }
        else if(eb.eventname=="event_hide_zhuye")
        {
            NGUITools.SetActive(gameObject, false);
        }
        else if (eb.eventname == "event_show_zhuye")
        {
            NGUITools.SetActive(gameObject, true);
        }
        else if (eb.eventname == "event_hide_zhuye_pets")
        {
            NGUITools.SetActive(panel_icon.gameObject, false);
        }
        else if (eb.eventname == "event_show_zhuye_pets")
        {
            NGUITools.SetActive(panel_icon.gameObject, true);
        }
    }

    /// <summary>
    /// Transform.Find returns null for an unknown child name, so an unknown name throws
    /// NullReferenceException here.
    /// </summary>
    public GameObject get_button_by_name(string _name)
    {
        return mc_btns.Find(_name).gameObject;
    }

    void click_vip_every(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_vip_everyday");
    }


    void click_shouchong(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_shouchong");
    }
    void click_chaozhi(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_shouchong_chaozhilibao"); 
    }
    /// <summary>
    /// The diamond and chongzhi buttons set VipManager.panel_mode_chongzhi to true before loading
    /// Panel_vip, and the VIP button sets it to false.
    /// </summary>
    void click_chongzhi(GameObject go)
    {
        VipManager.panel_mode_chongzhi = true;
        ModuleManager.loadModule("panel/Panel_vip");
    }

    /// <summary>
    /// Below level 3 this shows alert 1156 and stops there instead of opening the sign-in panel.
    /// </summary>
    void click_qiandao(GameObject go)
    {
        if (UserInfoManager.base_info.user_level < 3)
        {
            Alert.show(1156);
            return;
        }
        ModuleManager.loadModule("panel/Panel_qiandao");
    }

    void click_head(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_setup"); 
    }

    void click_diamond(GameObject go)
    {
        VipManager.panel_mode_chongzhi = true;
        ModuleManager.loadModule("panel/Panel_vip");
    }

    void click_vip(GameObject go)
    {
        VipManager.panel_mode_chongzhi = false;
        ModuleManager.loadModule("panel/Panel_vip");
    }

    void click_gold(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_zhaocaimao");
    }

    void click_tili(GameObject go)
    {
        print("click_tili");
        PayManager.show_alert(7004);
    }
    

    /// <summary>
    /// All responses from PhpManager arrive here. Command ids not listed are ignored, so a new
    /// response handler needs its case added.
    /// </summary>
    void cmd_res(CMD_RES_BASIC cmd)
    {
        switch (cmd.cmdid)
        {
            case 3001: res_3001(cmd); break;
            case 3002: res_3002(cmd); break;
            case 3007: res_3007(cmd); break;
            case 3008: res_3008(cmd); break;
            case 1030: res_1030(cmd); break;
            case 1034: res_1034(cmd); break;
            case 7005: res_7005(cmd); break;
            case 9008: res_9008(cmd); break;
        }
    }
    /// <summary>
    /// Any reported charge swaps first-charge for the regular charge button.
    /// </summary>
    void res_9008(CMD_RES_BASIC cmd)
    {
        cmd_res_9008 res = cmd as cmd_res_9008;
        NGUITools.SetActive(panel_icon.Find("btn_chongzhi").gameObject, true);
        NGUITools.SetActive(panel_icon.Find("btn_shouchong").gameObject, false);
        if (res.chongzhi_xml_id == 403)
        {
            NGUITools.SetActive(panel_icon.Find("btn_chaozhi").gameObject, false);
        }
    }
    void res_7005(CMD_RES_BASIC cmd)
    {
        cmd_res_7005 res = cmd as cmd_res_7005;
        UIUtil.showTxt(mc_top.Find("txt_name").gameObject, res.user_name);
        UserInfoManager.base_info.user_name = res.user_name;

    }
    void res_1030(CMD_RES_BASIC cmd)
    {
        cmd_res_1030 res = cmd as cmd_res_1030;
        UserInfoManager.base_info.head = res.head_type;
        change_head(res.head_type);
    }
    /// <summary>
    /// The red dot is hidden only when can is 0; any other value leaves it as it was.
    /// </summary>
    void res_1034(CMD_RES_BASIC cmd)
    {
        cmd_res_1034 res = cmd as cmd_res_1034;
        if (res.can == 0)
        {
            NGUITools.SetActive(panel_icon.Find("btn_qiandao").Find("red").gameObject, false);
        }
    }
    /// <summary>
    /// Old children are destroyed first, so only one head icon remains. Head type 5 loads
    /// "resource_svn/res/pet/icon/5".
    /// </summary>
    void change_head(int head_type)
    {
        UIUtil.destroyChildren(touxiang.gameObject);
        UIUtil.load_icon(touxiang.gameObject, "resource_svn/res/pet/icon/" + head_type , 0, 1, false, false);
    }
    /// <summary>
    /// A chapter id strictly between 10000 and 20000 uses one of item 2400011, for example 10005.
    /// Exactly 20001 uses one of item 2400012, and other chapters use none. Stamina is reduced
    /// locally by the reply's cost instead of being refetched.
    /// </summary>
    void res_3001(CMD_RES_BASIC cmd)
    {
        cmd_res_3001 res = cmd as cmd_res_3001;
        int chap_id = BattleInfo.getItem(res.battle_id).chap_id;
        if (chap_id > 10000 && chap_id < 20000)
        {
            BagManager.update_item_num(2400011, -1);
        }
        else if (chap_id == 20001)
        {
            BagManager.update_item_num(2400012, -1);
        }
        print("===========3001" + res.daily_data.shilian);
        UserInfoManager.base_info.tili -= res.cost_tili;
        DailyManager.update_daily_data(res.daily_data);
        show_tili();
    }

    /// <summary>
    /// The reply's fields are not read; gold is redrawn from the value already cached in base_info.
    /// </summary>
    void res_3002(CMD_RES_BASIC cmd)
    {
        show_gold(UserInfoManager.base_info.gold);
    }

    /// <summary>
    /// 3007 (the periodic poll) and 3008 both replace local stamina with the server total,
    /// overriding local deductions.
    /// </summary>
    void res_3007(CMD_RES_BASIC cmd)
    {
        cmd_res_3007 res = cmd as cmd_res_3007;
        UserInfoManager.base_info.tili = res.total_tili;
        show_tili();
    }

    void res_3008(CMD_RES_BASIC cmd)
    {
        cmd_res_3008 res = cmd as cmd_res_3008;
        UserInfoManager.base_info.tili = res.total_tili;
        show_tili();
    }

    void req_tili()
    {
        PhpManager.request(new cmd_req_3007(LoginProcess.key_id));
    }

    /// <summary>
    /// Only these two event names clear a red dot; other names fall through with no effect.
    /// </summary>
    void get_red_event(EventBasic eb)
    {
        string event_name = eb.eventname;
        switch (event_name)
        {
            case "event_vip_daily_reward": NGUITools.SetActive(panel_icon.Find("btn_tuzi").Find("red").gameObject, false); break;
            case "event_qiandao": NGUITools.SetActive(panel_icon.Find("btn_qiandao").Find("red").gameObject, false); break;
        }
    }

    /// <summary>
    /// Returning home re-highlights the home tab and republishes "event_show_zhuye_pets", which
    /// get_other_event in this object handles by showing the icon panel.
    /// </summary>
    void get_zhuye_event(EventBasic eb)
    {
        if (eb.eventname == "event_click_back_to_zhuye")
        {
            show_btn_state("zhuye");
            OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));
        }
        else if (eb.eventname == "event_levelup")
        {
            show_level(UserInfoManager.base_info.user_level);
        }
    }

    /// <summary>
    /// Resets the previous tab's "one_bg" sprite to di_button1 and sets the new tab's to
    /// di_button3. The name must match a child of mc_btns that has a "one_bg" child. It then
    /// refreshes the pet red dot, so every tab switch rechecks the bag.
    /// </summary>
    public void show_btn_state(string click_btn_name)
    {
        if (btn_state != string.Empty)
        {
            UIUtil.changeSprite(mc_btns.Find(btn_state).Find("one_bg").gameObject, "di_button1");
        }
        btn_state = click_btn_name;
        print(click_btn_name);
        UIUtil.changeSprite(mc_btns.Find(click_btn_name).Find("one_bg").gameObject, "di_button3");

        bool need_show_red = BagManager.is_need_show_red_point();
        NGUITools.SetActive(mc_pet.transform.Find("red_point").gameObject, need_show_red);
    }

    /// <summary>
    /// Level, VIP and diamonds come from TopuiManager.basic_info, the UserData passed to
    /// TopuiManager.init; name, stamina and gold come from UserInfoManager.base_info.
    /// </summary>
    void showinfo()
    {
        if (UserInfoManager.base_info != null && UserInfoManager.base_info.user_name != null)
        {
            UIUtil.showTxt(mc_top.Find("txt_name").gameObject, UserInfoManager.base_info.user_name);
        }
        UserData us = TopuiManager.basic_info;
        show_vip(us.vip);
        show_level(us.user_level);
        show_diamond(us.diamond);
        show_tili();
        int g = UserInfoManager.base_info.gold;

        show_gold(g);
    }
    /// <summary>
    /// Shown Y positions of the top and bottom bars, captured by init_top_down_pos; both stay 0
    /// until that runs.
    /// </summary>
    private int show_pos_top;
    private int show_pos_down;
    private Transform touxiang;
    private Transform panel_icon;
    public void move_show()
    {
        tweenManager.MoveToY(mc_top.gameObject, show_pos_top, 1);
        tweenManager.MoveToY(mc_down.gameObject, show_pos_down, 1);
    }
    /// <summary>
    /// which 0 moves only the top bar 300 up, 1 moves only the bottom bar 300 down, and any other
    /// value, including the default 2, moves both. A top bar captured at 320 goes to 620.
    /// </summary>
    public void move_hide(int which = 2)
    {
        if (which == 0)
        {
            tweenManager.MoveToY(mc_top.gameObject, show_pos_top + 300, 1);
        }
        else if (which == 1)
        {
            tweenManager.MoveToY(mc_down.gameObject, show_pos_down - 300, 1);
        }
        else
        {
            tweenManager.MoveToY(mc_top.gameObject, show_pos_top + 300, 1);
            tweenManager.MoveToY(mc_down.gameObject, show_pos_down - 300, 1);
        }
    }
    /// <summary>
    /// Maximum stamina is 60 plus the user level: 40 stamina at level 15 shows "40/75".
    /// </summary>
    void show_tili()
    {
        UIUtil.showTxt(mc_top.Find("txt_tili").gameObject,
            UserInfoManager.base_info.tili + "/" + (60 + UserInfoManager.base_info.user_level));
    }
    void show_level(int lv)
    {
        UIUtil.showTxt(mc_top.Find("txt_level").gameObject, "lv " + lv);
    }
    void show_vip(int vip)
    {
        UIUtil.showTxt(mc_top.Find("txt_vip").gameObject, vip);
    }
    void show_diamond(int stone)
    {
        UIUtil.showTxt(mc_top.Find("txt_zuanshi").gameObject, stone);
    }
    void show_gold(int gold)
    {
        UIUtil.showTxt(mc_top.Find("txt_jinbi").gameObject, gold);
    }

    /// <summary>
    /// Does nothing if home is already the current tab. Otherwise it highlights home and publishes
    /// four events. After that, if guide step 4005114 is finished and 4005115 is pending, a guide
    /// ring is placed over btn_zhengxing in Panel_zhu_jie_mian; failing that, if 4005116 is
    /// finished and 4005117 is pending, over caiji in Panel_gongneng. Any earlier ring is cleared
    /// at the start.
    /// </summary>
    void click_home(GameObject go)
    {
        XinShouYinDaoManager.hide_yuan();
        SoundManager.playclickbtn();
        if (go.name != btn_state)
        {
            show_btn_state(go.name);
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye_btn"));
            OtherEvent.owner.publish(new EventData("event_show_zhuye"));
            OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));

            if (XinShouYinDaoManager.is_need_yindao_new(4005114) != true
                && XinShouYinDaoManager.is_need_yindao_new(4005115) == true)
            {

                GameObject panel = ModuleManager.getModule("Panel_zhu_jie_mian");
                Transform zhengxing = panel.transform.Find("mc_land").Find("btn_zhengxing");
                XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(zhengxing.position), true, 100, 100);

            }
            else if (XinShouYinDaoManager.is_need_yindao_new(4005116) != true
            && XinShouYinDaoManager.is_need_yindao_new(4005117) == true)
            {

                GameObject panel = ModuleManager.getModule("Panel_gongneng");
                Transform zhengxing = panel.transform.Find("caiji");
                XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(zhengxing.position), true, 100, 100);

            }
        }
    }

    /// <summary>
    /// Tweens go to pos and fades its "Background" child to alpha over the same duration. go must
    /// have a child with that name.
    /// </summary>
    void tween_pos(GameObject go, Vector3 pos, float miao, float alpha = 0)
    {
        TweenPosition.Begin(go, miao, pos);
        TweenAlpha.Begin(go.transform.Find("Background").gameObject, miao, alpha);
    }

    /// <summary>
    /// Each tab handler follows the same pattern: clear the guide ring, play the click sound, and
    /// act only when the clicked button's name differs from btn_state.
    /// </summary>
    void click_bag(GameObject go)
    {
        XinShouYinDaoManager.hide_yuan();
        SoundManager.playclickbtn();
        if (go.name != btn_state)
        {
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            show_btn_state(go.name);
            ModuleManager.loadModule("panel/Panel_bag");
            XinShouYinDaoManager.hide_yuan();
        }
    }

    /// <summary>
    /// Delegates to click_pet_name with the button's name. TopuiManager calls click_pet_name
    /// directly with "pet" instead.
    /// </summary>
    public void click_pet(GameObject go = null)
    {
        XinShouYinDaoManager.hide_yuan();
        SoundManager.playclickbtn();
        click_pet_name(go.name);

    }

    public void click_pet_name(string _name)
    {
        if (_name != btn_state)
        {
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            show_btn_state(_name); 
            PetManager.init_petlist();
        }
    }


    /// <summary>
    /// Same guard as click_pet_name, but it opens the pet list in food mode; TopuiManager reaches
    /// it with "pet".
    /// </summary>
    public void goto_food(string _name)
    {
        if (_name != btn_state)
        {
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            show_btn_state(_name);
            PetManager.init_petlist_food();
        }
    }


    /// <summary>
    /// The first task click of a day stores 1 under the day key and hides the red dot, matching the
    /// check in init. This runs before the tab guard, so it applies even when the task tab is
    /// already current.
    /// </summary>
    void click_task(GameObject go)
    {
        if (SoManager.GetInt("renwu_red" + DateTime.Now.Day) == 0)
        {
            SoManager.SetInt("renwu_red" + DateTime.Now.Day, 1);
            NGUITools.SetActive(mc_task.transform.Find("red_point").gameObject, false);
        }
        XinShouYinDaoManager.hide_yuan();
        SoundManager.playclickbtn();
        print(go.name + "+click_pet+" + btn_state);
        if (go.name != btn_state)
        {
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            show_btn_state(go.name);
            ModuleManager.loadModule("panel/Panel_task");
        }
    }

    /// <summary>
    /// ShopManager.shop_id is set to 1 before Panel_shop loads.
    /// </summary>
    void click_shop(GameObject go)
    {
        XinShouYinDaoManager.hide_yuan();
        SoundManager.playclickbtn(); 
        print(go.name + "+click_pet+" + btn_state);
        if (go.name != btn_state)
        {
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            show_btn_state(go.name);
            ShopManager.shop_id = 1;
            ModuleManager.loadModule("panel/Panel_shop");
        }
    }

    void click_ranking(GameObject go)
    {  
        List<List<NumGoods>> goodses = KaiBaoXiangManager.get_nine_goods_by_id(100011);
        XinShouYinDaoManager.hide_yuan();
        SoundManager.playclickbtn(); 
        print(go.name + "+click_pet+" + btn_state);
        if (go.name != btn_state)
        {
            ZhuYeEvent.owner.publish(new EventData("event_click_zhuye"));
            show_btn_state(go.name);
            ModuleManager.loadModule("panel/Panel_social");
        }
    }

}
