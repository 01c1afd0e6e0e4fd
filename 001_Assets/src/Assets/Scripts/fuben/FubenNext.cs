/*
 * Drives the pop-up for one selected battle, from which the player starts the fight or sweeps it.
 * init caches child transforms, resubscribes the pay, battle and tutorial handlers and starts a
 * grow tween. Only when that tween ends does tweenbig_finished load the fight data and build the
 * condition icons, rewards, stamina cost and stars, then the sweep controls on the next frame. The
 * fight button checks entry condition, remaining count, pets and stamina, then shrinks the panel
 * so gotofight can unload other panels and ask FightManager to enter. The sweep button sends 3010,
 * and FubenManager's reply publishes the event that refreshes the counts here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FubenNext : MonoBehaviour {
    int jiange = 110;
    string guid;
    List<DropInfo> drops;
    bool map_bg_load_bool;
    Transform mc_top;
    Transform mc_center;
    Transform mc_other;
    Transform mc_star;
    int fuben_mode;
    bool pool_init_bool;
    /// <summary>
    /// Stars already earned on this battle, set in init_panel and read by init_star and
    /// show_saodang_state.
    /// </summary>
    int star;
    Transform mc_saodang;
    float tween_time = 0.5f;
    /// <summary>
    /// Set once the fight tween starts, so later fight clicks return early; nothing in this class
    /// clears it.
    /// </summary>
    bool lock_once = false;
    BattleInfo battleinfo;
    /// <summary>
    /// Sweeps left today, filled by show_saodang_free_num; it stays 0 until that runs, and
    /// click_fight refuses while it is 0 or less.
    /// </summary>
    int today_remain_num;
    Transform toplan;
    /// <summary>
    /// Result of the entry condition in show_enter_tiaojian; false until that runs.
    /// </summary>
    bool can_enter = false;
    public void init(int battle_id) {
        battleinfo = BattleInfo.getItem( battle_id);
        FubenManager.current_select_id = battle_id;
        mc_top = transform.Find("mc_top");
        mc_center = transform.Find("mc_center");
        mc_other = mc_center.Find("mc_other");
        mc_saodang = mc_other.Find("mc_saodang");
        mc_star = mc_other.Find("mc_star");
        // mc_center starts almost invisible and load_bg grows it to full size.
        mc_center.localScale = new Vector3(0.001f, 0.001f, 1f);
        toplan = mc_other.Find("toplan");
        // Removing each handler before adding it keeps a second init on this object from
        // subscribing twice; OnDestroy removes them.
        XinShouEvent.owner.OnPublish -= getevent_xinshou;
        PayEvent.owner.OnPublish -= event_pay;
        BattleEvent.owner.OnPublish -= event_battle;
        PayEvent.owner.OnPublish += event_pay;
        BattleEvent.owner.OnPublish += event_battle;
        XinShouEvent.owner.OnPublish += getevent_xinshou;
        NGUITools.SetActive(mc_other.Find("mc_lock").gameObject, false);
        StartCoroutine(load_bg());
    }

    public void show_step() {
        int step_num = FightManager.battleinfo.bushu;
        UIUtil.showTxt(mc_other.Find("mc_step").Find("txt").gameObject, step_num);
    }

    public void init_tiaojian_guai() {
        int count=FightManager.zhenxings.Count;
        // The first condition icon uses sprite "0" and shows FightManager.zhenxings.Count at x=0.
        GameObject go = UIUtil.makeui( "prefab/pre_one_tiaojian");
   
        go.transform.parent = toplan.Find( "mc_tiaojian");
        NGUITools.SetActive(go.transform.Find("mc_ok").gameObject, false);
        UIUtil.changeSprite(go.transform.Find("mc_type").gameObject, "0");
        UIUtil.showTxt(go.transform.Find("txt").gameObject, count);
        go.transform.localPosition = new Vector3(0, -2, 0);
        go.transform.localScale = Vector3.one * 1.2f;
        NGUITools.SetActive(go.transform.Find("mc_di").gameObject, false);
        go.name = "tiaojian0";
    }

    public void init_tiaojian() {
        if (FightManager.battleinfo.guoguang_tj != string.Empty) {
            // guoguang_tj holds "type,value" pairs split by ';'; each pair becomes an icon named
            // after its type, 80 units apart, after the icon from init_tiaojian_guai.
            string[] tiaojians = FightManager.battleinfo.guoguang_tj.Split(';');
            for (int i = 0; i < tiaojians.Length; i++) {
                string[] oneone = tiaojians[i].Split(',');
                GameObject go = UIUtil.makeui("prefab/pre_one_tiaojian");
                go.transform.parent = toplan.Find("mc_tiaojian");
                NGUITools.SetActive(go.transform.Find("mc_ok").gameObject, false);
                UIUtil.changeSprite(go.transform.Find("mc_type").gameObject, oneone[0]);
                UIUtil.showTxt( go.transform.Find("txt").gameObject, oneone[1]);
                go.transform.localPosition = new Vector3((i + 1) * 80, -2, 0);
                go.transform.localScale = Vector3.one * 1.2f;
                NGUITools.SetActive(go.transform.Find("mc_di").gameObject, false);
                go.name = "tiaojian" + oneone[0];
            }
            // The row moves left 40 units per icon beyond the first and is scaled to 0.8; with the
            // first icon plus two conditions it has three children and sits at x=-80.
            toplan.Find("mc_tiaojian").transform.localPosition = new Vector3(-40 * (toplan.Find("mc_tiaojian").childCount - 1), 0, 0);
            toplan.Find("mc_tiaojian").transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }
    }

    IEnumerator init_saodang() {
        // FightManager.battleinfo must be loaded before the icons, step count and drop list read
        // it. StartCoroutine runs this body up to the first yield at once, so this happens before
        // init_panel.
        FightManager.init_fight_data(FubenManager.current_select_id);
        battleinfo = FightManager.battleinfo;
        init_tiaojian_guai();
        init_tiaojian();
        show_step();
        yield return 0;
        // Runs a frame later, after init_panel has set star, which decides whether the sweep
        // button stays visible.
        show_saodang_state();
        yield return 0;
    }
    IEnumerator load_bg() {
        // oncomplete calls tweenbig_finished by name on this object, so the content is built only
        // after the grow tween ends.
        iTween.ScaleTo(mc_center.gameObject, iTween.Hash("time", tween_time, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "tweenbig_finished", "oncompletetarget", gameObject));
        TweenColor.Begin(transform.Find("bg_alpha").gameObject, tween_time, new Color(1, 1, 1, 0.7f));
        yield return 0;
    }

    void show_kaibaoxiang() {
        Transform mc_goods = mc_other.Find("mc_goods");
        // Only the first drop group is shown, and of it only item types 2 and 7, each 110 units
        // right of the previous.
        List<List<NumGoods>> ls = KaiBaoXiangManager.get_all_drop_goods_by_id(int.Parse(FightManager.battleinfo.drop01_id));
        int index = 0;
        for (int i = 0; i < ls[0].Count; i++) {
            print("============id=" + ls[0][i].item_id);
            Item_goodsInfo item = Item_goodsInfo.getItem(ls[0][i].item_id);
            if (item != null) {
                if (item.type == 2 || item.type == 7) {
                    GameObject go = BagManager.make_quality_icon(ls[0][i].item_id, mc_goods, 2, false,false);
                    go.transform.localPosition = new Vector3(index * 110, 0, 0);
                    UIUtil.showTxt(go.transform.Find("txt").gameObject, ls[0][i].item_num);
                    index++;
                }
            }
        }
        // Chapters 10001 and 10002 append one extra icon, item id 2 or 3, after the listed drops.
        if (battleinfo.chap_id == 10001) {
            GameObject go = BagManager.make_quality_icon(2, mc_goods, 2, false, false);
            go.transform.localPosition = new Vector3(index * 110, 0, 0);
        } else if (battleinfo.chap_id == 10002) {
            GameObject go = BagManager.make_quality_icon(3, mc_goods, 2, false, false);
            go.transform.localPosition = new Vector3(index * 110, 0, 0);
        }
        print("+++22222222222222222222222222+" + FightManager.battleinfo.drop02_id);
    }

    void OnDestroy()
    {
        XinShouEvent.owner.OnPublish -= getevent_xinshou;
        PayEvent.owner.OnPublish -= event_pay;
        BattleEvent.owner.OnPublish -= event_battle;
    }
    public void getevent_xinshou(EventBasic eb) {
        if (eb.eventname == "event_show_zhuye_direct") {
            tween_hide();
        }
    }
    void init_star() {
        // Hides star objects from index star up to 2: with 1 star, star1 and star2 are hidden;
        // with 0, all three.
        for (int i = star; i < 3; i++) {
            NGUITools.SetActive(mc_star.Find("star" + i).gameObject, false);
        }
    }
    void init_panel() {
        print("--------------init_panel");
        load_goods();
        star = FubenManager.get_star_by_battleid(FubenManager.current_select_id);
        init_star();
        UIUtil.showTxt(mc_other.Find("mc_tili").Find("txt_tili").gameObject, battleinfo.jingying == 1 ? FubenManager.hard_mode_tili_cost : FubenManager.normal_mode_tili_cost);
        // Tutorial step 4005138 points at the sweep button only above level 2 on a starred chapter
        // 1 battle, and is marked finished as soon as it is shown.
        if (UserInfoManager.base_info.user_level > 2 && battleinfo.chap_id == 1 && star > 0 && XinShouYinDaoManager.is_need_yindao_new(4005138)) {
            XinShouYinDaoManager.show(4005138);
            XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(mc_saodang.Find("btn_saodang").position), true, 100, 100);
            XinShouYinDaoManager.finish_yindao_new(4005138);
        }
    }
    void load_goods() {
        show_kaibaoxiang();
        show_jian();
        show_enter_tiaojian();
    }
    void show_jian() {
        GameObject go = UIUtil.makeui("prefab/pre_one_fuben_next_fight_jian");
        go.transform.parent = mc_other;
        go.transform.localPosition = new Vector3(0f,-263,-400);
        go.transform.localScale = Vector3.one;
        if (XinShouYinDaoManager.is_need_yindao_new(4005130)) {
            print("-------");
            Vector3 pos = MathUtil.global_positon_to_yindao_localpostion(go.transform.position);
            XinShouYinDaoManager.show_yuan(pos, true, 100, 100);
        }
        UIEventListener.Get(mc_top.Find("btn_back").gameObject).onClick = click_back;
        UIEventListener.Get(go).onClick = click_fight;
        Invoke("jian_pengzhuang", 0.3f);
    }

    void tweenbig_finished() {
        StartCoroutine(init_saodang());
        init_panel();
    }
    void jian_pengzhuang() {
        SoundManager.playSoundByID("snd/ui/jian_pengzhuang");
    }

    void show_enter_tiaojian() {
        string need_str = "";
        // An entry condition of one character or less means no requirement.
        if (battleinfo.jinru_tj.Length <= 1) {
            NGUITools.SetActive(mc_other.Find("mc_tiaojian").gameObject, false);
            can_enter = true;
            return;
        }
        string[] str_list = battleinfo.jinru_tj.Split(',');
        can_enter = false;
        // Three parts need at least part 1 pets counted above the level in part 2, whatever part 0
        // is. Otherwise part 0 "1" checks player level against part 1 ("1,10" needs level 10), and
        // anything else checks the total pet count.
        if (str_list.Length == 3) {//超过几级怪兽
            int num = UserInfoManager.get_pet_num_by_big_than_this_level(int.Parse(str_list[2]));
            if (num >= int.Parse(str_list[1])) {
                can_enter = true;
            }
            need_str = str_list[1] + "个" + str_list[2] + "级怪兽";
        } else if (str_list[0] == "1") {
            if (UserInfoManager.get_user_level() >= int.Parse(str_list[1])) {
                can_enter = true;
            }
            need_str ="玩家等级达到"+ str_list[1];
        } else {
            if (UserInfoManager.my_pets.Count >= int.Parse(str_list[1])) {
                can_enter = true;
            }
            need_str = "需要拥有" + str_list[1] + "个怪兽";
        }
        NGUITools.SetActive(mc_other.Find("mc_tiaojian").Find("gou").gameObject, can_enter);
        NGUITools.SetActive(mc_other.Find("mc_lock").gameObject, !can_enter);
        UIUtil.showTxt(mc_other.Find("mc_tiaojian").Find("txt").gameObject, need_str);
    }
    void show_chongzhi_alert() {
        Alert.show_alert_qiandao_or_pay();
    }
    void click_fight(GameObject go) {
        // Battle 6500039 with an unmet condition and is_chongzhi_this_money(403) false pulses the
        // box and opens a recharge alert one second later instead of message 1172.
        if (!can_enter && battleinfo.id == 6500039 && !UserInfoManager.is_chongzhi_this_money(403)) {
            base.Invoke("show_chongzhi_alert", 1.0f);
            iTween.ScaleTo(mc_other.Find("mc_tiaojian").gameObject, iTween.Hash("time", 0.5f, "x", 1.3f, "y", 1.3f));
            iTween.ScaleTo(mc_other.Find("mc_tiaojian").gameObject, iTween.Hash("delay",0.8f ,  "x", 1 , "y" , 1));
            return;
        }
        if (!can_enter) {
            // The box grows to 1.3 over 0.5 s, and a second tween with a 0.8 s delay returns it to
            // 1.
            iTween.ScaleTo(mc_other.Find("mc_tiaojian").gameObject, iTween.Hash("time", 0.5f, "x", 1.3f, "y", 1.3f));
            iTween.ScaleTo(mc_other.Find("mc_tiaojian").gameObject, iTween.Hash("delay", 0.8f, "x", 1, "y", 1));
            Alert.show(1172, "");
            return;

        }
        if (today_remain_num <= 0) {
            Alert.show( 1088, "");
            return;
        }
        if (lock_once) {
            return;
        }
        if (UserInfoManager.get_pets_num() > 0) {
            int demand_tili = battleinfo.jingying == 1 ? FubenManager.hard_mode_tili_cost : FubenManager.normal_mode_tili_cost;
            if (UserInfoManager.base_info.tili >= demand_tili) {//体力足够
                if (XinShouYinDaoManager.is_need_yindao_new(4005130)) {
                    XinShouYinDaoManager.hide_yuan();
                }
                // The tween's completion calls gotofight; lock_once is set at once, so clicks
                // during the tween return early.
                tween_hide_to_fight();
                lock_once = true;
            } else {//体力不足
                PayManager.show_alert( 7004,0);
            }
        } else {
            Alert.show( 1003, "");
        }
        XinShouYinDaoManager.hide_yuan();
    }
    void click_back(GameObject go) {
        // go is the back button itself; destroying it stops a second click while the panel
        // shrinks.
        Destroy(go);
        SoundManager.playclickback();
        tween_hide();
    }

    void tween_hide_to_fight() {
        TweenColor.Begin(transform.Find("bg_alpha").gameObject, tween_time, new Color(1, 1, 1, 0));
        // Completion calls gotofight, which runs goto_fight and then destroys this panel.
        iTween.ScaleTo(mc_center.gameObject, iTween.Hash("time", tween_time, "x", 0, "y", 0, "oncomplete", "gotofight", "oncompletetarget", gameObject));
    }
    void goto_fight()
    {
        // Resets FubenManager's origin and drop values and unloads the open panels before
        // FightManager prepares its pool and requests entry with fuben_mode.
        FubenManager.come_from = 0;
        FubenManager.which_battleid_drop_item = 0;
        ModuleManager.unloadModule("Panel_fuben");
        ZhuchengManager.destroy();
        ModuleManager.unloadModule("Panel_pet_info");
        ModuleManager.unloadModule("Panel_petlist");
         ModuleManager.unloadModule("Panel_zhuangbei");
        FightManager.init_pool();
        FightManager.req_enter_fight(battleinfo.id, FightManager.fuben_mode);
    }
    void gotofight() {
        if (battleinfo.chap_id >= 10001 && battleinfo.chap_id <= 10003) {
            ModuleManager.unloadModule("Panel_shilian");
        }
        goto_fight();
        Destroy(gameObject);
    }

    void tween_hide() {
        TweenColor.Begin(transform.Find("bg_alpha").gameObject, tween_time, new Color(1, 1, 1, 0));
        iTween.ScaleTo(mc_center.gameObject, iTween.Hash("time", tween_time, "x", 0, "y", 0, "oncomplete", "destroy", "oncompletetarget", gameObject));
    }
    void destroy() {
        Destroy(gameObject);
    }

    void show_saodang_state() {
        
        // Handlers are assigned rather than added, so repeated calls from event_pay and
        // event_battle do not stack them.
        UIEventListener.Get(mc_saodang.Find("btn_saodang").gameObject).onClick = click_saodang;
        UIEventListener.Get(mc_saodang.Find("btn_saodang_hui").gameObject).onClick = click_saodang_hui;
        UIEventListener.Get(mc_saodang.Find("btn_buy").gameObject).onClick = click_buy;
        show_saodang_free_num();
        // No stars means no sweep button, and chapters 10001 to 10003 hide the whole sweep block.
        if (star <= 0) {
            NGUITools.SetActive(mc_saodang.Find("btn_saodang").gameObject, false);
        }
        if (battleinfo.chap_id >= 10001 && battleinfo.chap_id <= 10003) {
            NGUITools.SetActive(mc_saodang.gameObject, false);
        }
    }
    void click_buy(GameObject go) {
        PayManager.show_alert(7002, FubenManager.current_select_id);
    }
    void click_saodang_hui(GameObject go) {
        Alert.show(1108, "");
    }
    void click_saodang(GameObject go) {
        // lock_once_sao is static and cleared by FubenManager when the 3010 reply arrives, so only
        // one sweep request is pending at a time.
        if (FubenManager.lock_once_sao) {
            return;
        }
        XinShouYinDaoManager.hide_yuan();
        // Remaining sweeps are the VIP level's chongzhijingying_cishu minus today's sweeps of this
        // battle: 5 allowed and 5 done leaves 0 and shows message 1088.
        int max_num = VipManager.get_info_by_my_vip_level().chongzhijingying_cishu;
        int already_num = DailyManager.get_jingying_sao_num_by_battleid(battleinfo.id);
        int n = max_num - already_num;
        if (n <= 0) {
            Alert.show( 1088, "");
            return;
        }
        // Without today's VIP claim and with no item 2400013, the VIP daily panel opens instead.
        if (!DailyManager.is_already_get_vip_everyday() && BagManager.get_item_num(2400013) <= 0) {
            ModuleManager.loadModule("panel/Panel_vip_everyday");
            return;
        }
        // VIP 0 players go on only in chapter 1; other chapters show the VIP alert with tip 1168.
        if (UserInfoManager.base_info.vip == 0 && battleinfo.chap_id > 1) {
            string str = Error_tipInfo.getItem(1168).tips;
            Alert.show_alert_vip_saodang(string.Empty, str);
        } else {
            if (UserInfoManager.base_info.user_level < 3) {
                Alert.show( 1185, "");
                return;
            }
            // Chapters above config.normal_fuben_max do nothing past this point.
            if (battleinfo.chap_id <= config.normal_fuben_max) {
                int demand_tili = battleinfo.jingying == 1 ? FubenManager.hard_mode_tili_cost : FubenManager.normal_mode_tili_cost;
                if (UserInfoManager.base_info.tili >= demand_tili) {//体力足够
                    if (BagManager.get_item_num(2400013) > 0) {
                        FubenManager.lock_once_sao = true;
                        PhpManager.request(new cmd_req_3010(LoginProcess.key_id, battleinfo.id));
                    } else {
                        Alert.show( 1183, "");
                    }
                } else {//体力不足
                    PayManager.show_alert( 7004, 0);
                }
            }
        }
    }
    void show_saodang_free_num() {
        int max_num = VipManager.get_info_by_my_vip_level().chongzhijingying_cishu;
        int already_num = DailyManager.get_jingying_sao_num_by_battleid(battleinfo.id);
        int n = max_num - already_num;
        // Kept for click_fight as well; the label reads remaining over maximum, such as "3/5".
        today_remain_num = n;

        UIUtil.showTxt(mc_saodang.Find("txt_today_free").gameObject, n + "/" + max_num);
    }
    void event_pay(EventBasic eb) {
        if (eb.eventname == "event_pay_succ") {
            EventData ed = eb as EventData;
            // Only a payment event whose data is 1 refreshes the sweep state.
            if ((int)ed.data == 1) {
                show_saodang_state();
            }
        }
    }
    void event_battle(EventBasic eb) {
        // FubenManager publishes this after a 3010 reply, so the remaining count here drops after
        // each sweep.
        if (eb.eventname == "event_saodang_succ") {
            show_saodang_state();
        }
    }
}
