/*
 * Shows a ranking screen with four tabs. Each tab button moves a highlight and sends a request,
 * and cmd_res turns the matching reply into a list that a coroutine draws as rows 130 units apart
 * under panel_list. Start asks for the 8003 list first, and only that reply sizes the scrolling
 * area, once. Each row is named after its user id. That name lets a 9002 reply find the row and
 * call its update_zan, and lets a click on a 9001 row open a detail popup. The subscriptions made
 * in Start are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
public class PanelSocial : MonoBehaviour
{
	/// <summary>
	/// One backing list per tab; each is replaced by the reply's list, and the row coroutines read
	/// it by index.
	/// </summary>
	private List<ZanData> zan_arr=new List<ZanData>();
	private List<ChongzhiRankData> chongzhi_arr=new List<ChongzhiRankData>();
	private List<ZhanliData> zhanli_arr=new List<ZhanliData>();
	private List<FarestLevelData> farest_arr=new List<FarestLevelData>();
	Transform panel_list;
	GameObject pre_info;
	/// <summary>
	/// Index of the last user found by get_data_by_id, handed to the popup as its position.
	/// </summary>
	int paiming;
	private UIPanel uip;

	/// <summary>
	/// Background sprite that carries the UIDragScrollView; init_panel_size stretches it to the
	/// list height so drags over the list reach the scroll view.
	/// </summary>
	Transform mc_di_make_panel_cant_move;
	int panel_height;
	int panel_box_height;

	Transform mc_light;
	void Start()
	{
		initbool=false;
		// The overlay stays up until a list reply arrives; cmd_res hides it for 9001, 8002, 8003
		// and 8004, but not for 9002.
		ModuleManager.show_loading_no_bg();
		Transform panel_zhu=transform.Find("pet_zhu").Find("mc");
		mc_light=panel_zhu.Find("mc_light");
		panel_list=panel_zhu.Find("panel_list");

		mc_di_make_panel_cant_move=panel_list.Find("mc_box").Find("mc_di_make_panel_cant_move");

		ZhuYeEvent.owner.OnPublish+=click_zhuye;
		PhpManager.request(new cmd_req_8003(LoginProcess.key_id));

		PhpManager.publisher.OnPublish+=cmd_res;
		UIEventListener.Get(panel_zhu.Find("close").gameObject).onClick=click_back;
		UIEventListener.Get(panel_zhu.Find("zhanli").gameObject).onClick=click_zhanli;
		UIEventListener.Get(panel_zhu.Find("dengji").gameObject).onClick=click_dengji;
		UIEventListener.Get(panel_zhu.Find("chongzhi").gameObject).onClick=click_chongzhi;
		UIEventListener.Get(panel_zhu.Find("btn_farest").gameObject).onClick=click_farest;

		// For iphonetype 1 the clip region is centred at y -306, with a width of 640 and a height
		// of 624.
		if(config.iphonetype==1)
		{
			uip=panel_list.GetComponent<UIPanel>();
			uip.clipRange=new UnityEngine.Vector4(0,-306,640,624);
			
		}
		OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets",null));

	}
	/// <summary>
	/// Makes init_panel_size run only once per panel; Start resets it.
	/// </summary>
	private bool initbool;
	/// <summary>
	/// The clip height is the screen height minus config.up_down_ui_height, and the background
	/// height is max(arr_count*130, clip height). Example: 20 rows give 2600, so the background is
	/// 2600 tall and centred at y -1300. Three rows against a 900 view give 900, centred at y -450.
	/// Later tabs keep the size from the first call.
	/// </summary>
	private void init_panel_size(int arr_count)
	{
		if(initbool){return;}
		initbool=true;
		panel_height=UIManager.screen_height-config.up_down_ui_height;
		print(panel_height+"++++++++1++++++"+panel_list.localPosition);
		UIPanel uip=(UIPanel)panel_list.GetComponent("UIPanel");
		int idd=arr_count;
		panel_box_height=idd*130;
		if(panel_box_height<panel_height)
		{
			panel_box_height=panel_height;
		}
		print(panel_height+"++++++++11++++++"+panel_list.localPosition);

		uip.baseClipRegion=new Vector4(0,0,640,panel_height);
		// Shifting the clip by half its height puts the visible window between y 0 and y
		// -panel_height, where row 0 starts at y -60.
		uip.clipOffset=new Vector2(0,-panel_height/2);
		print(panel_height+"++++++++111++++++"+panel_list.localPosition);

		mc_di_make_panel_cant_move.localPosition=new Vector3(0,-panel_box_height/2,0);
		UISprite us=(UISprite)mc_di_make_panel_cant_move.GetComponent("UISprite");
		us.SetDimensions(640,panel_box_height);
		print(panel_height+"++++++++1111++++++"+panel_list.localPosition);
		// The scroll view is created at runtime, so the background's UIDragScrollView must be
		// pointed at it here before dragging moves the list.
		panel_list.gameObject.AddComponent<UIScrollView>();
		UIScrollView pa=(UIScrollView)panel_list.GetComponent("UIScrollView");
		pa.movement=UIScrollView.Movement.Vertical;

		UIDragScrollView us2=(UIDragScrollView)mc_di_make_panel_cant_move.GetComponent("UIDragScrollView");
		us2.scrollView=pa;
		print("+++++++2+++++++"+panel_list.localPosition);
	}
	void OnDestroy()
	{
		ZhuYeEvent.owner.OnPublish-=click_zhuye;

		PhpManager.publisher.OnPublish-=cmd_res;
	}
	private void click_zhanli(GameObject go)
	{
		mc_light.localPosition=go.transform.localPosition;
		PhpManager.request(new cmd_req_8003(LoginProcess.key_id));
	}
	private void click_dengji(GameObject go)
	{
		mc_light.localPosition=go.transform.localPosition;
		PhpManager.request(new cmd_req_9001(LoginProcess.key_id));
	}
	private void click_farest(GameObject go)
	{
		mc_light.localPosition=go.transform.localPosition;
		PhpManager.request(new cmd_req_8004(LoginProcess.key_id));
	}
	private void click_chongzhi(GameObject go)
	{
		mc_light.localPosition=go.transform.localPosition;
		PhpManager.request(new cmd_req_8002(LoginProcess.key_id));
	}


	private void click_back(GameObject go)
	{
		SoundManager.playclickback();
		ZhuYeEvent.owner.publish(new EventData("event_click_back_to_zhuye",null));
		destroy();
	}

	private void destroy()
	{
		Destroy(this.gameObject);
	}


	/// <summary>
	/// Receives every PhpManager reply and ignores ids not listed. On 9002 it adds the returned
	/// tili, shows tip 1132, and bumps the like count on the row named cr3.zan_user_id, if that row
	/// exists.
	/// </summary>
	private void cmd_res(CMD_RES_BASIC cmd)
	{
		print("========ShopManager++++++cmd_res==="+cmd.cmdid);
		switch(cmd.cmdid)
		{
		case 9001:
			ModuleManager.hide_loading_no_bg();
			cmd_res_9001 cr2=cmd as cmd_res_9001;
			zan_arr=cr2.zandata;
			// Only the 9001 rows get click_one; see init.
			StartCoroutine(init());
			break;
		case 9002:
			cmd_res_9002 cr3=cmd as cmd_res_9002;
			UserInfoManager.add_tili(cr3.tili);
			Alert.show_alert_ok(string.Empty,Error_tipInfo.getItem(1132).tips);
			Transform go=panel_list.Find(cr3.zan_user_id+string.Empty);
			if(go!=null)
			{
				go.SendMessage("update_zan");
			}

			break;
		case 8002:
			ModuleManager.hide_loading_no_bg();
			cmd_res_8002 cr4=cmd as cmd_res_8002;
			chongzhi_arr=cr4.zandata;
			StartCoroutine(init_chongzhi());
			break;
		case 8003:
			ModuleManager.hide_loading_no_bg();
			cmd_res_8003 cr5=cmd as cmd_res_8003;
			zhanli_arr=cr5.zandata;
			StartCoroutine(init_zhanli());
			// Because of initbool, only the first 8003 reply sizes the scroll area.
			init_panel_size(zhanli_arr.Count);
			break;
		case 8004:
			ModuleManager.hide_loading_no_bg();
			cmd_res_8004 cr6=cmd as cmd_res_8004;
			farest_arr=cr6.zandata;
			StartCoroutine(init_farest_level());
			break;
		}
	}

	/// <summary>
	/// Clears the list, then adds one row per frame; row i sits at y = -130*i - 60, so row 0 is at
	/// -60 and row 2 at -320.
	/// </summary>
	private IEnumerator init_chongzhi()
	{


		clear_list();

		int max=chongzhi_arr.Count;
		print(max+"==");
		for(int i=0;i<max;i++)
		{
			GameObject one=UIUtil.makeui("prefab/pre_one_zan_normal_ranking");
			one.transform.parent=panel_list;
			one.transform.localScale=Vector3.one;
			one.transform.localPosition=new Vector3(0,-130*i-60,0);
			one.AddComponent<PreOneChongzhiRanking>();
			PreOneChongzhiRanking zan=(PreOneChongzhiRanking)one.GetComponent("PreOneChongzhiRanking");

			// Setting the component's name renames its GameObject, which is how cmd_res 9002 and
			// click_one find a row by user id.
			zan.name=chongzhi_arr[i].id+string.Empty;
			zan.init(chongzhi_arr[i],i,"充值");
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Same layout as init_chongzhi, built from farest_arr with PreOneFarest rows.
	/// </summary>
	private IEnumerator init_farest_level()
	{
		
		
		clear_list();
		
		int max=farest_arr.Count;
		print(max+"==");
		for(int i=0;i<max;i++)
		{
			print(i);
			GameObject one=UIUtil.makeui("prefab/pre_one_zan_normal_ranking");
			one.transform.parent=panel_list;
			one.transform.localScale=Vector3.one;
			one.transform.localPosition=new Vector3(0,-130*i-60,0);
			one.AddComponent<PreOneFarest>();
			PreOneFarest zan=(PreOneFarest)one.GetComponent("PreOneFarest");
			
			zan.name=farest_arr[i].id+string.Empty;
			zan.init(farest_arr[i],i,"关卡");
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Same layout, built from zhanli_arr with PreOneZhanliRanking rows.
	/// </summary>
	private IEnumerator init_zhanli()
	{
		
		
		clear_list();
		
		int max=zhanli_arr.Count;
		print(max+"==");
		for(int i=0;i<max;i++)
		{
			print(i);
			GameObject one=UIUtil.makeui("prefab/pre_one_zan_normal_ranking");
			one.transform.parent=panel_list;
			one.transform.localScale=Vector3.one;
			one.transform.localPosition=new Vector3(0,-130*i-60,0);
			one.AddComponent<PreOneZhanliRanking>();
			PreOneZhanliRanking zan=(PreOneZhanliRanking)one.GetComponent("PreOneZhanliRanking");
			
			zan.name=zhanli_arr[i].id+string.Empty;
			zan.init(zhanli_arr[i],i,"战力");
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Builds the 9001 list from zan_arr; unlike the other builders, it attaches click_one to each
	/// row.
	/// </summary>
	private IEnumerator init()
	{

		clear_list();

		int max=zan_arr.Count;

		for(int i=0;i<max;i++)
		{
			GameObject one=UIUtil.makeui("prefab/pre_one_zan_normal_ranking");
			one.transform.parent=panel_list;
			one.transform.localScale=Vector3.one;
			one.transform.localPosition=new Vector3(0,-130*i-60,0);
			one.AddComponent<PreOneZan>();
			PreOneZan zan=(PreOneZan)one.GetComponent("PreOneZan");
			UIEventListener.Get(one).onClick=click_one;
			zan.name=zan_arr[i].id+string.Empty;
			zan.init(zan_arr[i],i,"等级");
			yield return 0;
		}
		yield return 0;
	}

	//the rows go, the drag background mc_box stays
	private void clear_list()
	{
		foreach(Transform t in panel_list)
		{
			if(t.name!="mc_box")
			{
				Destroy(t.gameObject);
			}
		}
	}

	/// <summary>
	/// Linear search by user id. A hit also stores the index in paiming; a miss returns null and
	/// leaves paiming unchanged.
	/// </summary>
	private ZanData get_data_by_id(int user_id)
	{
		int total=zan_arr.Count;
		for(int i=0;i<total;i++)
		{
			if(zan_arr[i].id==user_id)
			{
				paiming=i;
				return zan_arr[i];
			}

		}
		return null;

	}


	/// <summary>
	/// The row's name is its user id, so int.Parse recovers it. The popup opens only if that id is
	/// still in zan_arr.
	/// </summary>
	private void click_one(GameObject go)
	{
	
		ZanData zandata=get_data_by_id(int.Parse(go.name));
		if(zandata!=null)
		{
			pre_info=ModuleManager.loadModule("panel/Panel_zan_info");
			pre_info.transform.localScale=Vector3.one;
			pre_info.transform.localPosition=new Vector3(0,0,0);
			PreOneZanInfo zanin=(PreOneZanInfo)pre_info.GetComponent("PreOneZanInfo");
			zanin.init(zandata,paiming);
		}
	}

	/// <summary>
	/// Closes the panel only for event_click_zhuye; other ZhuYeEvent names are ignored.
	/// </summary>
	private void click_zhuye(EventBasic eb)
	{
		if(eb.eventname=="event_click_zhuye")
		{
			destroy();
		}
	}




}

/// <summary>
/// Row data for the 8004 list, read by PreOneFarest; fighting feeds its derived number.
/// </summary>
public class FarestLevelData
{
	public int fighting;//战力
	public int id;
	public int user_level;//lv
	public int head;
	public int exp;
	public int zan;
	public string user_name;
}
