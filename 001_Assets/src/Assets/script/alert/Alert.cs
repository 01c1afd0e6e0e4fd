/*
 * Static helpers that put modal popups on screen. Each helper loads a panel through ModuleManager,
 * fills its title and content text, wires its buttons, and usually scales it from 0.8 to 1 with an
 * iTween easeOutBack. show(int) routes numeric codes. Codes below 1000 go to the AlertInfo table
 * that init builds, so init must run before such a call. Codes of 1000 and above go to
 * Error_tipInfo. The click handlers close a popup by destroying the parent of the clicked button,
 * which is the panel root. Some handlers then open another panel, publish an OtherEvent, or exit
 * the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class Alert : MonoBehaviour
{
    /// <summary>
    /// Process-wide guard: the first init call builds the table, and every later call does nothing.
    /// </summary>
    public static bool initbool = false;

	public Alert ()
	{

	}

    /// <summary>
    /// Replaces AlertInfo._dicts with a table of codes 99–112, 115, 116 and 201. Any other code
    /// below 1000, such as 113, falls through to the "unconfigured id" popup in show(int). Entry
    /// 109 has is_show false, so show(109) only logs the id.
    /// </summary>
    public static void init()
    {
        if (initbool == false)
        {
            initbool = true;
            AlertInfo._dicts = new Dictionary<int, AlertInfo>
            {
				{99,new AlertInfo(99,"验证失败.请重新登录",true,"错误")},
                {100, new AlertInfo(100, "注册失败，用户名或者密码太短",true,"错误")},
                {101, new AlertInfo(101, "注册失败，已经有这个用户了",true,"错误")},
                {102, new AlertInfo(102, "用户名或者密码错误！",true,"错误")},
                {103, new AlertInfo(103, "快速登录失败！",true,"错误")},
                {104, new AlertInfo(104, "query failed！",true,"错误")},
                {105, new AlertInfo(105, "选男女失败",true,"错误")},
                {106, new AlertInfo(106, "快速注册失败！",true,"错误")},
                {107, new AlertInfo(107, "插入基础数据失败！",true,"错误")},
                {108, new AlertInfo(108, "预留",true,"错误")},
                {109, new AlertInfo(109, "我没有一个宠物",false,"错误")},

                {110, new AlertInfo(110, "非法字符",true,"错误")},
                {111, new AlertInfo(111, "数据库中未找到此guid",true,"错误")},
                {112, new AlertInfo(112, "大版本已更新,请重新下载",true,"错误")},
                {115, new AlertInfo(115, "服务器已关闭,请稍后再试!",true,"错误")},
                {116, new AlertInfo(116, "sdk 登录失败",true,"错误")},
                {201, new AlertInfo(201, "gm 增加物品成功",true,"错误")},




            };
        }
    }

    /// <summary>
    /// Example: show(102) finds entry 102 and opens the modal with its content and "错误" title.
    /// show(113, " x") finds nothing and shows "错误id=113 x". The tips text is appended only in the
    /// unconfigured case; a configured code ignores it.
    /// </summary>
    public static void show(int id,string tips = "")//类型
    {
        print("alert id " + id);
        if (id < 1000)
        {
            AlertInfo t = AlertInfo.getItem(id);
            if (t == null)
                show("错误id="+id+tips, "未配置的错误id");
            else if (t.is_show)
                show(t.content, t.title);
        }
        else
        {
            Error_tipInfo info = Error_tipInfo.getItem(id);
            if (info != null)
            {
                // An is_show of zero or below suppresses the message entirely, even though the
                // code is configured.
                if(info.is_show > 0)
                {
                    // Only the value 3 picks the self-fading toast; every other positive value
                    // opens the OK modal with an empty title.
                    if(info.is_show == 3)
                    {//2 与弹叉关闭图标一样
                        simple_show(info.tips);
                    }
                    else
                        show(info.tips, string.Empty); 
                }
            }
            else
            {
                show("错误id="+id+tips, "未配置的错误id");
            }
            
        }
    }

    /// <summary>
    /// Only one toast exists at a time: if a Panel_alert_simple module is already found, this call
    /// is dropped and its text is not shown. With the default time of 1, init is never called, so
    /// AlertSimple's Start fades the toast after 2 seconds and removes it at 3. With time 4, the
    /// fade starts at 4 seconds and the toast is gone at 5.
    /// </summary>
    public static void simple_show(string title, int time = 1)
    {
        if (!ModuleManager.getModule("Panel_alert_simple"))
        {
            GameObject go = ModuleManager.loadModule("Panel_alert_simple");
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            iTween.ScaleTo(go, iTween.Hash("time", 0.5f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
            UIUtil.showTxt(go.transform.Find("bg").Find("txt_title").gameObject, title);
            if (time != 1)
            {
                AlertSimple temp_script = (AlertSimple)go.GetComponent("AlertSimple");
                temp_script.init(time);
            }
        }
    }

    /// <summary>
    /// Public entry to the private modal; note the title defaults to empty here rather than to the
    /// private method's "错误".
    /// </summary>
    public static void show_content(string content, string title = "")
    {
        show(content, title);
    }

    /// <summary>
    /// Standard single-button modal: btn_ok is a direct child of the panel, so click_ok's parent
    /// lookup lands on the panel root and closes it.
    /// </summary>
    static void show(string content, string title = "错误")
    {
        GameObject go = ModuleManager.loadModule("Panel_alert");
        UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, content);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_ok;
        go.transform.localScale = new Vector3(0.8f,0.8f,1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// Same popup as show, but without touching the scale, so no scale-in animation plays.
    /// </summary>
    public static void temp_show(string content, string title = "错误")
    {
        GameObject go = ModuleManager.loadModule("Panel_alert");
        UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, content);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_ok;
    }


    /// <summary>
    /// Relies on the clicked button being a direct child of the popup root; a deeper button would
    /// destroy only its own parent node.
    /// </summary>
    public static void click_ok(GameObject go)
    {
        Object.Destroy(go.transform.parent.gameObject);
    }

    /// <summary>
    /// Does not close the popup; it needs a scene object named GameStart carrying a GameStart
    /// component and hands control to its relogin.
    /// </summary>
    public static void click_relogin(GameObject go)
    {
        GameObject main_go = GameObject.Find("GameStart");
        GameStart temp_gameStart = (GameStart)main_go.GetComponent("GameStart");
        temp_gameStart.relogin();
    }

    /// <summary>
    /// Order matters: it runs TalkingDataGA.OnEnd and closes the popup. It then asks the GameSDK
    /// component on the looked-up scene object to exit, and only after that calls Application.Quit.
    /// </summary>
    public static void click_quit_game(GameObject go)
    {
        TalkingDataGA.OnEnd();
        Object.Destroy(go.transform.parent.gameObject);
        GameSDK temp_gameStart = (GameSDK)GameObject.Find("longtusdk").GetComponent<GameSDK>();
        temp_gameStart.exitGame();
        Application.Quit();
    }

    /// <summary>
    /// Closes the popup but does not quit by itself; whoever subscribes to event_quit_sure on
    /// OtherEvent.owner performs the exit.
    /// </summary>
    public static void click_quit(GameObject go)
    {
        //退出游戏
        Object.Destroy(go.transform.parent.gameObject);
        OtherEvent.owner.publish(new EventData("event_quit_sure"));
    }

    public static void click_open_zhaocaimao(GameObject go)
    {
        //打开招财猫
        Object.Destroy(go.transform.parent.gameObject);
        ModuleManager.loadModule("panel/Panel_zhaocaimao");
    }

    /// <summary>
    /// The flag is set before the panel loads so Panel_vip can read it; click_open_vip below leaves
    /// the flag untouched.
    /// </summary>
    public static void click_open_chongzhi(GameObject go)
    {
        //打开充值
        Object.Destroy(go.transform.parent.gameObject);
        VipManager.panel_mode_chongzhi = true;
        ModuleManager.loadModule("panel/Panel_vip");
    }

    public static void click_open_vip(GameObject go)
    {
        //打开充值
        Object.Destroy(go.transform.parent.gameObject);
        ModuleManager.loadModule("panel/Panel_vip");
    }

    /// <summary>
    /// Shared by the pay, zhaocaimao, saodang, quit and sign-in chooser popups, so
    /// event_quit_cancel is published whichever of them is dismissed.
    /// </summary>
    public static void click_cancel(GameObject go)
    {
        Object.Destroy(go.transform.parent.gameObject);
        OtherEvent.owner.publish(new EventData("event_quit_cancel"));
    }


    //这个警告是必弹的
    public static void show_alert_relogin(string title, string tips)
    {
        // OK is wired to click_relogin, which leaves this popup in place. An empty title keeps the
        // prefab's own title text.
        GameObject go = ModuleManager.loadModule("Panel_alert");
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, tips);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_relogin;
        go.transform.localScale = new Vector3(0.8f,0.8f,1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }
    //显示签到or充值界面
    public static void show_alert_qiandao_or_pay()
    {
        // The recharge and sign-in buttons open their panels without closing this chooser; only
        // btn_close removes it.
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_pay_or_qiandao");
        UIEventListener.Get(go.transform.Find("btn_chongzhi").gameObject).onClick = click_chongzhi;
        UIEventListener.Get(go.transform.Find("btn_qiandao").gameObject).onClick = click_qiandao;
		UIEventListener.Get(go.transform.Find("btn_close").gameObject).onClick = click_cancel;
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    public static void click_chongzhi(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_shouchong_chaozhilibao");
    }

    public static void click_qiandao(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_qiandao");
    }

    //使用招财猫吧
    public static void show_alert_use_zhaocaimao(string title, string tips)
    {
        // Panel_alert_pay is shared by four helpers here; they differ only in which handler btn_ok
        // gets, and btn_cancel always uses click_cancel.
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_pay");
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, tips);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_open_zhaocaimao;
        UIEventListener.Get(go.transform.Find("btn_cancel").gameObject).onClick = click_cancel;
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }
    //充值
    public static void show_alert_chongzhi(string title, string tips)
    {
		GameObject go = ModuleManager.loadModule("panel/Panel_alert_pay");
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, tips);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_open_chongzhi;
        UIEventListener.Get(go.transform.Find("btn_cancel").gameObject).onClick = click_cancel;
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    //使用扫荡吧
    public static void show_alert_vip_saodang(string title, string tips)
    {
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_pay");
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, tips);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_open_vip;
        UIEventListener.Get(go.transform.Find("btn_cancel").gameObject).onClick = click_cancel;
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    //退出选择
    public static void show_alert_quit(string title, string tips)
    {
        // Confirming goes through click_quit, so the actual exit depends on a listener for
        // event_quit_sure.
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_pay");
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, tips);

        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_quit;
        UIEventListener.Get(go.transform.Find("btn_cancel").gameObject).onClick = click_cancel;
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    //退出游戏
    public static void show_alert_quit_game(string title, string tips)
    {
        // Builds no popup and ignores title and tips; it goes straight to the GameSDK exit call on
        // the looked-up scene object.
        GameSDK temp_gameStart = (GameSDK)GameObject.Find("longtusdk").GetComponent<GameSDK>();
        temp_gameStart.exitGame();
        
    }

    //确认框
    public static void show_alert_ok(string title, string tips)
    {
        // Unlike the other helpers, it writes the title even when it is empty, which blanks the
        // prefab's default title.
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_ok");
        UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIUtil.showTxt(go.transform.Find("txt_content").gameObject, tips);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_ok;
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    //单个道具带数目
    public static void show_reward(string title, NumGoods numgoods)
    {
        // One-row version of show_rewards: the single row sits at y 44, the same place as the
        // first row there.
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_ok_pic");
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_ok;
        Transform rewards_btf = go.transform.Find("Panel_rewards");
        //显示
        GameObject go_one_reward = UIUtil.makeui("prefab/pre_one_reward");
        go_one_reward.transform.parent = rewards_btf;
        go_one_reward.transform.localPosition = new Vector3(0, (44), 0);
        go_one_reward.transform.localScale = Vector3.one;
        string icon_path = "prefab/pre_one_icon_simple";
        GameObject icon_item_go = UIUtil.makeui(icon_path);
        // The icon prefab is parented into the row's mc_icon slot at 0.4 scale. Its image path
        // comes from the item's res_id, so numgoods.item_id must exist in Item_goodsInfo.
        icon_item_go.transform.parent = go_one_reward.transform.Find("mc_icon");
        icon_item_go.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        icon_item_go.transform.localPosition = Vector3.zero;
        Item_goodsInfo info = Item_goodsInfo.getItem(numgoods.item_id);
        string icon_url = "resource_svn/res/item_goods/icon/" + info.res_id;
        UIUtil.load_icon(icon_item_go, icon_url, 1000);
        UIUtil.showTxt(go_one_reward.transform.Find("txt_content").gameObject, "x" + numgoods.item_num);
        // UIDragScrollView forwards drags on the row to the enclosing scroll view, so the list can
        // be scrolled by dragging a row.
        go_one_reward.AddComponent<UIDragScrollView>();
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

    //展示奖励,参数为NumGoods类型列表
    public static void show_rewards(string title, List<NumGoods> arr)
    {
        GameObject go = ModuleManager.loadModule("panel/Panel_alert_ok_pic");
        go.transform.localPosition = new Vector3(0, 0, -100);
        if (title != string.Empty)
            UIUtil.showTxt(go.transform.Find("txt_title").gameObject, title);
        UIEventListener.Get(go.transform.Find("btn_ok").gameObject).onClick = click_ok;
        Transform rewards_btf = go.transform.Find("Panel_rewards");
        // Rows are stacked 44 units apart starting at y 44: i=0 gives 44, i=1 gives 0, i=2 gives
        // -44. An empty list yields a popup with only a title and OK.
        for (int i = 0; i < arr.Count; i++)
        {
            //显示
            GameObject go_one_reward = UIUtil.makeui("prefab/pre_one_reward");
            go_one_reward.transform.parent = rewards_btf;
            go_one_reward.transform.localPosition = new Vector3(0, (44 - i * 44), 0);
            go_one_reward.transform.localScale = Vector3.one;
            string icon_path = "prefab/pre_one_icon_simple";
            GameObject icon_item_go = UIUtil.makeui(icon_path);
            icon_item_go.transform.parent = go_one_reward.transform.Find("mc_icon");
            icon_item_go.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            icon_item_go.transform.localPosition = Vector3.zero;
            Item_goodsInfo info = Item_goodsInfo.getItem(arr[i].item_id);
            print(arr[i].item_id + "---alert-" + info.res_id);
            string icon_url = "resource_svn/res/item_goods/icon/" + info.res_id;
            UIUtil.load_icon(icon_item_go, icon_url, 1000);
            UIUtil.showTxt(go_one_reward.transform.Find("txt_content").gameObject, "x" + arr[i].item_num);
            go_one_reward.AddComponent<UIDragScrollView>();
        }
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }

}
