/*
 * Runs the pet feeding panel. It builds a two-column scrolling grid of OnePetInList cards, one per
 * owned pet, with pets in the formation listed first. Three food buttons choose the selected food.
 * Clicking a card in mode 3 feeds it after a level cap check and a stock check, and moves on the
 * feeding guide. The panel listens to three publishers. Response 1012 is passed on to the matching
 * card and refreshes that food's count. Equipment events re-init the current pet's card. The home
 * event closes the panel. A card is found by its index in my_pets, so the list order and the child
 * names have to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelPetsFood : MonoBehaviour
{

		private Transform pet_zhu;
		private List<OnePetInfo> my_pets;
		private List<Pet_baseInfo> other_list;
		private Transform panel_list;
		private Transform mc_select;
		/// <summary>
		/// Default selection, matching the first food button that show_food marks.
		/// </summary>
		private int select_food = 2100002;
		/// <summary>
		/// Counts feeds made during guide step 4005116. After three, that step is finished.
		/// </summary>
		private int yindao_index = 0;
		private Transform mc_di_make_panel_cant_move;
		private int panel_height;
		private int panel_box_height;
		public int show_mode { get; set;}
	
		/// <summary>
		/// show_list has to run before anything that looks up "pre_one_pet_list" children.
		/// init_panel_size comes last, adding the scroll view after the cards exist.
		/// </summary>
		public void Start ()
		{
			this.show_mode = 3;
			this.pet_zhu = transform.Find ("pet_zhu");
			this.mc_select = pet_zhu.Find ("mc_select");
			my_pets = UserInfoManager.my_pets;
			sort_my_pets ();
			this.panel_list = this.pet_zhu.Find ("mc").Find ("panel_list");
			mc_di_make_panel_cant_move = panel_list.Find ("mc_box").Find ("mc_di_make_panel_cant_move");
			show_list ();
			UIEventListener.Get (pet_zhu.Find ("close").gameObject).onClick = click_close;
			PhpManager.publisher.OnPublish += cmd_res;
			EventPublisher.owner.OnPublish += getevent;
			ZhuYeEvent.owner.OnPublish += click_zhuye;

			show_food ();
				
			if (UserInfoManager.base_info.user_level == 3 && XinShouYinDaoManager.is_need_yindao_new(4005116)) {
				Vector3 xin_yindao_position = pet_zhu.Find ("btn_" + 2100002).position;
				XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion(xin_yindao_position), true, 100, 100);	
			}
			
			init_panel_size ();
		}

		/// <summary>
		/// Pets in the formation are inserted at index 0 one by one, so they come out in reverse
		/// order of each other. For example, A (in), B, C (in) becomes C, A, B.
		/// </summary>
		void sort_my_pets ()
		{
				my_pets = new List<OnePetInfo> ();
				for (int i=0, max=UserInfoManager.my_pets.Count; i<max; i++) {
						if (UserInfoManager.is_on_zhenxing (UserInfoManager.my_pets [i].pet_id)) {
								my_pets.Insert (0, UserInfoManager.my_pets [i]);
						} else {
								my_pets.Add (UserInfoManager.my_pets [i]);
						}
				}
		}

		private void init_panel_size ()
		{
				panel_height = UIManager.screen_height - config.up_down_ui_height;
				print (panel_height + "++++++++1++++++" + panel_list.localPosition);
				UIPanel panel_scroll = (UIPanel)panel_list.GetComponent ("UIPanel");
				int num = my_pets.Count;
				// Integer division gives the rows beyond the first, so 5 pets give 150 + 2 * 150 =
				// 450. The result is never smaller than the visible height.
				panel_box_height = 150 + (num / 2) * 150;
				if (panel_box_height < panel_height) {
						panel_box_height = panel_height;
				}
				print (panel_height + "++++++++11++++++" + panel_list.localPosition);
				panel_scroll.baseClipRegion = new Vector4 (0, 0, 640, panel_height);
				// Shifting the clip by half its height puts the top of the visible area at the
				// panel's origin, where the first row starts.
				panel_scroll.clipOffset = new Vector2 (0, -panel_height / 2);
				print (panel_height + "++++++++111++++++" + panel_list.localPosition);
				// The backing sprite is centered half the content height down and sized to the
				// content. It carries the drag handler that is bound to the new scroll view, so
				// dragging empty space scrolls the list.
				mc_di_make_panel_cant_move.localPosition = new Vector3 (0, -panel_box_height / 2, 0);
				UISprite mc_di_sprite = (UISprite)mc_di_make_panel_cant_move.GetComponent ("UISprite");
				mc_di_sprite.SetDimensions (640, panel_box_height);
				print (panel_height + "++++++++1111++++++" + panel_list.localPosition);
				panel_list.gameObject.AddComponent<UIScrollView> ();
				UIScrollView sv = (UIScrollView)panel_list.GetComponent ("UIScrollView");
				sv.movement = UIScrollView.Movement.Vertical;
				UIDragScrollView ss = (UIDragScrollView)mc_di_make_panel_cant_move.GetComponent ("UIDragScrollView");
				ss.scrollView = sv;
				print ("+++++++2+++++++" + panel_list.localPosition);
		}		

		void show_food ()
		{
				// Button names are "btn_" plus the food id, which click_food and cmd_res rely on.
				for (int i = 2100002; i < 2100005; i++) {
						Transform btn_i = pet_zhu.Find ("btn_" + i);
						int num = BagManager.get_goods_num_by_id (i);
						UIUtil.showTxt (btn_i.Find ("Label").gameObject, num);
			
						UIEventListener.Get (btn_i.gameObject).onClick = click_food;
			
						if (i == 2100002) {
								mc_select.transform.localPosition = btn_i.transform.localPosition;
						}
				}
		}
		/*
		 * 新引导第2轮 新手喂食
		 * 
		 * */
		
		void yindao_eat ()
		{
				if (UserInfoManager.base_info.user_level == 3 && XinShouYinDaoManager.is_need_yindao_new(4005116)) {
						Vector3 xin_yindao_position = panel_list.Find ("pre_one_pet_list" + yindao_index).position;
						XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (xin_yindao_position), true, 100, 100);
				}
		}

		private void click_food (GameObject go)
		{
				// Drops the four characters of "btn_" to recover the food id.
				select_food = int.Parse (go.name.Substring (4));
				mc_select.transform.localPosition = go.transform.localPosition;
				NGUITools.SetActive (mc_select.gameObject, true);
				yindao_eat ();
		}
		
		private void click_zhuye(EventBasic eb)
		{
				print("PanelPetsList==click_zhuye"+eb.eventname);
				if (eb.eventname == "event_click_zhuye") {
						destroy ();
				}
		}
	
		private void getevent (EventBasic eb)
		{
				EventData ebb = eb as EventData;
				if (ebb != null) {
						if (ebb.eventname == "event_pet_put_on_zhuangbei") {
								update_pet_four_state ();
						}
						
						if (ebb.eventname == "event_update_pet_info_when_tupo") {
								update_pet_four_state ();
						}
				}
		}

		/// <summary>
		/// Only response 1012 is handled. The card is found by the pet key id in the response, and
		/// the button label is refreshed from the bag count for the returned item id.
		/// </summary>
		private void cmd_res (CMD_RES_BASIC cmd)
		{
				switch (cmd.cmdid) {
				case 1012:
						cmd_res_1012 res_1012 = cmd as cmd_res_1012;
						print ("=======喂食完成==++++++cmd_res=food_id=="+res_1012.petdata.id);
						GameObject aim_one_pet = find_pet_by_keyid (res_1012.petdata.id);
						OnePetInList pet_info = (OnePetInList)aim_one_pet.GetComponent ("OnePetInList");
						pet_info.update_data (res_1012.petdata);
			
						Transform btn_i = pet_zhu.Find ("btn_" + res_1012.numgoods.item_id);
						int num = BagManager.get_goods_num_by_id (res_1012.numgoods.item_id);
						UIUtil.showTxt (btn_i.Find ("Label").gameObject, num);
						break;
				}
		}
		
		/// <summary>
		/// Returns the card whose index in my_pets holds this key id, or null when none matches.
		/// </summary>
		public GameObject find_pet_by_keyid (int keyid)
		{
				for (int i = 0; i < my_pets.Count; i++) {
						if (my_pets [i].data.id == keyid) {
								return panel_list.Find ("pre_one_pet_list" + i).gameObject;
						}
				}
				return null;
		}

		/// <summary>
		/// Re-runs init on the card of the pet that PetManager marks as currently shown, so it
		/// redraws its whole state in the panel's current mode.
		/// </summary>
		public void update_pet_four_state ()
		{
				int num = my_pets.Count;
				for (int i=0; i<num; i++) {
						if (my_pets [i].data.id == PetManager.current_show_pet_key_id) {
								GameObject go = panel_list.Find ("pre_one_pet_list" + i).gameObject;
								OnePetInList js = (OnePetInList)go.GetComponent ("OnePetInList");
								js.init (my_pets [i], show_mode, -1);
						}
				}
		}
	
		public void show_list ()
		{
				int num = my_pets.Count;
				for (int i=0; i< num; i++) {
						GameObject one = UIUtil.makeui ("prefab/pre_one_pet_list");
						one.transform.parent = panel_list;
						// Two columns at x -150 and 150, with rows 150 apart starting at y -70.
						// For example, i = 3 is placed at (150, -220).
						one.transform.localPosition = new Vector3 (-150 + (i % 2) * 300, -70 - 150 * (i / 2), 0);
						one.transform.localScale = Vector3.one;

						UIEventListener.Get (one).onClick = click_one;
						one.name = "pre_one_pet_list" + i;
						UIUtil.load_icon (one.transform.Find ("mc_quality").Find ("di_heifk").gameObject, "resource_svn/res/pet/icon/" + my_pets [i].info.res_id,1,1f,false,false);
			
						one.AddComponent<UIDragScrollView> ();
						OnePetInList ss = (OnePetInList)one.GetComponent ("OnePetInList");
						ss.init (my_pets [i], show_mode, i);
				}
		}

		public void click_one_other (GameObject one)
		{

		}

		public void click_one (GameObject one)
		{
				XinShouYinDaoManager.hide_yuan ();
				// Removes the 16 characters of "pre_one_pet_list" to get the index into my_pets.
				int cur_num = int.Parse (one.name.Substring (16));
				OnePetInList pet_info = (OnePetInList)one.GetComponent ("OnePetInList");
				if (show_mode == 3) {
						// Feeding is refused with alert 1063 only when the pet is at or above the
						// player's level and its experience equals the total for the player's
						// level.
						if (my_pets [cur_num].data.pet_level>=UserInfoManager.base_info.user_level) {


								Pet_expInfo exp_info = Pet_expInfo.getItem(4200000+UserInfoManager.base_info.user_level);
								if(my_pets [cur_num].data.pet_exp==exp_info.total)
								{
									Alert.show(1063,string.Empty);	
									return;
								}
						}
						if(BagManager.get_goods_num_by_id(select_food)>0)
						{
							pet_info.eat_food (select_food);
							if(XinShouYinDaoManager.is_need_yindao_new(4005116))
							{
								yindao_index++;
								if(yindao_index<3)
								{
									yindao_eat();
								}
								else
								{
									XinShouYinDaoManager.finish_yindao_new(4005116);
									if(XinShouYinDaoManager.is_need_yindao_new(4005117))
									XinShouYinDaoManager.show (4005117);
								}	
							}
						}
						else
						{
							// If all three foods are at zero, the player gets the guide for step
							// 4005117 or alert 1056. If only the selected food is empty, alert
							// 1058 is shown.
							int apple_num = BagManager.get_goods_num_by_id(2100002);
							int bone_num = BagManager.get_goods_num_by_id(2100003);
							int fish_num = BagManager.get_goods_num_by_id(2100004);
							if(apple_num==0&&bone_num==0&&fish_num==0)
							{
							
								if(!XinShouYinDaoManager.is_need_yindao_new(4005116) && XinShouYinDaoManager.is_need_yindao_new(4005117))
								{
										PanelBag.need_yindao_apple = false;
										XinShouYinDaoManager.finish_yindao_so_str("eat_apple");
										if(XinShouYinDaoManager.is_need_yindao_so_str("not_enough_food"))
										{
											XinShouYinDaoManager.show (4005117);
										}
								}
								else
									Alert.show(1056,string.Empty);	
							}
							else
								Alert.show(1058,string.Empty);
						}
				} else {
						PetManager.init_petinfo (my_pets [cur_num].data.id);	
				}
		}
		
		public void click_close (GameObject go)
		{
			ModuleManager.loadModule ("panel/" + "Panel_petlist");
			destroy ();
		}
		
		/// <summary>
		/// Only the home-event subscription is removed here. OnDestroy removes the other two, so
		/// they are dropped whatever destroys the object.
		/// </summary>
		public void destroy ()
		{
				print ("++destroy+");
				ZhuYeEvent.owner.OnPublish -= click_zhuye;
				Destroy (this.gameObject);
		
		}
		
	
		void OnDestroy ()
		{
				PhpManager.publisher.OnPublish -= cmd_res;
				EventPublisher.owner.OnPublish -= getevent;
		}
}
