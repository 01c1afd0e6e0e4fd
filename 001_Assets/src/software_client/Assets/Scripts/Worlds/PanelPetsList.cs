/*
 * Builds the scrollable pet catalogue as a two-column grid, with columns 300 apart and rows 150
 * apart. Pets whose summon items are in the bag come first, then owned pets (those on the
 * formation first), then a label, then the remaining unowned pets, added one per frame. Start
 * fixes the order: owned pets are sorted before the unowned lists are split, and those lists are
 * counted before tiles and the label are placed. Tiles are named with a shared prefix plus the pet
 * id, and clicks, refreshes and summon results find them by that name. Handlers on three
 * publishers are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 宠物图鉴
/// </summary>
public class PanelPetsList : MonoBehaviour
{
	private Transform pet_zhu;
	private List<OnePetInfo> my_pets;
	private List<Pet_baseInfo> other_list; // 未召唤
	private List<Pet_baseInfo> can_zhanhuan_list; // 物品足够，可以召唤

	private Transform txt_weizhaohuan;

	private Transform panel_list;
	private Transform mc_di_make_panel_cant_move;

	private int panel_height;
	private int panel_box_height;
	private string pre_one_pet_list = "pre_one_pet_list";

	public int show_mode { get; set; }

	public void Start()
	{
		show_mode = 1;
		pet_zhu = transform.Find ("pet_zhu");
		my_pets = UserInfoManager.my_pets;
		sort_my_pets ();
		panel_list = pet_zhu.Find ("mc").Find ("panel_list");
		mc_di_make_panel_cant_move = panel_list.Find ("mc_box").Find ("mc_di_make_panel_cant_move");
		txt_weizhaohuan = panel_list.Find ("txt_weizhaohuan");
		get_other_list ();
		show_list ();
		show_can_zhanhuan ();
		// Places the label under the last row of summonable and owned tiles. Both branches give
		// rows = ceil(total/2), so 5 tiles give 3 rows and y = -60 - 450 = -510.
		if ((my_pets.Count + can_zhanhuan_list.Count) % 2 == 0) {
			txt_weizhaohuan.localPosition = new Vector3 (0, -60 - ((my_pets.Count + can_zhanhuan_list.Count) / 2) * 150, 0);
		} else {
			txt_weizhaohuan.localPosition = new Vector3 (0, -60 - ((my_pets.Count + can_zhanhuan_list.Count + 1) / 2) * 150, 0);
		}
		// Runs as a coroutine that reads the label's y set above and spreads tile creation over
		// frames.
		StartCoroutine (show_other_list ());

		UIEventListener.Get (pet_zhu.Find ("close").gameObject).onClick = click_close;
		UIEventListener.Get (pet_zhu.Find ("btn_food").gameObject).onClick = click_food;
		PhpManager.publisher.OnPublish += cmd_res;
		
		// The food button is hidden below level 3. The guide branches below highlight it at level
		// 3, or a specific pet tile at level 8, while their guide steps are still pending.
		if (UserInfoManager.base_info.user_level < 3) {
			NGUITools.SetActive (pet_zhu.Find ("btn_food").gameObject, false);
		}
		EventPublisher.owner.OnPublish += getevent;
		ZhuYeEvent.owner.OnPublish += click_zhuye;
		if (UserInfoManager.base_info.user_level == 3 && XinShouYinDaoManager.is_need_yindao_new (4005116)) {
			Vector3 v3 = pet_zhu.Find ("btn_food").position;
			XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (v3), true, 100, 100);		
		} else if (UserInfoManager.base_info.user_level == 8 && XinShouYinDaoManager.is_need_yindao_new (4005121)) {
			Vector3 v3 = panel_list.Find (pre_one_pet_list + "4600001").position;
			XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (v3), true, 100, 100);		
		}
		OtherEvent.owner.publish (new EventData ("event_hide_zhuye_pets"));
		init_panel_size ();
	}

	private void sort_my_pets ()
	{
		my_pets = new List<OnePetInfo> ();
		// Formation pets are inserted at the front and others appended, so [A on, B, C on] becomes
		// [C, A, B]. The owned tiles and their indices follow this list.
		for (int i=UserInfoManager.my_pets.Count,k=0; k<i; k++) {
			if (UserInfoManager.is_on_zhenxing (UserInfoManager.my_pets [k].pet_id)) {
				my_pets.Insert (0, UserInfoManager.my_pets [k]);
			} else {
				my_pets.Add (UserInfoManager.my_pets [k]);
			}
		}
	}

	private void init_panel_size ()
	{
		// The visible height is the screen minus the fixed top and bottom UI. The clip region is
		// 640 wide, and its offset puts the panel's top edge at local y 0.
		panel_height = UIManager.screen_height - config.up_down_ui_height;
		print (panel_height + "++++++++1++++++" + panel_list.localPosition);
		UIPanel uipanel = (UIPanel)panel_list.GetComponent ("UIPanel");
		int fight_num = get_total_fight_pets_num ();
		// The background covers every non-bad pet in the base data, two per row plus one row: 9
		// such pets give 150 + 4*150 = 750. It is never shorter than the visible area, and it is
		// centred at -height/2 so it hangs down from y 0.
		panel_box_height = 150 + (fight_num / 2) * 150;
		if (panel_box_height < panel_height) {
			panel_box_height = panel_height;
		}
		print (panel_height + "++++++++11++++++" + panel_list.localPosition);
		uipanel.baseClipRegion = new Vector4 (0, 0, 640, panel_height);
		uipanel.clipOffset = new Vector2 (0, -panel_height / 2);
		print (panel_height + "++++++++111++++++" + panel_list.localPosition);
		mc_di_make_panel_cant_move.localPosition = new Vector3 (0, -panel_box_height / 2, 0);
		UISprite sp = (UISprite)mc_di_make_panel_cant_move.GetComponent ("UISprite");
		sp.SetDimensions (640, panel_box_height);
		print (panel_height + "++++++++1111++++++" + panel_list.localPosition);

		// The scroll view is created here and linked to the background's drag component, so
		// dragging between tiles also scrolls the list.
		panel_list.gameObject.AddComponent<UIScrollView> ();
		UIScrollView uis = (UIScrollView)panel_list.GetComponent ("UIScrollView");
		uis.movement = UIScrollView.Movement.Vertical;

		UIDragScrollView ds = (UIDragScrollView)mc_di_make_panel_cant_move.GetComponent ("UIDragScrollView");
		ds.scrollView = uis;
		print ("+++++++2+++++++" + panel_list.localPosition);
	}

	private void click_food (GameObject go)
	{
		ModuleManager.loadModule ("panel/Panel_petlist_food");
		Destroy (gameObject);
	}

	private void show_can_zhanhuan ()
	{
		for (int i=0; i<can_zhanhuan_list.Count; i++) {
			GameObject one = UIUtil.makeui ("prefab/pre_one_pet_list_not_get");
			one.transform.parent = panel_list;
			one.transform.localPosition = new Vector3 (-150 + (i % 2) * 300, -70 - 150 * (i / 2), 0);
			one.transform.localScale = Vector3.one;
			one.name = pre_one_pet_list + can_zhanhuan_list [i].id;
			print ("can_zhanhuan_list[i].id+" + can_zhanhuan_list [i].id);
			UIUtil.load_icon (one.transform.Find ("mc_quality").Find ("di_heifk").gameObject, "resource_svn/res/pet/icon/" + can_zhanhuan_list [i].res_id, 0, 1, false, false);
			OnePetNotGet op = (OnePetNotGet)one.GetComponent ("OnePetNotGet");
			op.init (can_zhanhuan_list [i]);
		}
	}

	private void click_zhuye (EventBasic eb)
	{
		if (eb.eventname == "event_click_zhuye") {
			destroy ();
		}
	}

	private void getevent (EventBasic eb)
	{
		print ("PanelPetsList==getevent====================--------------++++++++++++" + eb.eventname);
		EventData data = eb as EventData;
		if (data != null) {
			// event_pet_put_on_zhuangbei, event_update_pet_info_when_tupo and
			// event_update_pet_info_when_jinhua redraw only the viewed pet's tile.
			// event_zhuangbei_one_item redraws every owned tile.
			if (data.eventname == "event_pet_put_on_zhuangbei") {
				update_pet_four_state ();
			}
			if (data.eventname == "event_update_pet_info_when_tupo") {
				update_pet_four_state ();
			}
			if (data.eventname == "event_zhuangbei_one_item") {
				update_pet_four_state_all ();
			} else if (data.eventname == "event_update_pet_info_when_jinhua") {
				update_pet_four_state ();
			}
		}
	}

	private void cmd_res (CMD_RES_BASIC cmd)
	{
		switch (cmd.cmdid) {
		// A summon result sets the bag count from the returned goods. If a tile for that pet id
		// exists, an owned tile is built at its position and the old tile is destroyed.
		case 1013:
			cmd_res_1013 c = cmd as cmd_res_1013;
			BagManager.change_item_num (c.numgoods.item_id, c.numgoods.item_num);
			print ("=======新召唤了一个宠物==++++++cmd_res=food_id==" + c.petdata.pet_id);
			Transform t = panel_list.Find (pre_one_pet_list + c.petdata.pet_id);
			if (t != null) {
				GameObject obj = t.gameObject;
				print ("=======新召唤了一个宠物==++++++cmd_res=food_id==" + c.petdata.pet_id);
				zhanhuan_a_pet (obj.transform.localPosition, new OnePetInfo (c.petdata.pet_id, c.petdata, false, null));
				Destroy (obj);
			}
			break;
		}
	}

	/// <summary>
	///根据宠物的数据id来找宠物的gameobject
	/// </summary>
	public GameObject find_pet_by_keyid (int keyid)
	{
		// Matches on the pet's data id rather than its pet id, and returns null when no owned pet
		// matches.
		for (int i=0,k=my_pets.Count; i<k; i++) {
			if (my_pets [i].data.id == keyid) {
				return pet_zhu.Find (pre_one_pet_list + my_pets [i].pet_id).gameObject;
			}
		}
		return null;
	}

	private IEnumerator show_other_list ()
	{
		int num = other_list.Count;
		// yield return 0 waits one frame, so one tile is created per frame. Tiles sit 110 below
		// the label, two per row.
		for (int i=0; i<num; i++) {
			GameObject one = UIUtil.makeui ("prefab/pre_one_pet_list_not_get");
			one.transform.parent = panel_list;
			one.transform.localPosition = new Vector3 (-150 + (i % 2) * 300, (float)txt_weizhaohuan.localPosition.y - 150 * (i / 2) - 110f, 0);
			one.transform.localScale = Vector3.one;
			UIEventListener.Get (one).onClick = click_one_other;
			one.name = pre_one_pet_list + other_list [i].id;
			Transform icon = UIUtil.load_icon (one.transform.Find ("mc_quality").Find ("di_heifk").gameObject, "resource_svn/res/pet/icon/" + other_list [i].res_id, 0, 1, false, false);
			OnePetNotGet op = (OnePetNotGet)one.GetComponent ("OnePetNotGet");
			one.AddComponent<UIDragScrollView> ();
			op.init (other_list [i]);
			yield return 0;	
		}
		yield return 0;
	}

	public int get_total_fight_pets_num ()
	{
		List<Pet_baseInfo> petbase_list = Pet_baseInfo.getItems ();
		int allnum = petbase_list.Count;
		int hashnum = 0;
		for (int i=0; i<allnum; i++) {
			// Only entries with is_bad 0 count; the same test filters the lists built in
			// get_other_list.
			if (petbase_list [i].is_bad == 0) {
				hashnum++;
			}
		}
		return hashnum;
	}

	public void get_other_list ()
	{
		can_zhanhuan_list = new List<Pet_baseInfo> ();
		List<Pet_baseInfo> petbase_list = Pet_baseInfo.getItems ();
		other_list = new List<Pet_baseInfo> ();
		int itemcount = petbase_list.Count;
		int mine_count = my_pets.Count;
		// Each non-bad base pet that is not owned goes to can_zhanhuan_list when the bag holds at
		// least zhaohuan_num of its zhaohuan_id item, and to other_list otherwise. Owned pets are
		// left out of both.
		for (int j=0; j<itemcount; j++) {
			bool is_have = false;
			if (petbase_list [j].is_bad == 0) {
				for (int i=0; i<mine_count; i++) {
					if (petbase_list [j].id == my_pets [i].pet_id) {
						is_have = true;
						break;
					}
				}
				print (petbase_list [j].zhaohuan_id + "+-+-+-+" + petbase_list [j].id);
				if (!is_have) {
					int num = BagManager.get_goods_num_by_id (petbase_list [j].zhaohuan_id);
					if (num >= petbase_list [j].zhaohuan_num) {
						can_zhanhuan_list.Add (petbase_list [j]);
					} else {
						other_list.Add (petbase_list [j]);
					}
				}
			}
		}
		// other_list ends in reverse base-table order, which is the order the coroutine lays it
		// out.
		other_list.Reverse ();
	}

	/// <summary>
	///修改了宠物栏的物品，有itemid，所有的都要刷新
	/// </summary>
	public void update_pet_four_state_all ()
	{
		for (int i=0,k=my_pets.Count; i<k; i++) {
			GameObject obj = panel_list.Find (pre_one_pet_list + my_pets [i].pet_id).gameObject;
			OnePetInList op = (OnePetInList)obj.GetComponent ("OnePetInList");
			// Every owned tile is re-initialised with mode 1, not show_mode.
			op.init (my_pets [i], 1);
		}
	}

	/// <summary>
	///当前查看的宠物--写在一个更新宠物框装备的函数里面
	/// </summary>
	public void update_pet_four_state ()
	{
		for (int i=0,k=my_pets.Count; i<k; i++) {
			// Only the tile whose data id equals PetManager.current_show_pet_key_id is
			// re-initialised.
			if (my_pets [i].data.id == PetManager.current_show_pet_key_id) {
				GameObject obj = panel_list.Find (pre_one_pet_list + my_pets [i].pet_id).gameObject;
				OnePetInList op = (OnePetInList)obj.GetComponent ("OnePetInList");
				op.init (my_pets [i], show_mode);
			}
		}
	}

	/// <summary>
	///召唤一只新宠物
	/// </summary>
	public void zhanhuan_a_pet (Vector3 pos, OnePetInfo biginfo)
	{
		// Builds an owned tile in the slot the summonable tile held, then opens the new-pet
		// window. Summoning pet 4600003 also completes a guide step and hides its highlight.
		GameObject one = UIUtil.makeui ("prefab/pre_one_pet_list");
		one.transform.parent = panel_list;
	
		one.transform.localPosition = pos;

		one.transform.localScale = Vector3.one;
		UIEventListener.Get (one).onClick = click_one;
		one.name = pre_one_pet_list + biginfo.pet_id;
		UIUtil.load_icon (one.transform.Find ("mc_quality").Find ("di_heifk").gameObject, "resource_svn/res/pet/icon/" + biginfo.info.res_id, 0, 1, false, false);
		one.AddComponent<UIDragScrollView> ();
		OnePetInList op = (OnePetInList)one.GetComponent ("OnePetInList");
		op.init (biginfo, show_mode);
		
		GameObject win = ModuleManager.loadModule ("panel/Panel_get_new_pet");
		PanelGetNewPet inwin = (PanelGetNewPet)win.GetComponent ("PanelGetNewPet");
		inwin.init (biginfo.pet_id, false, 0);
		if (biginfo.pet_id == 4600003) {
			XinShouYinDaoManager.finish_yindao_new (4005114);
			XinShouYinDaoManager.hide_yuan ();
		}
	}

	public void show_yindao ()
	{
		if (XinShouYinDaoManager.is_need_yindao_new (4005115)) {
			XinShouYinDaoManager.hide_yuan ();
		}
	}

	private void show_list ()
	{
		GameObject one;
		int num = my_pets.Count;
		int jump = can_zhanhuan_list.Count;
		for (int i=0; i<num; i++) {
			one = UIUtil.makeui ("prefab/pre_one_pet_list");
			one.transform.parent = panel_list;
			int rightleft = (int)((i % 2 - 0.5f) * 640);
			// Owned tiles start after the summonable ones. With 3 summonable tiles, owned pet 0
			// takes slot 3, so x = -150 + 300 = 150 and y = -70 - 150 = -220.
			one.transform.localPosition = new Vector3 (-150 + ((i + jump) % 2) * 300, -70 - 150 * ((i + jump) / 2), 0);
			
             
			one.transform.localScale = Vector3.one;
			UIEventListener.Get (one).onClick = click_one;
			one.name = pre_one_pet_list + my_pets [i].pet_id;
			UIUtil.load_icon (one.transform.Find ("mc_quality").Find ("di_heifk").gameObject, "resource_svn/res/pet/icon/" + my_pets [i].info.res_id, 0, 1, false, false);
			one.AddComponent<UIDragScrollView> ();
			OnePetInList op = (OnePetInList)one.GetComponent ("OnePetInList");
			op.init (my_pets [i], show_mode, i);
		}
	

	}

	public void click_one_other (GameObject one)
	{
	}


	public void click_one (GameObject one)
	{
		// The pet id is read back from the tile name after the prefix (pre_one_pet_list4600001
		// gives 4600001), then mapped to the key id used to show pet details.
		int pet_id = int.Parse (one.name.Substring (pre_one_pet_list.Length));
		int keyid = PetManager.get_keyid_by_pet_id (pet_id);
		PetManager.init_petinfo (keyid);	
	}

	/// <summary>
	/// Clicks the close.
	/// </summary>
	/// <param name="go">Go.</param>
	public void click_close (GameObject go)
	{
		SoundManager.playclickback();
		// Tells the main screen to return before this panel is destroyed.
		ZhuYeEvent.owner.publish (new EventData ("event_click_back_to_zhuye"));
		destroy ();		
	}

	public void destroy ()
	{
		print ("++destroy+");
		// click_zhuye is removed before Destroy, and OnDestroy removes it again along with the
		// other two handlers. Removing a handler that is no longer attached has no effect.
		ZhuYeEvent.owner.OnPublish -= click_zhuye;
		Destroy (gameObject);
	}

	void OnDestroy ()
	{
		ZhuYeEvent.owner.OnPublish -= click_zhuye;
		PhpManager.publisher.OnPublish -= cmd_res;
		EventPublisher.owner.OnPublish -= getevent;
	}
}
