/*
 * Shows a gift-pack offer from reward row 8050012. On confirm it opens a loading overlay, records
 * recharge row 403 in VipManager.chongzhi_xml_id and starts the payment through the GameSDK
 * component on the "longtusdk" object. The result is queried with request 9008, sent either on
 * "event_chongzhi_finished" or when the overlay is tapped. A 9008 response removes the overlay.
 * Events and responses reach this panel only until it is destroyed, which click_ok does right
 * after starting the payment, because OnDestroy removes both subscriptions made in Start.
 */
using UnityEngine;
using cmd;
using Proj;

public class ShouChongLiBao : MonoBehaviour
{
    GameObject back_panel;
    bool bool_back_chongzhi;
    int req_chongzhi_result_num;

    void Start()
    {
        YoujianInfo info = YoujianInfo.getItem(8050012);

        OtherEvent.owner.OnPublish += getevent;
        PhpManager.publisher.OnPublish += cmd_res;


        string reward = info.reward;
        string[] arr = reward.Split(new char[] { ';' });
        print("reward=" + reward);
        Transform tt = transform.Find("icons");
        for (int i = 0; i < arr.Length; i++)
        {
            string[] t = arr[i].Split(new char[] { ',' });
            GameObject iconobj = BagManager.make_quality_icon(int.Parse(t[0]), tt, 2, false, false);
            UIUtil.showTxt(iconobj.transform.Find("txt").gameObject, t[1]);
            // Icons form a grid three wide. For i = 4, x = 4 % 3 * 106 = 106 and y = (-4 / 3) *
            // 110 = -110, using integer division that truncates toward zero.
            iconobj.transform.localPosition = new Vector3(i % 3 * 106, (-i / 3) * 110, 0);
        }
        UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
        UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;
        UIUtil.load_icon(transform.Find("pic").gameObject, "resource_svn/res/other/ui_zhizhuren", 1, 1f, false, false);
    }

    public void click_close(GameObject go)
    {
        Destroy(gameObject);
    }

    public void click_ok(GameObject go)
    {
        ChongzhiInfo info = ChongzhiInfo.getItem(403);

        back_panel = ModuleManager.loadModule("prefab/pre_loading_click");
        UIEventListener.Get(back_panel.transform.Find("bg").gameObject).onClick = click_chongzhi_back;

        VipManager.chongzhi_xml_id = info.id;

        GameSDK script = GameObject.Find("longtusdk").GetComponent("GameSDK") as GameSDK;
        // The amount is info.chongzhi_money parsed as an int, so that field must hold a whole
        // number. The row id and user values are passed as strings.
        script.pay(1, info.diamond, int.Parse(info.chongzhi_money), "ext", info.id + string.Empty, info.diamond + "个钻石", "desc", UserInfoManager.base_info.id + string.Empty, UserInfoManager.base_info.user_level, UserInfoManager.base_info.user_name, config.ip_serverId + string.Empty, "servername", UserInfoManager.base_info.vip + string.Empty);
        req_chongzhi_result_num = 0;
        Destroy(gameObject);
    }

    void click_chongzhi_back(GameObject go)
    {
        // The query is skipped when no row id has been recorded or when the finished event has
        // already sent one. The overlay is removed either way.
        if (VipManager.chongzhi_xml_id != 0 && !bool_back_chongzhi)
        {
            PhpManager.request(new cmd_req_9008(LoginProcess.key_id, LoginProcess.guid, VipManager.ext, VipManager.chongzhi_xml_id));
        }
        Destroy(back_panel);
        back_panel = null;
    }
    void getevent(EventBasic eb)
    {
        if (eb.eventname == "event_chongzhi_finished")
        {
            // Marks that a result query was sent, so a later overlay tap does not repeat it.
            bool_back_chongzhi = true;
            req_chongzhi_result();
        }
    }
    void req_chongzhi_result()
    {
        PhpManager.request(new cmd_req_9008(LoginProcess.key_id, LoginProcess.guid, VipManager.ext, VipManager.chongzhi_xml_id));
    }

    void cmd_res(CMD_RES_BASIC cmd)
    {
        switch (cmd.cmdid)
        {
            case 9008:
                res_9008(cmd);
                break;
        }
    }
    void res_9008(CMD_RES_BASIC cmd)
    {
        // The null check covers a response that arrives after the overlay was already removed by a
        // tap.
        if (back_panel != null)
        {
            Destroy(back_panel);
            back_panel = null;
        }
    }
    void OnDestroy()
    {
        Proj.PhpManager.publisher.OnPublish -= cmd_res;
        OtherEvent.owner.OnPublish -= getevent;
    }

}
