/*
 * Runs the VIP screen, which switches between a privileges tab and a recharge tab. The privileges
 * tab holds one tips page per VIP level, slid sideways; the recharge tab lists the ChongzhiInfo
 * rows. Start caches child transforms, fills the header and tip pages through init, then opens the
 * tab chosen by VipManager.panel_mode_chongzhi. Opening the recharge tab calls
 * VipManager.load_xml, and the list is rebuilt when "event_chongzhi_xml_loaded" arrives. Tapping a
 * row starts a payment and shows a loading overlay. Request 9008 queries the result, and its
 * response removes the overlay, rebuilds the list and refreshes the header. OnDestroy removes both
 * subscriptions.
 */
using UnityEngine;
using cmd;
using System;
using System.Collections.Generic;
using Proj;

public class PanelVip : MonoBehaviour
{
    /// <summary>
    /// NGUI color markup: values inserted into the tips show in red up to the [-] tag.
    /// </summary>
    const string VIP_STR = "VIP ";
    const string COLOR = "[FF0000]";
    const string COLOR_END = "[-]";
    Transform mc;
    Transform mc_top;
    Transform panel_tequan;
    Transform panel_text;
    Transform panel_buy;

    Transform mc_all_text;
    /// <summary>
    /// This is the number of tip pages built and the paging limit. The pages read VipInfo rows 4002
    /// to 4007.
    /// </summary>
    int max_vip_level = 6;
    string[] productIdentifiers = new string[]{
        "chongwu_diamond60",
        "chongwu_diamond120"
    };

    /// <summary>
    /// Index of the tips page in view. It starts at the player's VIP level and changes with
    /// prev/next.
    /// </summary>
    int current_vip_level;
    int diamond_chongzhi;

    List<ChongzhiInfo> ChongzhiInfos;

    bool mode;    //true-chongzhi false-vip

    int req_chongzhi_result_num;   //vip计费请求

    bool canMakePayments;
    /// <summary>
    /// Set once the finished event has sent a 9008 query, so an overlay tap afterwards does not
    /// send another.
    /// </summary>
    bool bool_back_chongzhi;

    void Start()
    {
        mc = transform.Find("mc");
        mc_top = mc.Find("mc_top");
        panel_tequan = mc.Find("Panel_tequan");
        panel_buy = mc.Find("Panel_buy");
        panel_text = panel_tequan.Find("Panel_text");
        mc_all_text = panel_text.Find("mc_all_text");

        current_vip_level = UserInfoManager.base_info.vip;
        diamond_chongzhi = UserInfoManager.base_info.diamond_chongzhi;

        OtherEvent.owner.OnPublish += getevent;

        init();

        // click_chongzhi runs while mode still holds its default false, so its switch to the buy
        // panel and its load_xml call take effect. The assignment below then stores the same
        // value.
        if (VipManager.panel_mode_chongzhi)
        {
            click_chongzhi();
            NGUITools.SetActive(mc_top.Find("btn_vip").gameObject , true);
            NGUITools.SetActive(mc_top.Find("btn_chongzhi").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(mc_top.Find("btn_chongzhi").gameObject, true);
            NGUITools.SetActive(mc_top.Find("btn_vip").gameObject, false);
        }
        mode = VipManager.panel_mode_chongzhi;
        Proj.PhpManager.publisher.OnPublish += cmd_res;
    }
    /// <summary>
    /// The loading overlay shown while a payment is pending; null when none is shown.
    /// </summary>
    GameObject back_panel;
    void cmd_res(CMD_RES_BASIC cmd)
    {
        switch (cmd.cmdid)
        {
            case 9008:
                res_9008(cmd);
                break;
        }
    }
    /// <summary>
    /// Any 9008 response, whatever its content, removes the overlay, rebuilds the list and
    /// refreshes the header from UserInfoManager.base_info as it stands when this runs.
    /// </summary>
    void res_9008(CMD_RES_BASIC cmd)
    {
        if (back_panel != null)
        {
            Destroy(back_panel);
            back_panel = null;
        }

        show_chongzhi();
        update_when_chongzhi_succ();
    }
    void getevent(EventBasic eb)
    {
        if (eb.eventname == "event_chongzhi_xml_loaded")
        {
            show_chongzhi();
        }
        else if (eb.eventname == "event_chongzhi_finished")
        {
            bool_back_chongzhi = true;
            req_chongzhi_result();
        }
    }

    void req_chongzhi_result()
    {
        PhpManager.request(new cmd_req_9008(LoginProcess.key_id, LoginProcess.guid, VipManager.ext, VipManager.chongzhi_xml_id));
    }

    /// <summary>
    /// Rebuilds the list from scratch, with one row per ChongzhiInfo item placed 150 units apart
    /// downward. Each row is named by its index, which click_pay parses back to find the item in
    /// ChongzhiInfos.
    /// </summary>
    void show_chongzhi()
    {
        UIUtil.destroyChildren(panel_buy);

        string s = UserInfoManager.base_info.chongzhi;

        ChongzhiInfos=ChongzhiInfo.getItems();

        print(s + "++show_chongzhi" + ChongzhiInfos.Count);

        // A null or literal "null" recharge string is treated as empty, which lets every row with
        // bonus diamonds show its bonus line.
        if (s == null || s == "null")
        {
            s = string.Empty;
        }

        for (int i = 0; i < ChongzhiInfos.Count; i++)
        {
            GameObject obj = UIUtil.makeui("prefab/pre_one_chongzhi");
            obj.name = string.Empty+i;
            obj.transform.parent = panel_buy;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0, -150*i, 0);
            obj.AddComponent<UIDragScrollView>();

            UIUtil.changeSprite(obj.transform.Find("diamond_res").gameObject, ChongzhiInfos[i].res + string.Empty);
            UIUtil.showTxt(obj.transform.Find("txt_get").gameObject, ChongzhiInfos[i].diamond + "钻");
            UIUtil.showTxt(obj.transform.Find("txt_rmb").gameObject, "￥" + ChongzhiInfos[i].chongzhi_money);
            // The bonus line shows when the row has bonus diamonds and its id does not occur in s.
            // The match is a plain substring search, so id 403 is found in "1403" as well as in
            // "403".
            if (ChongzhiInfos[i].zengsong_diamond != 0 && s.IndexOf(ChongzhiInfos[i].id+string.Empty) < 0)
            {
                UIUtil.showTxt(obj.transform.Find("txt_song").gameObject, "另送" + ChongzhiInfos[i].zengsong_diamond + "钻石");
            }
            else
            {
                UIUtil.showTxt(obj.transform.Find("txt_song").gameObject, string.Empty);
            }

            // While recharge 403 has not been made, the third row (i == 2) becomes the recommended
            // one. It replaces the bonus text with tinted text, shows the tuijian mark and adds an
            // icon at x -78, shifting diamond_res 40 units right.
            if (i == 2 && !UserInfoManager.is_chongzhi_this_money(403))
            {
                UIUtil.showTxt(obj.transform.Find("txt_song").gameObject, "另送超值礼包");
                UIUtil.changeTextColor(obj.transform.Find("txt_song").gameObject, new Color(182f / 255, 0f / 255, 169f / 255));
                NGUITools.SetActive(obj.transform.Find("tuijian").gameObject, true);

                Transform t2 = UIUtil.load_icon(obj.transform.Find("diamond_res").gameObject, "resource_svn/res/other/an_chaozhi", 1000, 1f, false, false);
                t2.localPosition = new Vector3(-78, 0, 0);
                obj.transform.Find("diamond_res").localPosition += new Vector3(40, 0, 0);
            }
            else
            {
                NGUITools.SetActive(obj.transform.Find("tuijian").gameObject, false);
            }

            // The whole row object takes the click; click_pay reads its name.
            UIEventListener.Get(obj).onClick = click_pay;
        }
    }
    /// <summary>
    /// Tapping the overlay closes it. If a row id is recorded and the finished event has not yet
    /// sent a query, it sends one first.
    /// </summary>
    void click_chongzhi_back(GameObject go)
    {
        if (VipManager.chongzhi_xml_id != 0 && !bool_back_chongzhi)
        {
            PhpManager.request(new cmd_req_9008(LoginProcess.key_id, LoginProcess.guid, VipManager.ext, VipManager.chongzhi_xml_id));
        }
        Destroy(back_panel);
        back_panel = null;
    }

    void click_pay(GameObject go)
    {
        // go.name holds the row index set in show_chongzhi.
        int index = int.Parse(go.name);
        ChongzhiInfo info = ChongzhiInfos[index];
        back_panel = ModuleManager.loadModule("prefab/pre_loading_click");
        UIEventListener.Get(back_panel.transform.Find("bg").gameObject).onClick = click_chongzhi_back;
        // The recorded id is what later 9008 queries send, so the result checked is always that of
        // the last tapped row.
        VipManager.chongzhi_xml_id = info.id;
        GameSDK script = GameObject.Find("longtusdk").GetComponent("GameSDK") as GameSDK;
        script.pay(1, info.diamond, int.Parse(info.chongzhi_money), "ext", info.id + string.Empty, info.diamond + "个钻石", "desc", UserInfoManager.base_info.id + string.Empty, UserInfoManager.base_info.user_level, UserInfoManager.base_info.user_name, config.ip_serverId + string.Empty, "servername", UserInfoManager.base_info.vip + string.Empty);
        req_chongzhi_result_num = 0;
    }

    /// <summary>
    /// Fills the header with the current and next VIP level. Below level 12 it also shows the
    /// diamonds still needed and a progress bar, measured against row 4002 + vip, which is the next
    /// level's threshold.
    /// </summary>
    void update_when_chongzhi_succ()
    {
        Transform t = mc_top.transform.Find("mc_diamond");
        UIUtil.showTxt(mc_top.transform.Find("txt_my_vip").gameObject, VIP_STR + UserInfoManager.base_info.vip);
        UIUtil.showTxt(t.Find("txt_my_vip_next").gameObject, VIP_STR + (UserInfoManager.base_info.vip + 1));

        Transform t3 = mc_top.Find("mc_bar").Find("bar_vip");
        UISprite sp = t3.GetComponent<UISprite>();
        // At level 12 or above no next-level row is read: a fixed greeting replaces the next level
        // and the need text is emptied.
        if (UserInfoManager.base_info.vip >= 12)
        {
            UIUtil.showTxt(t.Find("txt_my_vip_next").gameObject, "高富帅你好");
            UIUtil.showTxt(mc_top.transform.Find("txt_need").gameObject, string.Empty);
        }
        else
        {
            diamond_chongzhi = UserInfoManager.base_info.diamond_chongzhi;
            VipInfo vipinfo = VipInfo.getItem(4002 + UserInfoManager.base_info.vip);//还需
            int x = vipinfo.yc_zuanshi - diamond_chongzhi;

            // Worked example: 150 recharged toward 600 gives bar 0.25, width 75, x position 37.5
            // and 450 still needed. Below bar 0.08, both the width (24) and the position (12) are
            // held at their minimums.
            float bar = diamond_chongzhi / (float)vipinfo.yc_zuanshi;

            int minenum = 24;

            int sprite_width = (int)(bar * 300);
            if (sprite_width < minenum) { sprite_width = minenum; }

            // Near-zero progress hides the bar rather than showing it at the 24-unit minimum
            // width.
            if (bar < 0.001f)
            {
                NGUITools.SetActive(t3.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(t3.gameObject, true);
            }

            sp.SetDimensions(sprite_width, 20);
            float bar_s = bar * 150;
            if (bar_s < 12) { bar_s = 12; }
            t3.localPosition = new Vector3(bar_s, 0, 0);
            UIUtil.showTxt(mc_top.transform.Find("txt_need").gameObject, string.Empty+x);
        }
    }
    /// <summary>
    /// The header fill and button wiring come first. One tips page per level is then laid out 640
    /// units apart, the same step move_to uses, and finally the page for the player's level is
    /// shown.
    /// </summary>
    void init()
    {
        update_when_chongzhi_succ();

        UIEventListener.Get(panel_tequan.Find("btn_prev").gameObject).onClick = click_prev;
        UIEventListener.Get(panel_tequan.Find("btn_next").gameObject).onClick = click_next;
        UIEventListener.Get(mc_top.Find("btn_close").gameObject).onClick = click_close;
        UIEventListener.Get(mc_top.Find("btn_chongzhi").gameObject).onClick = click_chongzhi;
        UIEventListener.Get(mc_top.Find("btn_vip").gameObject).onClick = click_vip;


        for (int i = 0; i < max_vip_level; i++)
        {
            GameObject obj = UIUtil.makeui("prefab/pre_one_vip_text");
            obj.transform.parent = mc_all_text;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(640 * i, 0, 0);

            VipInfo info = VipInfo.getItem(4002 + i);
            string tips = info.tips;
            // Placeholders such as #yc_zuanshi# in the tips text are replaced by the row's
            // matching values, colored red.
            tips = tips.Replace("#yc_zuanshi#", COLOR + info.yc_zuanshi.ToString() + COLOR_END);
            tips = tips.Replace("#free_saodang#", COLOR + info.free_saodang.ToString() + COLOR_END);
            tips = tips.Replace("#nongchang_cishu#", COLOR + info.nongchang_cishu.ToString() + COLOR_END);
            tips = tips.Replace("#tili_cishu#", COLOR + info.tili_cishu.ToString() + COLOR_END);
            tips = tips.Replace("#zhaocaimao_cishu#", COLOR + info.zhaocaimao_cishu.ToString() + COLOR_END);
            tips = tips.Replace("#chongzhijingying_cishu#", COLOR + info.chongzhijingying_cishu.ToString() + COLOR_END);
            UIUtil.showTxt(obj.transform.Find("txt_all").gameObject, tips);
        }

        change_vip_show(current_vip_level);
    }
    /// <summary>
    /// Page LEVEL sits at x = 640 * LEVEL, so moving the container to -640 * LEVEL brings it into
    /// view. The label shows LEVEL + 1 because page 0 holds row 4002. For example, LEVEL 2 moves to
    /// -1280 and shows "VIP 3".
    /// </summary>
    void change_vip_show(int LEVEL)
    {
        UIUtil.showTxt(panel_tequan.Find("txt_vip").gameObject, VIP_STR + (LEVEL + 1));
        move_to(-LEVEL * 640);
    }

    void move_to(int _x)
    {
        // iTween slides the container over 0.5 seconds; only x is given.
        iTween.MoveTo(mc_all_text.gameObject, iTween.Hash("x", _x, "time", 0.5f));
    }

    void click_prev(GameObject go)
    {
        //上一页
        if (current_vip_level > 0)
        {
            current_vip_level--;
            change_vip_show(current_vip_level);
        }
    }

    void click_next(GameObject go)
    {
        //下一页
        if (current_vip_level < max_vip_level - 1)
        {
            current_vip_level++;
            change_vip_show(current_vip_level);
        }
    }

    void click_close(GameObject go)
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        Proj.PhpManager.publisher.OnPublish -= cmd_res;
        OtherEvent.owner.OnPublish -= getevent;
    }

    /// <summary>
    /// Each tab switch acts only when mode differs, so repeated taps do nothing. The optional
    /// parameter lets Start call these without a GameObject.
    /// </summary>
    void click_vip(GameObject go = null)
    {
        if (mode)
        {
            mode = false;
            NGUITools.SetActive(panel_tequan.gameObject, true);
            NGUITools.SetActive(panel_buy.gameObject, false);
            NGUITools.SetActive(mc_top.Find("btn_chongzhi").gameObject, true);
            NGUITools.SetActive(mc_top.Find("btn_vip").gameObject, false);
        }
    }

    void click_chongzhi(GameObject go = null)
    {
        if (!mode)
        {
            mode = true;
            NGUITools.SetActive(mc_top.Find("btn_chongzhi").gameObject, false);
            NGUITools.SetActive(mc_top.Find("btn_vip").gameObject, true);
            NGUITools.SetActive(panel_tequan.gameObject, false);
            NGUITools.SetActive(panel_buy.gameObject, true);

            // Every switch to the recharge tab reloads the recharge table. The list itself is
            // built when the loaded event arrives.
            VipManager.load_xml();
        }
    }
}
