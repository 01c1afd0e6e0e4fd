/*
 * MonoBehaviour panel that shows a 3x3 grid of boxes and lets the player open them one by one.
 * init must be called after the module loads. It picks the mode (drop02 gives "high" art and key
 * 2400002, otherwise "low" and 2400001), subscribes cmd_res to PhpManager.publisher, wires the
 * buttons and builds the grid. Each click goes through click_icon and open, which sends
 * cmd_req_4006 and plays the key animation. The 4006 reply resyncs get_index, updates the bag and
 * reveals the reward. get_index and canclick are shared between the click path and the reply, and
 * canclick blocks new clicks until the reply arrives. click_close routes to the next screen by
 * source and battle id.
 */
using UnityEngine;
using System.Collections.Generic;

public class KaiBaoXiangPanel : MonoBehaviour
{
		/// <summary>
		/// Rows of goods from init. show_nine reads them as [row][col] with col 0 to 2.
		/// </summary>
		private List<List<NumGoods>> baoxiang_arr;
		private Transform mc_goods;
		private Transform mc_icons;
		/// <summary>
		/// Flattened in row order by show_nine; open sends the entry at get_index, so the reward
		/// order follows how many boxes have been opened, not which box was clicked.
		/// </summary>
		private List<NumGoods> player_get_arr;
		/// <summary>
		/// Count of boxes opened. open raises it right away, and the 4006 reply overwrites it with
		/// the server's index + 1.
		/// </summary>
		private int get_index = 0;
		private int GOLD = 2;
		private int need_key_id;
		private int battle_id;
		/// <summary>
		/// One flag per box, indexed by the box name i*3+j; 1 marks an opened box.
		/// </summary>
		private List<int> clicked_arr; 
		private int anm_index = 0;
		private bool canclick = true;
		/// <summary>
		/// Opens allowed before click_icon requires a key in the bag; init sets it to 3 in both
		/// modes.
		/// </summary>
		private int free_times=3;
		private bool drop02=false;
		private int show_lingqu_btn_need_click_time = 3;
		private bool is_from_fight=false;
		private bool is_from_saodang=false;
		/// <summary>
		/// Set by yindao when it shows a guide; click_close then goes home instead of continuing.
		/// </summary>
		private bool have_yindao = false;
		/// <summary>
		/// Prefix for sprite and sound names, either "low" or "high".
		/// </summary>
		private string low_high = "low";
		private bool clicked = false;
		private Transform mc_key;
		private int click_num=0;

		private int already_get=0;
	
	
		/// <summary>
		/// mc_key is found before any call that uses it. The -= before += keeps a single
		/// subscription if init runs twice on the same panel.
		/// </summary>
		public void init(List<List<NumGoods>> arr,bool _drop02,int _battle_id,bool _is_from_fight=false,bool _is_from_saodang=false)
		{
				click_num=0;

				is_from_fight = _is_from_fight;
				is_from_saodang=_is_from_saodang;
				drop02 = _drop02;
				battle_id = _battle_id;
				print("battle_id="+battle_id);
				get_index = 0;
				this.mc_goods = this.transform.Find ("mc_goods");
				this.mc_icons = this.transform.Find ("mc_icons");
				baoxiang_arr = arr;
				
				player_get_arr = new List<NumGoods> ();

				// Nine flags match the 3x3 grid; show_nine indexes this list by box number.
				clicked_arr = new List<int> { 0,0,0,0,0,0,0,0,0 };
				low_high = "low";
				mc_key = this.transform.Find ("mc_key");
				
				if (drop02) {
						SoundManager.playSoundByID("snd/ui/baokaixiangzi");
						low_high="high";
						UIUtil.changeSprite (mc_key.Find ("key").gameObject,low_high+"_key"  );
						need_key_id = 2400002;
						ShangdianInfo away = ShopManager.get_info_by_goods_id (need_key_id);
						// The cost text shows the shop price of the key times 3, the amount
						// click_buy requests.
						UIUtil.showTxt (mc_key.Find ("mc_diamond").Find ("txt_free").gameObject, away.money_num * 3);
						free_times = 3;
						show_key_num (""+free_times);
			
						// The diamond buy block stays hidden until show_info_back finds no keys
						// left.
						NGUITools.SetActive (mc_key.Find ("mc_diamond").gameObject, false);
				} else {
						need_key_id = 2400001;
						ShangdianInfo away = ShopManager.get_info_by_goods_id (need_key_id);
						UIUtil.showTxt (mc_key.Find ("mc_diamond").Find ("txt_free").gameObject, away.money_num * 3);
						free_times = 3;
						show_key_num (""+free_times);
						NGUITools.SetActive (mc_key.Find ("mc_diamond").gameObject, false);
				}
				
				PhpManager.publisher.OnPublish -= cmd_res;
				PhpManager.publisher.OnPublish += cmd_res;
					
				UIEventListener.Get (this.transform.Find ("btn_lingqu").gameObject).onClick = click_lingqu;
				UIEventListener.Get (this.transform.Find ("btn_ok").gameObject).onClick = click_close;
		
				canclick = true;
				UIEventListener.Get (mc_key.gameObject).onClick = click_buy;
					
				NGUITools.SetActive (this.transform.Find ("btn_lingqu").gameObject, false);
				
				if (free_times == 0) {
						show_back_btn ();
				}
				
				// While guide step 4005109 is pending, btn_ok is hidden.
				if (XinShouYinDaoManager.is_need_yindao_new (4005109)) {
						hide_back_btn ();
				}
				
				// For saodang, mc_saodang and mc_exp are reset to the origin, fade to transparent
				// over 2 s and rise to y 100. The grid appears 1 s later through Invoke, which
				// looks up show_nine by its string name, so renaming that method stops the grid
				// from appearing.
				if (is_from_saodang) {
						this.transform.Find ("mc_saodang").localPosition = Vector3.zero;
						TweenColor.Begin (this.transform.Find ("mc_saodang").gameObject, 2f, new Color (1f, 1f, 1f, 0f));
						iTween.MoveTo (this.transform.Find ("mc_saodang").gameObject, iTween.Hash ("time", 2, "y", 100));
						
						this.transform.Find ("mc_exp").localPosition = Vector3.zero;
						TweenColor.Begin (this.transform.Find ("mc_exp").gameObject, 2f, new Color (1f, 1f, 1f, 0f));
						iTween.MoveTo (this.transform.Find ("mc_exp").gameObject, iTween.Hash ("time", 2, "y", 100));
						Invoke ("show_nine", 1);
				} else {
						show_nine ();
				}
				if(is_from_fight&&FightManager.battleinfo.id==6500001){
					NGUITools.SetActive (this.transform.Find ("btn_ok").gameObject, false);
				}
				print("low_high="+low_high);
		}
	
		/// <summary>
		/// Spacing of 180 places x at j*180-180 (-180, 0, 180) and y at -i*180+180 (180, 0, -180);
		/// e.g. row 1, column 2 lands at (180, 0) and is named "5". click_icon parses that name
		/// back into the position.
		/// </summary>
		private void show_nine(){
				int jian = 180;
				for (int i = 0; i<baoxiang_arr.Count; i++) {
						for (int j = 0; j<3; j++) {
								GameObject one = UIUtil.makeui ("prefab/pre_one_kaibaoxiang");
								one.transform.parent = this.mc_goods;
								one.transform.localScale = Vector3.one;
								one.transform.localPosition = new Vector3 (0, 0, 0);
								player_get_arr.Add (baoxiang_arr [i] [j]);
				
								iTween.MoveTo (one, iTween.Hash ("x", (j % 3) * jian - jian, "y", -i * jian + jian));
								UIEventListener.Get (one).onClick = click_icon;
								one.name = "" + (i*3+j);
				
								UIUtil.changeSprite (one.transform.Find ("mc_ro").gameObject,low_high+"_guang");
								one.transform.Find ("mc_ro").localScale = Vector3.one * 1.5f;
								// The glow stays hidden until play_anm turns it on for the opened
								// box.
								NGUITools.SetActive (one.transform.Find ("mc_ro").gameObject, false);
								if(drop02){
								// In drop02 mode, boxes below get_index get the opened sprite and
								// flag. get_index is 0 right after init, so a call from init marks
								// none.
								if((i*3+j)<get_index){
									clicked_arr[i*3+j] = 1;
									UIUtil.changeSprite (one.transform.Find ("xiao_bg").gameObject,low_high+"_baoxiang04");
								}else{
									UIUtil.changeSprite (one.transform.Find ("xiao_bg").gameObject,low_high+"_baoxiang00");
								}
								}
						}
				}
		}
	
		private void show_lingqu_btn(){
	
				// Once get_index reaches the threshold of 3, btn_ok is swapped for btn_lingqu.
				if (get_index >= show_lingqu_btn_need_click_time) {
						NGUITools.SetActive (this.transform.Find ("btn_ok").gameObject, false);
						NGUITools.SetActive (this.transform.Find ("btn_lingqu").gameObject, true);
				}
		}
	
		private void show_back_btn(){
				NGUITools.SetActive (this.transform.Find ("btn_ok").gameObject, true);
				NGUITools.SetActive (this.transform.Find ("btn_lingqu").gameObject, false);
		}
	
		private void hide_back_btn(){
				NGUITools.SetActive (this.transform.Find ("btn_ok").gameObject, false);
		}
	
		/// <summary>
		/// Restores the back button and moves every revealed icon under mc_icons to (-35, -700).
		/// </summary>
		private void click_lingqu(GameObject go){
				show_back_btn ();
				foreach (Transform one in mc_icons) {
						iTween.MoveTo (one.gameObject, iTween.Hash ("x", -35, "y", -700));
				}
		}
	
		private void click_buy(GameObject go){
				// Acts only while the diamond block is visible, which show_info_back sets when no
				// keys are left; it requests 3 of the current key, and the reply is handled in
				// case 5005.
				if (mc_key.Find ("mc_diamond").gameObject.activeSelf) {
						SoundManager.playSoundByID("snd/ui/UI_buydiamond");
						PhpManager.request (new cmd_req_5005(LoginProcess.key_id, need_key_id, 3));
				}
		}
	
		/// <summary>
		/// Levels 3, 8, 10 and 15 show a guide if it is still pending and set have_yindao. Levels 5
		/// to 7 only send cmd_req_1021 and leave have_yindao unchanged.
		/// </summary>
		private void yindao(){
				int cur_level = UserInfoManager.base_info.user_level;
				if (cur_level == 3 && XinShouYinDaoManager.is_need_yindao_new (4005116)) {
						have_yindao = true;
						XinShouYinDaoManager.show (4005116);
				} else if (cur_level == 5 || cur_level == 6 || cur_level == 7) {
						PhpManager.request (new cmd_req_1021 (LoginProcess.key_id));
				} 
				if (cur_level == 8 && XinShouYinDaoManager.is_need_yindao_new (4005121)) {
						have_yindao = true;
						XinShouYinDaoManager.show (4005121);
				}
				if (cur_level == 10 && XinShouYinDaoManager.is_need_yindao_new (4005123)) {
						have_yindao = true;
						XinShouYinDaoManager.show (4005123);
				}

				if (cur_level == 15 && XinShouYinDaoManager.is_need_yindao_new (4005124)) {
						have_yindao = true;
						XinShouYinDaoManager.show (4005124);
				}
		}
		/// <summary>
		/// Each branch ends by destroying the panel. saodang only handles guides; fight first calls
		/// click_quit, handles the same guides, then opens the fuben map or home. With neither
		/// source flag set, the panel is only destroyed.
		/// </summary>
		private void click_close(GameObject go){
				if (is_from_saodang) {
						if (FightManager.battleinfo.id == 6500001) {
								if (XinShouYinDaoManager.is_need_yindao_new (4005130)) {
										XinShouYinDaoManager.finish_yindao_new (4005130);
								}
								// If guide 4005111 is pending, it is shown, the game goes home and
								// the method returns before any further routing.
								if (XinShouYinDaoManager.is_need_yindao_new (4005111)) {
									XinShouYinDaoManager.show (4005111);
									FightManager.show_home ();
									Destroy (this.gameObject);
									return;
								}
						} else if (FightManager.battleinfo.id == 6520101) {
								if (XinShouYinDaoManager.is_need_yindao_new (4005101)) {
										XinShouYinDaoManager.finish_yindao_new (4005101);
										XinShouYinDaoManager.show (4005107);
								}
						}else if(FightManager.battleinfo.id==6500015){
						}
						else {
								yindao ();
						}
						if (have_yindao) {
								FightManager.show_home ();
								Destroy (this.gameObject);
								return;
						}
				
				
				} else if (is_from_fight) {
						FightManager.click_quit (null);
						if (FightManager.battleinfo.id == 6500001) {
								if (XinShouYinDaoManager.is_need_yindao_new (4005130)) {
										XinShouYinDaoManager.finish_yindao_new (4005130);
								}
								if (XinShouYinDaoManager.is_need_yindao_new (4005111)) {
									XinShouYinDaoManager.show (4005111);
									FightManager.show_home ();
									Destroy (this.gameObject);
									return;
								}
						} else if (FightManager.battleinfo.id == 6520101) {
								if (XinShouYinDaoManager.is_need_yindao_new (4005101)) {
										XinShouYinDaoManager.finish_yindao_new (4005101);
										
										// IndexOf checks for the id as a substring of the
										// comma-joined string and appends it only when absent, so
										// the id is not added twice.
										if (UserInfoManager.base_info.xinshou.IndexOf ("" + 4005101) < 0) {
												UserInfoManager.base_info.xinshou += "," + 4005101;
										}
										
										
										XinShouYinDaoManager.show (4005107);
								}
						} else if(FightManager.battleinfo.id==6500015){
						}else {
								yindao ();
						}
						if (have_yindao) {
								FightManager.show_home ();
								Destroy (this.gameObject);
								return;
						}
						// In a normal chapter below config.normal_fuben_max with jingying 0,
						// finishing the battle at index 14 moves to the next chapter if that
						// chapter has no star entries. E.g. chap_id 3 with getFubenStars(4,
						// 0).Count == 0 opens map 4.
						if (FightManager.fuben_mode == 0) {
								int fuben_id = FightManager.battleinfo.chap_id;
								if (FightManager.battleinfo.chap_id < config.normal_fuben_max && FightManager.battleinfo.jingying == 0) {
										int index = FubenManager.get_battle_index_in_chap (FightManager.battleinfo.chap_id, FightManager.battleinfo.id);
										if (index == 14) {
												int battle_id = FubenManager.getFubenStars (FightManager.battleinfo.chap_id + 1, 0).Count;
												if (battle_id == 0) {
														fuben_id++;
												}
										}
								}
					
								FubenManager.enter_fuben_map (fuben_id, FightManager.battleinfo.jingying);
						} else {
								FightManager.show_home ();
								if (FightManager.battleinfo.id == 6520001) {
										ModuleManager.loadModule ("panel/Panel_boss");
							
								}
						}
				}
		
				Destroy (this.gameObject);
		}
	
		/// <summary>
		/// "+3" is the buy-prompt state: it shows lv with a teal text colour. Any other text shows
		/// hui with white text.
		/// </summary>
		private void show_key_num(string num){
				NGUITools.SetActive (mc_key.Find ("lv").gameObject, false);
				NGUITools.SetActive (mc_key.Find ("hui").gameObject, false);
				UIUtil.showTxt (mc_key.Find ("txt_key").gameObject,num  );
				if (num == "+3") {
						NGUITools.SetActive (mc_key.Find ("lv").gameObject, true);
						UIUtil.changeTextColor (mc_key.Find ("txt_key").gameObject, new Color (0, 1, 234f / 255));
				} else {
						
						NGUITools.SetActive (mc_key.Find ("hui").gameObject, true);
						UIUtil.changeTextColor (mc_key.Find ("txt_key").gameObject, Color.white);
				}
		}
	
		/// <summary>
		/// Removes the handler so the publisher no longer calls into this destroyed panel.
		/// </summary>
		private void OnDestroy()
		{ 
				PhpManager.publisher.OnPublish -= cmd_res;
		}
	
		private void show_info_back(int back_pos){
				int key_num = BagManager.get_item_num (need_key_id);
				// Within the free opens, the remaining count is shown: free_times 3 and get_index
				// 1 give "2". After that, the bag's key count is shown, or at zero the "+3" prompt
				// and the diamond block.
				if(get_index>=free_times){
						if (key_num == 0) {//钻石
								show_key_num ("+3");
								NGUITools.SetActive (mc_key.Find ("mc_diamond").gameObject, true);
						} else {
								show_key_num (""+key_num);
						}
						
				} else {
						show_key_num (""+(free_times-get_index));
				}
		
	
		}
		/// <summary>
		/// Receives every published response; only 5005 and 4006 are handled, and all others are
		/// ignored.
		/// </summary>
		private void cmd_res(CMD_RES_BASIC cmd){
			print("========KaiBaoXiangPanel++++++cmd_res==="+cmd.cmdid);
				switch (cmd.cmdid) {
				case 5005:
						cmd_res_5005 res_5005 = cmd as cmd_res_5005;
						// Adds the bought amount to the bag, then shows the bag's resulting count
						// and hides the buy block again.
						BagManager.update_item_num (res_5005.buy_good.item_id, res_5005.buy_good.item_num);
						int key_numpp = BagManager.get_item_num (res_5005.buy_good.item_id);
						show_key_num ("" + key_numpp);
						NGUITools.SetActive (mc_key.Find ("mc_diamond").gameObject, false);
						break;

						case 4006:

						cmd_res_4006 res_4006 = cmd as cmd_res_4006;
						// The server index is zero-based, so adding 1 makes it a count of opened
						// boxes, matching what open set.
						get_index = res_4006.index + 1;
				
						canclick = true;
						BagManager.change_item_num (res_4006.key_goods.item_id, res_4006.key_goods.item_num);
						show_info_back (res_4006.click_box_pos);
						// The box is found by its name, which equals click_box_pos.
						GameObject back_one = mc_goods.Find ("" + res_4006.click_box_pos).gameObject;
				
						print("res4006.petdata===="+(res_4006.petdata==null));
						print("res4006.petdata="+res_4006.petdata);
						// For a pet drop, the new-pet panel is shown, the pet is added, zhanli is
						// updated, and a head icon appears over the box.
						if (res_4006.petdata != null) {
								print(" 抽到宠物了");
								GameObject pp = ModuleManager.loadModule ("panel/Panel_get_new_pet");
								PanelGetNewPet script = (PanelGetNewPet)pp.GetComponent ("PanelGetNewPet");
								script.init (res_4006.petdata.pet_id, false, 0);
								canclick = true;
								UserInfoManager.add_pet_info (res_4006.petdata);
								
								int fight_num = UserInfoManager.get_zhanli_from_pet(res_4006.petdata.pet_id);
								UserInfoManager.update_zhanli(fight_num);
								
								show_pet_icon (back_one, res_4006.petdata.pet_id);
						} else {
								// Ids in [4600001, 4600099) are credited as
								// config.pet_update_star_need_id at the same amount. The panel
								// gets the original id with true, while the grid shows the
								// credited item.
								if (res_4006.get_good.item_id >= 4600001 && res_4006.get_good.item_id < 4600099) {
										BagManager.update_item_num (config.pet_update_star_need_id, res_4006.get_good.item_num);
										GameObject pp = ModuleManager.loadModule ("panel/Panel_get_new_pet");
										PanelGetNewPet script = (PanelGetNewPet)pp.GetComponent ("PanelGetNewPet");
										script.init (res_4006.get_good.item_id, true, res_4006.get_good.item_num);
										NumGoods bb = new NumGoods ();
										bb.item_id = config.pet_update_star_need_id;
										bb.item_num = res_4006.get_good.item_num;
										show_goods (back_one, bb);
								} else {
										BagManager.update_item_num (res_4006.get_good.item_id, res_4006.get_good.item_num);
										show_goods (back_one, res_4006.get_good);
								}
								
						}
						// get_index == 3 matches only on the third open, so btn_ok returns once
						// and later opens leave the buttons as they are.
						if (get_index == 3) {
								show_back_btn ();
						}
						break;
			
				}
		}
		
		public void show_pet_to_2100001(){
		}
		
		/// <summary>
		/// The icon starts at scale 0.01 at the box position under mc_icons and grows to full size
		/// after a 2 s delay, after the key and box animations.
		/// </summary>
		public void show_pet_icon(GameObject one, int pet_id){
	
				GameObject icon = BagManager.make_quality_icon_head (pet_id, 6, one.transform, 1);
				icon.transform.parent = mc_icons;
				icon.transform.localScale = new Vector3 (0.01f, 0.01f, 0.1f);
				icon.transform.localPosition = one.transform.localPosition;
				icon.name = "icon" + one.name;
				iTween.ScaleTo (icon, iTween.Hash ("delay", 2, "x", 1, "y", 1));
		}
	
		public void show_goods(GameObject one, NumGoods get_good){
	
				// Same reveal as show_pet_icon, with the item count written into the icon's txt
				// child.
				GameObject icon = BagManager.make_quality_icon (get_good.item_id, mc_goods, 2, false, false);
				icon.transform.parent = mc_icons;
				icon.transform.localScale = new Vector3 (0.01f, 0.01f, 0.1f);
				icon.transform.localPosition = one.transform.localPosition;
				icon.name = "icon" + one.name;
		
				UIUtil.showTxt (icon.transform.Find ("txt").gameObject, get_good.item_num);
				iTween.ScaleTo (icon, iTween.Hash ("delay", 2, "x", 1, "y", 1));
		}
	
		public void open(int pos, GameObject one){
				// Caps opens at nine. canclick stays false until the 4006 reply. The box is
				// flagged and get_index raised before the reply, so a second click on it is
				// rejected at once.
				if (get_index < 9) {
						canclick = false;
						PhpManager.request (new cmd_req_4006 (LoginProcess.key_id, get_index, pos, player_get_arr [get_index].item_id, player_get_arr [get_index].item_num, battle_id, need_key_id));
						clicked_arr [pos] = 1;
						get_index++;
						// Once the opens reach free_times, the txt_free text under mc_key is
						// cleared.
						if (get_index >= free_times) {
								UIUtil.showTxt(mc_key.Find ("txt_free").gameObject,"");
						}
						fly_key (one);
				}
		}
		
		/// <summary>
		/// A copy of the box prefab without its background serves as the key. It starts at (0,
		/// 300), moves to the box and shrinks to 0.8 in 0.7 s, then move_finish and destroy_key
		/// run. A 1.3 s ScaleTo on the box acts as a timer that ends in play_anm. iTween calls
		/// these callbacks by name on this object, so renaming them breaks the chain.
		/// </summary>
		public void fly_key(GameObject one){
				if(low_high=="high"){
				SoundManager.playSoundByID("snd/ui/baoxiang_"+low_high);
				}
				GameObject keyy = UIUtil.makeui ("prefab/pre_one_kaibaoxiang");
				Destroy(keyy.transform.Find("xiao_bg").gameObject);
				keyy.name = "key" + one.name;
				keyy.transform.parent = mc_goods;
				keyy.transform.localPosition = new Vector3 (0, 300, 0);
				
				keyy.transform.localScale = Vector3.one;
		
				UIUtil.changeSprite(keyy.transform.Find("mc_ro").gameObject,low_high+"_key");
				
				iTween.ScaleTo (keyy, iTween.Hash ("time",  0.7f, "x", 0.8f, "y", 0.8f, 
												   "easetype",iTween.EaseType.linear,"oncompletetarget", gameObject, 
					"oncomplete", "move_finish", "oncompleteparams", keyy));
				iTween.MoveTo (keyy, iTween.Hash ("time",  0.7f,"easetype",iTween.EaseType.linear, "x", one.transform.localPosition.x, "y", one.transform.localPosition.y));
				iTween.ScaleTo (one, iTween.Hash ("time",1.3f, "x", 1, "oncompletetarget", gameObject, 
					"oncomplete", "play_anm", "oncompleteparams", one));
		}
	
		public void destroy_key(GameObject key){
				Destroy (key);
		}
		
		public void move_finish(GameObject key){ 
				TweenColor.Begin (key, 0.6f, new Color (0, 0, 0, 0.5f));
				iTween.ScaleTo (key, iTween.Hash ("time",0.6f, "x", 1.2f, "y", 1.2f, "oncompletetarget", gameObject, 
					"oncomplete", "destroy_key", "oncompleteparams", key));
		}
	
		/// <summary>
		/// Shows the box's glow, attaches baoxiang_anm initialised with low_high and hides the box
		/// background. The "low" sound plays here, while the "high" sound plays in fly_key.
		/// </summary>
		public void play_anm(GameObject one){
				NGUITools.SetActive (one.transform.Find ("mc_ro").gameObject, true);
				GameObject anm = UIUtil.makeui ("prefab/baoxiang_anm");
				anm.transform.parent = one.transform;
				anm.transform.localScale = Vector3.one;
				anm.transform.localPosition = Vector3.zero;
				KaiBaoXiangAnm script = (KaiBaoXiangAnm)anm.GetComponent ("KaiBaoXiangAnm");
				script.init (low_high);
				if (low_high == "low") {
					SoundManager.playSoundByID("snd/ui/baoxiang_" + low_high);
				}
					NGUITools.SetActive(one.transform.Find("xiao_bg").gameObject,false);
		}
	
		public void play_anm_baoxiang(GameObject one){
		}
	
		/// <summary>
		/// Checks run in order: the click lock, then already opened (alert 1184), then the free
		/// opens, then a key in the bag. Without a key, mc_key pulses and alert 1180 (low) or 1181
		/// (high) is shown.
		/// </summary>
		public void click_icon(GameObject one){
				if (!canclick) {
						return;
				}
				
				int pos = int.Parse (one.name);
				if (clicked_arr [pos] == 1) {//clicked
						Alert.show(1184);
						return;
				}
				if (get_index < free_times) {
						open (pos, one);
				} else {
						// After the free opens, the client only checks that at least one key is in
						// the bag; the 4006 reply reports the updated key count.
						if (BagManager.get_item_num (need_key_id) > 0) {
								open (pos, one);
						} else {
								iTween.ScaleTo (mc_key.gameObject, iTween.Hash ("time", 0.5f, "x", 1.2, "y", 1.2));
								iTween.ScaleTo (mc_key.gameObject, iTween.Hash ("delay", 0.8f, "x", 1, "y", 1));
								SoundManager.playSoundByID("snd/ui/UI_wupinbuzu");
								if (low_high == "low") {
										Alert.show (1180);
								} else {
										Alert.show (1181);
								}
						}
				}
		}

}
