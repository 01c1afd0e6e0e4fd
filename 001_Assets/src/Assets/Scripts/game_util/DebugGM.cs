/*
 * Provides an in-game debug command panel, a family of static event hubs, and a keyed logger.
 * DebugGM wires buttons on a sliding panel: text fields feed item-grant and pet-grant requests
 * sent through PhpManager, and a command field opens UI modules by number. Each event hub class
 * keeps one static owner instance with an OnPublish event. Callers publish an EventBasic, usually
 * an EventData carrying one of the class's name constants plus a payload, so one event can carry
 * many kinds of messages. Logger routes messages by a system string, and a handler registered
 * under the empty string receives every message. print_fuben_positon dumps child coordinates to
 * the console.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Animation = UnityEngine.Animation;
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Debug overlay; Start expects children named mc_cmd and btn_cmd_dir, and mc_cmd must contain
/// btn_do, btn_add_item, btn_add_pet and the text fields read by the click handlers.
/// </summary>
public class DebugGM : MonoBehaviour
{
	/// <summary>
	/// True while the command panel is slid out to local x -333 and the arrow points at -90
	/// degrees.
	/// </summary>
	bool show_debug_cmd ;
	GameObject mc_cmd;
	GameObject btn_cmd_dir;

	private static Dictionary<string,int> ee;
	
	/// <summary>
	/// Looks up the panel parts by name and hooks the click handlers. The call to click_cmd_dir
	/// with the flag still false takes the else branch, so the panel starts slid out and the flag
	/// ends true. Finally the whole overlay is tweened to local y 575.
	/// </summary>
	void Start()
	{
		show_debug_cmd = false;
		mc_cmd = transform.Find("mc_cmd").gameObject;
		btn_cmd_dir = transform.Find("btn_cmd_dir").gameObject;
		UIEventListener.Get(btn_cmd_dir).onClick = click_cmd_dir;
		UIEventListener.Get(mc_cmd.transform.Find("btn_do").gameObject).onClick = click_cmd_do;
		UIEventListener.Get(mc_cmd.transform.Find("btn_add_item").gameObject).onClick = click_add_item;
		UIEventListener.Get(mc_cmd.transform.Find("btn_add_pet").gameObject).onClick = click_add_pet;

		click_cmd_dir();
		
		iTween.MoveTo(gameObject,iTween.Hash("y", 575, "islocal", true));
	}

	/// <summary>
	/// The optional parameter lets this serve as a click callback and also be called directly.
	/// int.Parse throws if the id field is empty or not a number. The quantity defaults to 1 when
	/// its field is empty. For example, id "1001" with an empty quantity builds one NumGoods {1001,
	/// 1}. The request is sent only if Item_goodsInfo knows the id, otherwise nothing happens.
	/// </summary>
	void click_add_item(GameObject go=null)
	{
		string txt = UIUtil.getTxt(mc_cmd.transform.Find("txt_item_add").Find("label").gameObject);
		string num = UIUtil.getTxt(mc_cmd.transform.Find("txt_item_num").Find("label").gameObject);
		print("txt="+txt.Length);
		int id = int.Parse (txt);
		int n = 1;
		if(num.Length>0)n = int.Parse(num);

		List<NumGoods> ng = new List<NumGoods>();
		NumGoods nggg = new NumGoods();
		nggg.item_id = id;
		nggg.item_num = n;
		ng.Add(nggg);

		if(Item_goodsInfo.getItem(id) != null)
		{
			PhpManager.request(new cmd_req_100001(LoginProcess.key_id,ng));
		}
	}

	/// <summary>
	/// The typed number is offset by 4600000 only for the Pet_baseInfo lookup, while the request
	/// carries the raw number. For example, "12" checks row 4600012 and sends 12. An empty field
	/// does nothing, and the field is cleared only when the lookup succeeds and the request is
	/// sent.
	/// </summary>
	void click_add_pet(GameObject go=null)
	{
		string txt = UIUtil.getTxt(mc_cmd.transform.Find("txt_pet_add").Find("label").gameObject);
		print("txt="+txt.Length);
		int id = 0;
		if(txt.Length>0)
		{
			int i = int.Parse (txt);
			id = i+4600000;
			Pet_baseInfo r = Pet_baseInfo.getItem(id);
			if(r != null)
			{
				PhpManager.request(new cmd_req_1008(LoginProcess.key_id,i));
				UIUtil.showTxt(mc_cmd.transform.Find("txt_pet_add").Find("label").gameObject,string.Empty);
			}
		}
	}
	
	/// <summary>
	/// Toggles the panel between local x 0 and x -333, rotating the arrow button to match. The flag
	/// is flipped in both branches, so repeated clicks alternate.
	/// </summary>
	void click_cmd_dir(GameObject go=null)
	{
		if(show_debug_cmd)
		{
			show_debug_cmd = false;
			iTween.MoveTo(mc_cmd,iTween.Hash("x", 0, "islocal", true));
			iTween.RotateTo(btn_cmd_dir,iTween.Hash("z", 90, "islocal", true));
		}
		else
		{
			iTween.MoveTo(mc_cmd,iTween.Hash("x", -333, "islocal", true));
			iTween.RotateTo(btn_cmd_dir,iTween.Hash("z", -90, "islocal", true));
			show_debug_cmd = true;
		}
	}
	/// <summary>
	/// Runs a numbered shortcut typed into txt_cmd. Text that matches no case, and "4", do nothing.
	/// </summary>
	void click_cmd_do(GameObject go)
	{
		string cmd = UIUtil.getTxt(mc_cmd.transform.Find("txt_cmd").Find("label").gameObject);
		print(cmd=="1");
		switch(cmd)
		{
			case "1":
				// The main-city scene is torn down before the pet info panel loads. The panel is
				// initialised with the first owned pet's id only when the player has at least one
				// pet, so with none it opens uninitialised.
				ZhuchengManager.destroy();
				GameObject panel = ModuleManager.loadModule("panel/Panel_pet_info");
				PanelPetInfo ppi = (PanelPetInfo)panel.GetComponent("PanelPetInfo");
				if(UserInfoManager.my_pets.Count>0)
				{
					ppi.init(UserInfoManager.my_pets[0].data.id);
				}
				break;		
			case "2":
				ModuleManager.loadModule("panel/Panel_zhaocaimao");
				break;
			case "3":
				ModuleManager.loadModule("panel/Panel_vip");
				break;
			case "4":
				break;
		}
	}

	/// <summary>
	/// Static, so other code can set the VIP level for the logged-in key without a DebugGM
	/// instance.
	/// </summary>
	public static void update_vip_level(int level)
	{
		PhpManager.request(new cmd_req_100002(LoginProcess.key_id,level));
	}
}
/// <summary>
/// Logs the local x,y of children named fuben0 up to fuben(N-1), where N is the child count, so
/// every child must follow that naming. Coordinates are cast to int, so (12.7, -3.4) prints as
/// "12,-3".
/// </summary>
public class print_fuben_positon:MonoBehaviour
{
	void Start()
	{
		int n = transform.childCount;
		string str = string.Empty;
		for(int i=0;i<n;i++)
		{
			Transform t = transform.Find("fuben"+i);
			str += (int)t.localPosition.x+","+(int)t.localPosition.y+"\n";
		}
		print("-------------------------------------------副本坐标");
		print(str);
	}
}
/// <summary>
/// Event hub for battle messages; event_saodang_succ is its only name constant.
/// </summary>
public class BattleEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_saodang_succ = "event_saodang_succ";

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    /// <summary>
    /// The null check is needed because an event with no subscribers is null. Handlers run
    /// synchronously in subscription order on the caller's thread.
    /// </summary>
    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    /// <summary>
    /// The single shared instance; publishers and subscribers must both use owner, or they never
    /// meet.
    /// </summary>
    public static BattleEvent owner = new BattleEvent();

    #endregion
}
/// <summary>
/// Base message type; the name is what lets subscribers of a shared hub tell messages apart.
/// </summary>
public class EventBasic
{
	/// <summary>
	/// 事件名字
	/// </summary>
	public string eventname;
}

public class EventData : EventBasic
{
	/// <summary>
	/// 结构的数据
	/// </summary>
	public object data;
	
	/// <summary>
	/// The payload defaults to null for events that need only a name.
	/// </summary>
	public EventData(string event_name, object o = null)
	{
		eventname = event_name;
		data = o;
	}
}

/// <summary>
/// Generic hub with no name constants of its own; DropGoods and DropGoodsGold publish their landing
/// events here.
/// </summary>
public class EventPublisher
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static EventPublisher owner = new EventPublisher();

    #endregion
}
/// <summary>
/// Same publish pattern as BattleEvent, with no name constants defined.
/// </summary>
public class JuqingEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static JuqingEvent owner = new JuqingEvent();

    #endregion
}
/// <summary>
/// Static logger that keeps handlers in an EventHandlerList keyed by system name. AddHandler on an
/// existing key combines delegates, so several listeners can share one system.
/// </summary>
public sealed class Logger
{
    private static System.ComponentModel.EventHandlerList Handlers = new System.ComponentModel.EventHandlerList();

    public static void AddLogger(string system, EventHandler<LoggerEventArgs> ev)
    {
        Handlers.AddHandler(system, ev);
    }

    public static void RemoveLogger(string system, EventHandler<LoggerEventArgs> ev)
    {
        Handlers.RemoveHandler(system, ev);
    }

    /// <summary>
    /// Messages with a null or empty system are dropped entirely. Otherwise the system's handlers
    /// run first, then the empty-key catch-all, and both receive the same args object.
    /// </summary>
    public static void AddMsg(string system, int priority, string msg)
    {
        if (!string.IsNullOrEmpty(system))
        {
            var handler = Handlers[system] as EventHandler<LoggerEventArgs>;
            var args = new LoggerEventArgs(priority, msg);

            if (handler != null)
                handler(null, args);

            // The catch-all is looked up under string.Empty. Since an empty system never gets this
            // far, catch-all handlers see each message exactly once.
            handler = Handlers[string.Empty] as EventHandler<LoggerEventArgs>;
            if (handler != null)
                handler(null, args);
        }
    }
}
/// <summary>
/// Setters are private, so the priority and text stay fixed once created.
/// </summary>
public class LoggerEventArgs : EventArgs
{
    public LoggerEventArgs(int p, string m)
    {
        Priority = p;
        Message = m;
    }

    public string Message { get; private set; }
    public int Priority { get; private set; }
}
/// <summary>
/// Hub for the timer-reaches-zero event.
/// </summary>
public class LoseTimeEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_time_to_zero = "event_time_to_zero";

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static LoseTimeEvent owner = new LoseTimeEvent();

    #endregion
}
/// <summary>
/// Same publish pattern, with no name constants defined.
/// </summary>
public class MaskEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static MaskEvent owner = new MaskEvent();

    #endregion
}
/// <summary>
/// Hub for money-change notifications.
/// </summary>
public class MoneyEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_money_changed = "event_money_changed";

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static MoneyEvent owner = new MoneyEvent();

    #endregion
}
/// <summary>
/// Catch-all hub for miscellaneous UI, battle-animation and data-loaded events.
/// </summary>
public class OtherEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_close_level_up_panel = "event_close_level_up_panel";
	public const string event_quit_fight = "event_quit_fight";
    public const string event_caiji_one_step = "event_caiji_one_step";
    public const string event_shop_xml_loaded = "event_shop_xml_loaded";
    public const string event_server_list_xml_loaded = "event_server_list_xml_loaded";
    public const string event_gonggao_xml_loaded = "event_gonggao_xml_loaded";
    public const string event_chongzhi_xml_loaded = "event_chongzhi_xml_loaded";
    public const string event_shop_data_loaded = "event_shop_data_loaded";
    public const string event_shop_buy_result = "event_shop_buy_result";
    public const string event_mail_data_loaded = "event_mail_data_loaded";
    public const string event_mail_reward_recived = "event_mail_reward_recived";
    
    public const string event_tili_changed = "event_tili_changed";
    public const string event_bag_updated = "event_bag_updated";

    public const string event_quit_sure = "event_quit_sure";
    public const string event_quit_cancel = "event_quit_cancel";
	public const string event_fuben_get_baoxiang_rewards = "event_fuben_get_baoxiang_rewards";//副本宝箱的请求结果返回处理
	public const string event_caiji_tool_finished = "event_caiji_tool_finished";//采集道具使用结束
	
	public const string event_hide_zhuye = "event_hide_zhuye";//隐藏主页相关的东东
	public const string event_show_zhuye = "event_show_zhuye";//显示主页相关的东东

	public const string event_hide_zhuye_pets = "event_hide_zhuye_pets";//隐藏主页5只猫相关的东东
	public const string event_show_zhuye_pets = "event_show_zhuye_pets";//显示主页5只猫相关的东东

	public const string event_fly_skill_nuqi_finished = "event_fly_skill_nuqi_finished";//4.跑到自己家里，跑到对方后面，做一个攻击动作，怒气溢出，飞回自己的位置上

	public const string event_throw_item_finished = "event_throw_item_finished";//7.道具抛物线完成，中立右手动作
	public const string event_move_item_zi_finished = "event_move_item_zi_finished";//道具移动一格

	public const string event_other_pet_walk_start = "event_other_pet_walk_start";
	public const string event_other_pet_walk_end = "event_other_pet_walk_end";

	public const string event_skill_start = "event_skill_start";//技能开始
	public const string event_skill_end = "event_skill_end";//技能结束

	public const string event_one_bullet_attack_finished = "event_one_bullet_attack_finished";//任何一个道具产生了 攻击 或 治疗， 技能 行为
	public const string event_start_a_round = "event_start_a_round";//一个回合开始
	public const string event_cancel_lian = "event_cancel_lian";
	
	public const string event_chongzhi_finished = "event_chongzhi_finished";//充值完成
	
	public const string event_tiaojian_manzu = "event_tiaojian_manzu";
	public const string event_cancel_buy_step = "event_cancel_buy_step";
	
	public const string event_fall_down_first_finished = "event_fall_down_first_finished";
	public const string event_tiaojian_moveup_finished = "event_tiaojian_moveup_finished";

	public const string event_zhanli_updated = "event_zhanli_updated";
    
    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static OtherEvent owner = new OtherEvent();

    #endregion
}
/// <summary>
/// Hub for payment results.
/// </summary>
public class PayEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_pay_succ = "event_pay_succ";
    public const string event_pay_caiji_tools_succ = "event_pay_caiji_tools_succ";//采集道具支付成功
    public const string event_user_caiji_tools_succ = "event_user_caiji_tools_succ";//采集道具使用成功
    
    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static PayEvent owner = new PayEvent();

    #endregion
}
/// <summary>
/// Hub for red-dot badge events.
/// </summary>
public class RedEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_mail_chuli = "event_mail_chuli";
    public const string event_show_red = "event_show_red";
    public const string event_hide_red = "event_hide_red";
    public const string type_mail = "type_mail";
    public const string event_vip_daily_reward = "event_vip_daily_reward";
    public const string event_qiandao = "event_qiandao";

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static RedEvent owner = new RedEvent();

    #endregion
}
/// <summary>
/// Hub for task and stage data events.
/// </summary>
public class TaskEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_task_data_loaded = "event_task_data_loaded";
    public const string event_fuben_data_loaded = "event_fuben_data_loaded";
	public const string event_caiji_data_loaded = "event_caiji_data_loaded";
	public const string event_finish_one_main_task = "event_finish_one_main_task";
	public const string event_finish_one_daily_task = "event_finish_one_daily_task";

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static TaskEvent owner = new TaskEvent();

    #endregion
}
/// <summary>
/// Hub for tutorial events.
/// </summary>
public class XinShouEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
	public const string event_get_new_pet_anm_finished = "event_get_new_pet_anm_finished";
	public const string event_show_zhuye_direct = "event_show_zhuye_direct";
	public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static XinShouEvent owner = new XinShouEvent();

    #endregion
}
/// <summary>
/// Same publish pattern, with no name constants defined.
/// </summary>
public class ZhengXingEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static ZhengXingEvent owner = new ZhengXingEvent();

    #endregion
}
/// <summary>
/// Hub for main-page events.
/// </summary>
public class ZhuYeEvent
{  
    #region 数据结构
    #endregion

    #region 事件处理和发布
    /// <summary>
    /// 定义事件发布
    /// </summary>
    public const string event_tuzi_back_to_zhuye = "event_tuzi_back_to_zhuye";
    /// <summary>
    /// Reuses TopuiManager's constant, so both names publish the same string.
    /// </summary>
    public const string event_levelup = TopuiManager.event_levelup;

    public delegate void PublishEventHander(EventBasic ev);
    public event PublishEventHander OnPublish = null;

    public void publish(EventBasic ev)
    {
        if (OnPublish != null)
            OnPublish(ev);
    }

    public static ZhuYeEvent owner = new ZhuYeEvent();

    #endregion
}
