/*
 * Holds one ranking row's public fields (ids, name and integer stats); no logic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelBag : MonoBehaviour
{
	/// <summary>
	/// Subset of the bag for one category, filled by get_numgoods_by_index and drawn by
	/// show_one_bag.
	/// </summary>
	List<NumGoods> sort_arr;
	List<NumGoods> bag_goods;//背包中的物品
	List<NumGoods> sort_bag_goods;//背包中的物品排好序
	Transform items_zhu;
	Transform Panel_goods;
	GameObject items_xiangxi;
	Item_goodsInfo oneinfo;
	Transform mc_select;
	Transform goods_all;
	public static bool need_yindao_apple;
	bool show_mode = false;
	bool move_bool = false;//是否在移动
	/// <summary>
	/// Set in click_goods from the tapped icon's world y, scaled by 230.
	/// </summary>
	int move_step = 0;//记录移动步数
	int move_step_max = 0;
	UIPanel uip;
	Transform mc_di_make_panel_cant_move;
	/// <summary>
	/// Screen height minus config.up_down_ui_height, set in Start and used as the visible clip
	/// height.
	/// </summary>
	int panel_height;//显示区域高度
	/// <summary>
	/// Height of the draggable background, computed in init_panel_size; never smaller than
	/// panel_height.
	/// </summary>
	int panel_box_height;//整个区域高度

	void Start ()
	{
		// Hidden again in getevent once the bag data event has arrived.
		ModuleManager.show_loading_no_bg ();
		panel_height = UIManager.screen_height - config.up_down_ui_height;

		items_zhu = transform.Find ("items_zhu");
		items_xiangxi = transform.Find ("items_xiangxi").gameObject;
		Panel_goods = items_zhu.Find ("Panel_goods");
		mc_select = Panel_goods.Find ("mc_select");
		mc_di_make_panel_cant_move = Panel_goods.Find ("mc_box").Find ("mc_di_make_panel_cant_move");
		//====================================
		UIEventListener.Get (items_xiangxi.transform.Find ("chushou_button").gameObject).onClick = click_sell;
		UIEventListener.Get (items_xiangxi.transform.Find ("shiyong_button").gameObject).onClick = click_use;
		UIEventListener.Get (items_xiangxi.transform.Find ("weishi_button").gameObject).onClick = click_weishi;
		UIEventListener.Get (items_xiangxi.transform.Find ("btn_close").gameObject).onClick = click_close_xiangxi;

		// Subscribes before BagManager.req_bag, so the data event sent in reply reaches getevent.
		EventPublisher.owner.OnPublish += getevent;
		BagManager.req_bag ();
		ZhuYeEvent.owner.OnPublish += click_zhuye;
		OtherEvent.owner.publish (new EventData ("event_hide_zhuye_pets"));
	}

	/// <summary>
	/// With 12 items, 12 / 5.01 = 2.39, truncated to 2, gives 350 + 2 * 115 = 580. Dividing by 5.01
	/// rather than 5 keeps a full row from adding height: 10 items give 1.99, which truncates to 1,
	/// not 2.
	/// </summary>
	void init_panel_size ()
	{
		UIPanel pan = (UIPanel)Panel_goods.GetComponent ("UIPanel");
		panel_box_height = 350 + (int)(bag_goods.Count / 5.01f) * 115;
		if (panel_box_height < panel_height) {
			panel_box_height = panel_height;
		}
		//背包显示
		pan.baseClipRegion = new Vector4 (0, 0, 640, panel_height);
		// Shifting the clip down by half its height makes the visible window run from y 0 down to
		// -panel_height, which matches the icon rows that start at y -55.
		pan.clipOffset = new Vector2 (0, -panel_height / 2);
		//背包可拖动的区域==================================
		mc_di_make_panel_cant_move.localPosition = new Vector3 (0, -panel_box_height / 2, 0);
		UISprite sp = (UISprite)mc_di_make_panel_cant_move.GetComponent ("UISprite");
		sp.SetDimensions (640, panel_box_height);
		Panel_goods.gameObject.AddComponent<UIScrollView> ();
		UIScrollView sc = (UIScrollView)Panel_goods.GetComponent ("UIScrollView");
		sc.movement = UIScrollView.Movement.Vertical; 
		// Points the background's drag script at the new scroll view, so dragging empty space
		// scrolls the grid.
		UIDragScrollView dsc = (UIDragScrollView)mc_di_make_panel_cant_move.GetComponent ("UIDragScrollView");
		dsc.scrollView = sc;
	}
	//=========================
	void click_close_xiangxi (GameObject go)
	{
		hide_xiangxi ();
	}

	void xinshou_2 ()
	{
		XinShouYinDaoManager.hide_yuan ();
		print ("++++++++++++++++++++++++++++++++++++++++11+++++++");
	}

	void click_zhuye (EventBasic eb)
	{
		print ("PanelBag==click_zhuye" + eb.eventname);
		// Leaving for the main page removes this panel.
		if (eb.eventname == "event_click_zhuye") {
			destroy ();
		}

	}

	void getevent (EventBasic eb)
	{
		print ("PanelBag==getevent===" + eb.eventname);
		EventData ed = eb as EventData; 
		if (ed != null) {
			// First load: fills bag_goods, which sort_bag then replaces with a reordered list.
			if (ed.eventname == "event_bag_data_recevied") {
				//接收包裹数据
				bag_goods = BagManager.get_items ();
				//初始化摆放
				init_bag ();
				ModuleManager.hide_loading_no_bg ();
			}
			if (ed.eventname == "event_food_num_changed"  ||  ed.eventname == "event_item_num_changed_sell") {
				NumGoods ng = ed.data as NumGoods;
				print ("++++++++++++++++++event_food_num_changed" + ng.item_num);
				// Only acts when that item's icon is in the current grid; it updates the count on
				// the icon and in the detail pane.
				if (goods_all.Find ("goods" + ng.item_id) != null) {
					GameObject go = goods_all.Find ("goods" + ng.item_id).gameObject;
					UIUtil.showTxt (go.transform.Find ("txt").gameObject, ng.item_num);
					UIUtil.showTxt (items_xiangxi.transform.Find ("txt_num").gameObject, ng.item_num);
					// When an item runs out, its icon must go, so the whole grid is rebuilt from
					// fresh BagManager data and the selection marker moves to x -500.
					if (ng.item_num <= 0) {
						
						mc_select.localPosition = new Vector3 (-500, -55, 0);
						bag_goods = BagManager.get_items ();
						UIUtil.destroyChildren (goods_all);
						hide_xiangxi ();
						
						init_bag ();
					}
				}
				
			} else if (ed.eventname == "event_reshow_bag") {
			
				mc_select.localPosition = new Vector3 (-500, -55, 0);
				bag_goods = BagManager.get_items ();
				UIUtil.destroyChildren (goods_all);
				hide_xiangxi ();
				init_bag ();
			}
		}
	}

	/// <summary>
	/// Resets the scroll position, parks the selection marker at x 1000 and slides the detail pane
	/// down to y -960.
	/// </summary>
	void hide_xiangxi ()
	{
		UIScrollView sc_view = (UIScrollView)Panel_goods.GetComponent ("UIScrollView");
		sc_view.ResetPosition ();
		mc_select.localPosition = new Vector3 (1000, -55, 0);
		
		iTween.MoveTo (items_xiangxi, iTween.Hash ("y", -960, "islocal", true));
	}

	/// <summary>
	/// Buckets the bag the same way sort_bag does and returns one bucket: 1 gives type 2, 2 gives
	/// types 7 and 8, 3 gives type 3, 4 gives every other type. Any other index returns the type-2
	/// bucket.
	/// </summary>
	List<NumGoods> get_numgoods_by_index (int index)
	{
		int bag_goods_length = bag_goods.Count;
		List<NumGoods> bag_goods_XIAOHAO = new List<NumGoods> ();
		List<NumGoods> bag_goods_CAILIAO = new List<NumGoods> ();
		List<NumGoods> bag_goods_SUIPIAN = new List<NumGoods> ();
		List<NumGoods> bag_goods_ZHUANGBEI = new List<NumGoods> ();
		for (int i = 0; i < bag_goods_length; i++) {
			NumGoods p = bag_goods [i];
			Item_goodsInfo gi = Item_goodsInfo.getItem (p.item_id);
			if (gi.type == 2) {
				
				bag_goods_ZHUANGBEI.Add (p);
			} else if (gi.type == 3) {
			
				bag_goods_SUIPIAN.Add (p);
			} else if (gi.type == 7) {
			
				// Type 7 is inserted at the front, so with [A(7), B(8), C(7)] the bucket becomes
				// [C, A, B].
				bag_goods_CAILIAO.Insert (0, p);
			} else if (gi.type == 8) {
			
				bag_goods_CAILIAO.Add (p);
			} else {
			
				bag_goods_XIAOHAO.Add (p);
			}

		}
		if (index == 1) {
			return bag_goods_ZHUANGBEI;
		} else if (index == 2) {
			return bag_goods_CAILIAO;
		} else if (index == 3) {
			return bag_goods_SUIPIAN;
		} else if (index == 4) {
			return bag_goods_XIAOHAO;
		}
		return bag_goods_ZHUANGBEI;
	}

	/// <summary>
	/// Builds a new list ordered type 2, then types 7/8, then type 3, then the rest, and assigns it
	/// to bag_goods. Items with no Item_goodsInfo are left out.
	/// </summary>
	void sort_bag ()
	{
		sort_bag_goods = new List<NumGoods> ();
		int bag_goods_length = bag_goods.Count;
		List<NumGoods> bag_goods_XIAOHAO = new List<NumGoods> ();
		List<NumGoods> bag_goods_CAILIAO = new List<NumGoods> ();
		List<NumGoods> bag_goods_SUIPIAN = new List<NumGoods> ();
		List<NumGoods> bag_goods_ZHUANGBEI = new List<NumGoods> ();
		for (int i = 0; i < bag_goods_length; i++) {
			NumGoods p = bag_goods[i];
			Item_goodsInfo gi = Item_goodsInfo.getItem (p.item_id);
			print (p.item_id);
			if (gi != null) {
				if (gi.type == 2) {
					
					bag_goods_ZHUANGBEI.Add (p);
				} else if (gi.type == 3) {
				
					bag_goods_SUIPIAN.Add (p);
				} else if (gi.type == 7) {
				
					bag_goods_CAILIAO.Insert (0, p);
				} else if (gi.type == 8) {
				
					bag_goods_CAILIAO.Add (p);
				} else {
				
					bag_goods_XIAOHAO.Add (p);
				}
			}
		}
		int bag_goods_sort_length = bag_goods_ZHUANGBEI.Count;
		for (int i = 0; i < bag_goods_sort_length; i++) {
			
			sort_bag_goods.Add (bag_goods_ZHUANGBEI [i]);
		}
		int bag_goods_sort_length1 = bag_goods_CAILIAO.Count;
		for (int i = 0; i < bag_goods_sort_length1; i++) {
			
			sort_bag_goods.Add (bag_goods_CAILIAO [i]);
		}
		int bag_goods_sort_length2 = bag_goods_SUIPIAN.Count;
		for (int i = 0; i < bag_goods_sort_length2; i++) {
			
			sort_bag_goods.Add (bag_goods_SUIPIAN [i]);
		}
		int bag_goods_sort_length3 = bag_goods_XIAOHAO.Count;
		for (int i = 0; i < bag_goods_sort_length3; i++) {
			
			sort_bag_goods.Add (bag_goods_XIAOHAO [i]);
		}
		bag_goods = sort_bag_goods;
	}


	/// <summary>
	/// The onClick assignments replace any earlier handler, so repeated rebuilds don't stack
	/// clicks.
	/// </summary>
	void init_bag ()
	{
		sort_bag ();
		UIEventListener.Get (items_zhu.Find ("close").gameObject).onClick = click_close;
		UIEventListener.Get (items_zhu.Find ("btn_sort").gameObject).onClick = click_sort;
		Transform items_pet_sort = items_zhu.Find ("mc_sort");
		UIEventListener.Get (items_pet_sort.Find ("mc_zb").gameObject).onClick = click_zb;
		UIEventListener.Get (items_pet_sort.Find ("mc_cl").gameObject).onClick = click_cl;
		UIEventListener.Get (items_pet_sort.Find ("mc_sh").gameObject).onClick = click_sh;
		UIEventListener.Get (items_pet_sort.Find ("mc_xh").gameObject).onClick = click_xh;
		UIEventListener.Get (items_pet_sort.Find ("mc_back").gameObject).onClick = click_sort_back;

		show_bag ();
		xinshou_2 ();
	}

	void show_bag ()
	{
		init_panel_size ();
		goods_all = Panel_goods.Find ("goods_all");
		UIUtil.destroyChildren (goods_all);
		StartCoroutine (start_show_goods ());
	}

	/// <summary>
	/// Spawns one icon per frame. Column x is (i % 5) * 115 - 230, row y is -55 - (i / 5) * 115; i
	/// = 7 gives (0, -170). The name "goods" + id is what click_goods parses and getevent looks up.
	/// </summary>
	IEnumerator start_show_goods ()
	{
		int num = bag_goods.Count;
		int one_row = 5;
		int jiange_x = 115;//横向间隔
		int jiange_y = 115;//纵向间隔
		//创造道具
		for (int i = 0; i < num; i++) {
			int item_id = bag_goods [i].item_id;
			
			GameObject one = BagManager.make_quality_icon (item_id, goods_all, 2, false, false);
			one.transform.localPosition = new Vector3 ((int)(i % one_row) * jiange_x - 230, -55 - (i / 5) * jiange_y, 0);
			UIUtil.showTxt (one.transform.Find ("txt").gameObject, bag_goods [i].item_num);
			//给每一个道具添加一个可以被拖动的scrollview
			UIEventListener.Get (one).onClick = click_goods;
			one.name = "goods" + item_id;
			// Lets drags that start on an icon scroll the panel.
			one.AddComponent<UIDragScrollView> ();
			yield return 0;
		}
		yield return 0;
	}

	/// <summary>
	/// Builds the filtered grid in a single frame with the same layout. It adds no UIDragScrollView
	/// to the icons and keeps the scroll height from the full bag.
	/// </summary>
	void show_one_bag ()
	{
		int num = sort_arr.Count;
		int one_row = 5;
		int jiange_x = 115;//横向间隔
		int jiange_y = 115;//纵向间隔
		goods_all = Panel_goods.Find ("goods_all");
		UIUtil.destroyChildren (goods_all);
		//创造道具
		for (int i = 0; i < num; i++) {
			int item_id = sort_arr [i].item_id;
			GameObject one = BagManager.make_quality_icon (item_id, goods_all, 2, false, false);
			one.transform.localPosition = new Vector3 ((int)(i % one_row) * jiange_x - 230, -55 - (i / 5) * jiange_y, 0);
			UIUtil.showTxt (one.transform.Find ("txt").gameObject, sort_arr [i].item_num);
			UIEventListener.Get (one).onClick = click_goods;
			one.name = "goods" + item_id;
		}
	}

	void click_goods (GameObject go)
	{
		mc_select.localPosition = go.transform.localPosition;
		// Substring(5) drops the five-letter "goods" prefix: "goods2100006" gives 2100006.
		int id = int.Parse (go.name.Substring (5));
		// The detail pane rises to y -380 when config.iphonetype is 1 and to -460 otherwise.
		if (config.iphonetype == 1) {
			iTween.MoveTo (items_xiangxi, iTween.Hash ("y", -380, "islocal", true));
		} else {
			iTween.MoveTo (items_xiangxi, iTween.Hash ("y", -460, "islocal", true));
		}
		oneinfo = Item_goodsInfo.getItem (id);
		
		UIUtil.destroyChildren (items_xiangxi.transform.Find ("di_items"));
		BagManager.make_quality_icon (id, items_xiangxi.transform.Find ("di_items"), 2, false, false);
		
		UIUtil.showTxt (items_xiangxi.transform.Find ("txt_itemsms").gameObject, get_final_tips (oneinfo));
		UIUtil.showTxt (items_xiangxi.transform.Find ("txt_itemsname").gameObject, oneinfo.name);
		UIUtil.showTxt (items_xiangxi.transform.Find ("txt_num").gameObject, BagManager.get_goods_num_by_id (id));
		UIUtil.showTxt (items_xiangxi.transform.Find ("txt_jinbi").gameObject, oneinfo.sell_price);
		UIUtil.showTxt (items_xiangxi.transform.Find ("txt_id").gameObject, oneinfo.id);
		// The use button is shown only for item 2100006 and for type-13 items.
		if (oneinfo.id == 2100006 || oneinfo.type == 13) {
			NGUITools.SetActive (items_xiangxi.transform.Find ("shiyong_button").gameObject, true);
		} else {
			NGUITools.SetActive (items_xiangxi.transform.Find ("shiyong_button").gameObject, false);
		}
		print (go.transform.position);
		// World y -0.5 gives 230 + 115 = 345; y 0.5 gives -230 - 115 = -345.
		if (go.transform.position.y < 0) {
			move_step = 230 - (int)(go.transform.position.y * 230);
			move_step_max = move_step;
			print (move_step);
		} else {
			move_step = -230 - (int)(go.transform.position.y * 230);
			move_step_max = move_step;
		}
	}

	/// <summary>
	/// Acts only when asked to show details while in list mode: it sets move_bool, flips show_mode,
	/// clips the goods panel to 580 high and moves it to y -607.
	/// </summary>
	void change_show_mode (bool is_show_xiangxi)
	{
		if (is_show_xiangxi == true && show_mode == false) {
			move_bool = true;
			show_mode = !show_mode;
			uip = (UIPanel)Panel_goods.GetComponent ("UIPanel");
			if (show_mode == true) {
				uip.clipRange = new Vector4 (0f, -426, 640f, 580f);
				uip.clipOffset = new Vector2 (0f, 535f);
			} else {
				uip.clipRange = new Vector4 (0f, -426f, 640f, 780f);
			}
			Panel_goods.localPosition = new Vector3 (0, -607, 0);
		}
	}

	/// <summary>
	/// Fills the placeholders from the item's stats, so "HP +#hp#" with hp 50 becomes "HP +50".
	/// </summary>
	string get_final_tips (Item_goodsInfo info)
	{
		string tips = info.tips.Replace ("#hp#", info.hp.ToString ());
		tips = tips.Replace ("#dmg#", info.dmg.ToString ());
		tips = tips.Replace ("#def#", info.def.ToString ());
		tips = tips.Replace ("#spd#", info.spd.ToString ());
		return tips;
	}

	void click_use (GameObject go)
	{
		// Item 2100006 sends cmd_req_3013. For type 13, only items 2100550 and 2100551 send
		// cmd_req_1032, with 4600022 and 4600034 respectively.
		if (oneinfo.id == 2100006) {
			PhpManager.request (new cmd_req_3013 (LoginProcess.key_id));
		} else if (oneinfo.type == 13) {
			if (oneinfo.id == 2100550) {
				// Hiding the button blocks a second request until click_goods shows it again.
				NGUITools.SetActive (go, false);
				PhpManager.request (new cmd_req_1032 (LoginProcess.key_id, 4600022));
			} else if (oneinfo.id == 2100551) {
				NGUITools.SetActive (go, false);
				PhpManager.request (new cmd_req_1032 (LoginProcess.key_id, 4600034));
			}
		}
	}

	void click_sell (GameObject go)
	{

		GameObject panel_sell_goods = ModuleManager.loadModule ("panel/Panel_sell_goods");
		PanelSellGoods psg = (PanelSellGoods)panel_sell_goods.GetComponent ("PanelSellGoods");
		//参数传递1
		NumGoods ng = new NumGoods ();
		ng.item_id = oneinfo.id;
		ng.item_num = BagManager.get_goods_num_by_id (ng.item_id);


		psg.init (ng);
	}

	void click_weishi (GameObject go)
	{
		// Only items 2100002 to 2100004 open the pet feeding list.
		if (oneinfo.id >= 2100002 && oneinfo.id <= 2100004) {
			PetManager.init_petlist_food ();
		}
	}

	//===================================================================
	void click_zb (GameObject go)
	{
		hide_xiangxi ();
		// Each category button closes the detail pane and redraws the grid from one bucket;
		// bag_goods stays unchanged.
		sort_arr = get_numgoods_by_index (1);
		show_one_bag ();
	}

	void click_cl (GameObject go)
	{
		hide_xiangxi ();
		sort_arr = get_numgoods_by_index (2);
		show_one_bag ();
	}

	void click_sh (GameObject go)
	{
		hide_xiangxi ();
		sort_arr = get_numgoods_by_index (3);
		show_one_bag ();
	}

	void click_xh (GameObject go)
	{
		hide_xiangxi ();
		sort_arr = get_numgoods_by_index (4);
		show_one_bag ();
	}

	void click_sort_back (GameObject go)
	{
		hide_xiangxi ();
		// Shows the sort button again, slides the category menu back to x 400, and redraws the
		// full, already sorted bag.
		NGUITools.SetActive (items_zhu.Find ("btn_sort").gameObject, true);
		iTween.MoveTo (items_zhu.Find ("mc_sort").gameObject, iTween.Hash ("x", 400, "time", 0.5f));
		show_bag ();
	}

	void click_sort (GameObject go)
	{
		// Hides the sort button and slides the category menu in to x 0.
		NGUITools.SetActive (go, false);
		iTween.MoveTo (items_zhu.Find ("mc_sort").gameObject, iTween.Hash ("x", 0, "time", 0.5f));
	}

	void click_close (GameObject go)
	{
		SoundManager.playclickback ();
		// Tells the main page to return before this panel is destroyed.
		ZhuYeEvent.owner.publish (new EventData ("event_click_back_to_zhuye"));
		destroy ();
	}

	void destroy ()
	{
		Destroy (gameObject);
	}

	void OnDestroy ()
	{
		// Both publishers outlive this panel, so the handlers are removed before the object goes.
		EventPublisher.owner.OnPublish -= getevent;
		ZhuYeEvent.owner.OnPublish -= click_zhuye;
	}

}
