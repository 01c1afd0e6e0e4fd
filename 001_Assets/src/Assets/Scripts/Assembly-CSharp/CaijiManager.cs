/*
 * Static hub for one gathering session. init loads the three gathering panels and takes the Caiji
 * and CaijiTiaos components from Panel_caiji into static fields that nearly every other method
 * uses, so init must run first. It subscribes cmd_res to server responses, which fill the bars,
 * refresh daily data and bag counts, and collect chest rewards. Input and tool calls are passed to
 * the Caiji component, and make_a_round and finish_caiji send each bar's step back in a 2002
 * request. Quitting goes through a confirm alert, then unsubscribes, unloads the panels and
 * returns to the main city.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaijiManager : MonoBehaviour
{
	public const int small_step = 24;

	/// <summary>
	/// Chest rewards from 2008 responses in this session. init replaces the list, CaijiResult
	/// clears it after the result screen, and get_item_this_time appends it.
	/// </summary>
	public static List<NumGoods> baoxiang_reward = new List<NumGoods>();

	private static GameObject Panel_caiji;

	public static GameObject Panel_xiao;

	public static GameObject Panel_caiji_fly;

	private static Caiji caiji;

	private static CaijiTiaos caijitiaos;

	private static CaijiData caijidata;

	public static void init_caiji_data()
	{
	}

	public static void init()
	{
		TopuiManager.hide();
		UIManager.caijimode = true;
		baoxiang_reward = new List<NumGoods>();
		Panel_caiji = ModuleManager.loadModule("Panel_caiji");
		Panel_caiji_fly = ModuleManager.loadModule("panel/Panel_caiji_fly");
		// Both components are looked up by type name on Panel_caiji; caiji and caijitiaos are used
		// later without null checks.
		caiji = (Caiji)Panel_caiji.GetComponent("Caiji");
		caijitiaos = (CaijiTiaos)Panel_caiji.GetComponent("CaijiTiaos");
		Panel_xiao = ModuleManager.loadModule("Panel_xiao");
		print("Screen.height / Screen.width====" + Screen.height / Screen.width);
		// Taller screens put Panel_xiao lower: 1136x640 gives 1.775 and y -568, while 960x640
		// gives 1.5 and y -480.
		if ((float)Screen.height / (float)Screen.width <= 1.6f)
		{
			Panel_xiao.transform.localPosition = new Vector3(0f, -480f);
		}
		else
		{
			Panel_xiao.transform.localPosition = new Vector3(0f, -568f);
		}
		// Removing before adding keeps a single subscription if init runs again before destroy.
		PhpManager.publisher.OnPublish -= cmd_res;
		PhpManager.publisher.OnPublish += cmd_res;
		// The 2000 response updates daily data and total_tili; the 2001 response builds the bars
		// through caijitiaos.init_tiaos.
		PhpManager.request(new cmd_req_2000(LoginProcess.key_id));
		PhpManager.request(new cmd_req_2001(LoginProcess.key_id));
		UIEventListener.Get(Panel_caiji.transform.Find("mc_top").Find("toplan")
			.Find("btn_pause")
			.gameObject).onClick = click_quit_alert;
	}

	public static void alert_result(EventBasic eb)
	{
		// The first OtherEvent after the alert removes this handler, whatever its name, so each
		// click_quit_alert handles one answer.
		OtherEvent.owner.OnPublish -= alert_result;
		EventData eventData = eb as EventData;
		if (eventData.eventname == "event_quit_sure")
		{
			click_quit();
		}
		else if (eventData.eventname == "event_quit_cancel")
		{
		}
	}

	public static void click_quit_alert(GameObject go = null)
	{
		OtherEvent.owner.OnPublish += alert_result;
		Alert.show_alert_quit(string.Empty, Error_tipInfo.getItem(1130).tips);
	}

	public static void click_quit(GameObject go = null)
	{
		// Unsubscribing first stops later responses from reaching cmd_res, which uses caijitiaos
		// on the panel being unloaded.
		destroy();
		ModuleManager.unloadModule("Panel_caiji");
		ModuleManager.unloadModule("Panel_caiji_fly");
		ModuleManager.unloadModule("Panel_xiao");
		ZhuchengManager.init();
		TopuiManager.show();
		OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));
		// Guide 4005134 is shown only once 4005133 is done and 4005134 is not. Marking it finished
		// right away means it shows once.
		if (!XinShouYinDaoManager.is_need_yindao_new(4005133) && XinShouYinDaoManager.is_need_yindao_new(4005134))
		{
			XinShouYinDaoManager.show(4005134);
			XinShouYinDaoManager.finish_yindao_new(4005134);
		}
	}

	public static void destroy()
	{
		PhpManager.publisher.OnPublish -= cmd_res;
	}

	/// <summary>
	/// Session haul: for each of the five bars with a positive this_get_num, item id 2100002 +
	/// index. Every chest reward follows. Gains 3,0,0,1,0 give 2100002 x3 and 2100005 x1.
	/// </summary>
	public static List<NumGoods> get_item_this_time()
	{
		List<NumGoods> list = new List<NumGoods>();
		for (int i = 0; i < 5; i++)
		{
			NumGoods numGoods = new NumGoods();
			numGoods.item_id = 2100002 + i;
			numGoods.item_num = caijitiaos.OneTiaoDatas[i].this_get_num;
			if (numGoods.item_num > 0)
			{
				list.Add(numGoods);
			}
		}
		list.AddRange(baoxiang_reward);
		return list;
	}

	/// <summary>
	/// Copies each bar's current step into a new CaijiData and sends it in a 2002 request. Indexes
	/// 0 to 4 map to food1, food2, food3, wood and egg.
	/// </summary>
	private static void update_data()
	{
		caijidata = new CaijiData();
		caijidata.food1_step = caijitiaos.OneTiaoDatas[0].step;
		caijidata.food2_step = caijitiaos.OneTiaoDatas[1].step;
		caijidata.food3_step = caijitiaos.OneTiaoDatas[2].step;
		caijidata.wood_step = caijitiaos.OneTiaoDatas[3].step;
		caijidata.egg_step = caijitiaos.OneTiaoDatas[4].step;
		PhpManager.request(new cmd_req_2002(LoginProcess.key_id, caijidata));
	}

	private static void cmd_res(CMD_RES_BASIC cmd)
	{
		print("========CaijiManager====++++++cmd_res===" + cmd.cmdid);
		switch (cmd.cmdid)
		{
		case 2001:
		{
			cmd_res_2001 cmd_res_ = cmd as cmd_res_2001;
			caijitiaos.init_tiaos(cmd_res_.data);
			break;
		}
		// A 2004 response triggers a new 2000 request, which refreshes daily data and total_tili.
		case 2004:
			PhpManager.request(new cmd_req_2000(LoginProcess.key_id));
			break;
		case 2000:
		{
			cmd_res_2000 cmd_res_4 = cmd as cmd_res_2000;
			DailyManager.update_daily_data(cmd_res_4.daily_data);
			UserInfoManager.update_tili(cmd_res_4.total_tili);
			break;
		}
		case 2005:
		{
			cmd_res_2005 cmd_res_3 = cmd as cmd_res_2005;
			// Each returned item id and count goes to BagManager.update_item_num.
			for (int i = 0; i < cmd_res_3.get_goods.Count; i++)
			{
				BagManager.update_item_num(cmd_res_3.get_goods[i].item_id, cmd_res_3.get_goods[i].item_num);
			}
			break;
		}
		// Shows the rewards, keeps them in baoxiang_reward for the session total and updates bag
		// counts.
		case 2008:
		{
			cmd_res_2008 cmd_res_2 = cmd as cmd_res_2008;
			GameObject gameObject = ModuleManager.loadModule("panel/Panel_reward");
			PanelRewards panelRewards = (PanelRewards)gameObject.GetComponent("PanelRewards");
			panelRewards.init(cmd_res_2.rewards);
			baoxiang_reward.AddRange(cmd_res_2.rewards);
			BagManager.update_items_num(cmd_res_2.rewards);
			break;
		}
		}
	}

	/// <summary>
	/// Opens the reward panel with a fixed list of one 2100004 and one 2100003. It leaves the bag
	/// and baoxiang_reward unchanged.
	/// </summary>
	public static void show_reward_tmp()
	{
		GameObject gameObject = ModuleManager.loadModule("panel/Panel_reward");
		PanelRewards panelRewards = (PanelRewards)gameObject.GetComponent("PanelRewards");
		List<NumGoods> list = new List<NumGoods>();
		NumGoods numGoods = new NumGoods();
		numGoods.item_id = 2100004;
		numGoods.item_num = 1;
		NumGoods numGoods2 = new NumGoods();
		numGoods2.item_id = 2100003;
		numGoods2.item_num = 1;
		list.Add(numGoods);
		list.Add(numGoods2);
		panelRewards.init(list);
	}

	/// <summary>
	/// Same fixed two-item list, shown in the open-egg panel.
	/// </summary>
	public static void show_openegg_tmp()
	{
		GameObject gameObject = ModuleManager.loadModule("panel/Panel_openegg");
		PanelOpenEgg panelOpenEgg = (PanelOpenEgg)gameObject.GetComponent("PanelOpenEgg");
		List<NumGoods> list = new List<NumGoods>();
		NumGoods numGoods = new NumGoods();
		numGoods.item_id = 2100004;
		numGoods.item_num = 1;
		NumGoods numGoods2 = new NumGoods();
		numGoods2.item_id = 2100003;
		numGoods2.item_num = 1;
		list.Add(numGoods);
		list.Add(numGoods2);
		panelOpenEgg.init(list);
	}

	/// <summary>
	/// caiji is set only by init, so these forwarders need init to have run.
	/// </summary>
	public static void OnClick(GameObject go)
	{
		caiji.OnClick(go);
	}

	public static void OnRelease(GameObject go)
	{
		caiji.OnRelease(go);
	}

	public static void OnDrag(GameObject go)
	{
		caiji.OnDrag(go);
	}

	public static void chongzi_eat(IJ ij)
	{
		caiji.chongzi_eat(ij);
	}

	public static void laoshu_eat(IJ ij)
	{
		caiji.laoshu_eat(ij);
	}

	/// <summary>
	/// Calls caiji.use_tools only when the map holds that item type, and returns whether it did.
	/// </summary>
	public static bool use_tools(int type)
	{
		if (have_this_item_in_map(type))
		{
			caiji.use_tools(type);
			return true;
		}
		return false;
	}

	public static bool can_use_tools(int type)
	{
		if (have_this_item_in_map(type))
		{
			return true;
		}
		return false;
	}

	public static void add_friut(IJ ij)
	{
	}

	public static bool have_this_item_in_map(int type)
	{
		return caiji.have_this_item_in_map(type);
	}

	public static void make_a_round()
	{
		// Runs only when caiji.small_step is zero or more. It shows that value on the bars and
		// sends the current steps.
		if (caiji.small_step >= 0)
		{
			caijitiaos.showStep(caiji.small_step);
			print("___make_a_round");
			update_data();
		}
	}

	/// <summary>
	/// Called from CaijiResult.init to send the final steps when the session ends.
	/// </summary>
	public static void finish_caiji()
	{
		update_data();
	}

	public static void fly_star(IJ ij, Vector3 start)
	{
		caijitiaos.fly_star(ij, start);
	}
}
