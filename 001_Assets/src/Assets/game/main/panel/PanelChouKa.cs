/*
 * Runs a draw screen with two sections: mc1 drives diamond draws and mc2 drives gold draws, and
 * each offers a single draw and a ten-draw. Start asks the server for the draw state with request
 * 1027, and cmd_res routes the replies: 1027 fills both sections through init and init_one, while
 * 1028 and 1029 carry single and ten-draw results. A draw click checks the lock, the price and the
 * free state, then make_ufo_anm, show_effect and request_data run on timed Invokes before the 1028
 * or 1029 request goes out. Results appear in the reward panel, either as one icon or flown in one
 * at a time on a repeating timer, and a won pet opens a separate panel. Countdown expiry and
 * tutorial events arrive through subscriptions that OnDestroy removes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelChouKa : MonoBehaviour
{
		private const string free_str = "免费";
		private const string free_times = "免费次数:";
		/// <summary>
		/// mc1 is the diamond section and mc2 the gold section, as wired in init_btn.
		/// </summary>
		private Transform mc1;
		private Transform mc2;
		/// <summary>
		/// Per-type draw state from the 1027 reply; when it is null, init shows default free labels
		/// instead.
		/// </summary>
		private List<ChouKaData> datas;
		private ChouKaData chouka_data;
		private PetData petdata;

		private NumGoods get_goods;
		private List<NumGoods> get_goods_list;
		
		private Transform panel_reward;
		private Transform icons;

		private Chouka_baseInfo diamond_info;
		private Chouka_baseInfo gold_info;
	
		/// <summary>
		/// Index of the next get_goods_list entry that fly_one_goods animates; show_ten_reward
		/// resets it to 0.
		/// </summary>
		private int fly_index;
	
		/// <summary>
		/// Draw currency sent to the server: 1 for diamond, 2 for gold. It is kept after a draw, so
		/// click_again reuses it.
		/// </summary>
		private int chouka_type = 1;
	
		private int chouka_type_num;

		/// <summary>
		/// Degrees added to bg_light's z rotation on each frame in Update.
		/// </summary>
		private Vector3 ro = new Vector3 (0, 0, 1);
	
		/// <summary>
		/// Set to 1 when the single-draw price label showed free_str at click time; click_again
		/// always resets it to 0.
		/// </summary>
		private int free;
		/// <summary>
		/// Request code: 1 is a gold single, 2 a gold ten, 3 a diamond single and 4 a diamond ten.
		/// It selects the UFO sprite, the request sent and the price check in click_again.
		/// </summary>
		private int request_type;
		private GameObject ufo_anm;
		private Transform bg_light;
		private bool rotate_bool;

		/// <summary>
		/// Set by make_ufo_anm and cleared by request_data; draw clicks are ignored while it is
		/// set, so only one animation and request runs at a time.
		/// </summary>
		private bool lock_once;
	
	
		private void Start ()
		{
				
				// Hides the pets; click_bg publishes the matching show event.
				OtherEvent.owner.publish (new EventData ("event_hide_zhuye_pets"));
				
				// The reward panel is a separately loaded module, unloaded again in OnDestroy.
				GameObject gg = ModuleManager.loadModule ("panel/Panel_reward_chouka");
				panel_reward = gg.transform;
				mc1 = transform.Find ("mc_bottom").Find ("mc1");
				mc2 = transform.Find ("mc_bottom").Find ("mc2");
				UIUtil.changeSprite (mc2.Find ("btn_back").gameObject, "biaoti_putongfeidie");
				
				// Only the item0 overview of each section starts visible; click_next_* reveals
				// item1 and item2.
				NGUITools.SetActive (mc1.Find ("item1").gameObject, false);
				NGUITools.SetActive (mc1.Find ("item2").gameObject, false);
				NGUITools.SetActive (mc2.Find ("item1").gameObject, false);
				NGUITools.SetActive (mc2.Find ("item2").gameObject, false);
				bg_light = panel_reward.Find ("light");
				// Asks for the draw state; the draw buttons are wired only when the 1027 reply
				// reaches cmd_res, so they do nothing before then.
				PhpManager.request (new cmd_req_1027 (LoginProcess.key_id));
				PhpManager.publisher.OnPublish += cmd_res;
				// Countdown expiry reaches getevent through this subscription.
				LoseTimeEvent.owner.OnPublish += getevent;
				icons = panel_reward.Find ("icons");
				UIEventListener.Get (panel_reward.Find ("btn_again").gameObject).onClick = click_again;
				UIEventListener.Get (panel_reward.Find ("btn_ok").gameObject).onClick = click_ok;
				UIEventListener.Get (transform.Find ("mc_bottom").Find ("btn_close").gameObject).onClick = click_bg;
				
				NGUITools.SetActive (panel_reward.gameObject, false);
				
				// Price rows behind every cost calculation: diamond_info serves mc1 and gold_info
				// serves mc2.
				diamond_info = Chouka_baseInfo.getItem (801);
				gold_info = Chouka_baseInfo.getItem (802);

				//新手引导
				if (XinShouYinDaoManager.is_need_yindao_new (4005109)) {
						Transform btn_ok = mc2.Find ("item0").Find ("btn_next");
						XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (btn_ok.position), true, 100, 100);
				}
				XinShouEvent.owner.OnPublish += getevent_xinshou;
				// The UFO layer stays hidden until make_ufo_anm shows it.
				NGUITools.SetActive (transform.Find ("Panel_ufo").gameObject, false);
		}

		private void Update ()
		{
				// Spins the reward light by ro on each frame while rotate_bool is set.
				if (rotate_bool) {
						bg_light.localEulerAngles += ro;
				}
		}

		public void getevent_xinshou (EventBasic eb)
		{
				// Continues tutorial 4005109 after a pet animation. Data 4600003 moves the pointer
				// to the diamond section's next button; 4600004 finishes the step and points at
				// the close button.
				if (eb.eventname == "event_get_new_pet_anm_finished") {
						EventData e1 = eb as EventData;
						int rs = (int)e1.data;
						if (rs == 4600003 && XinShouYinDaoManager.is_need_yindao_new (4005109)) {
								Transform e2 = mc1.Find ("item0").Find ("btn_next");
								XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (e2.position), true, 100, 100);
						} else if (rs == 4600004 && XinShouYinDaoManager.is_need_yindao_new (4005109)) {
								XinShouYinDaoManager.finish_yindao_new (4005109);
								Transform d3 = transform.Find ("mc_bottom").Find ("btn_close");
								XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (d3.position), true, 100, 100);
						}
				}
		}
	
		private void cmd_res (CMD_RES_BASIC cmd)
		{
		
				print ("========ShopManager++++++cmd_res===" + cmd.cmdid);
				switch (cmd.cmdid) {
				// Initial state: store the data, wire the buttons, then fill the labels.
				case 1027:
						{
								cmd_res_1027 cc = cmd as cmd_res_1027;
								datas = cc.data;
								init_btn ();
								init ();
								break;
						}
				case 1028:
						{
								// Single-draw result. The money update is skipped when money_data
								// is null; the bag count is updated inside show_one_reward, and
								// init_one refreshes only the section named by chouka_data.
								cmd_res_1028 cc = cmd as cmd_res_1028;
								chouka_data = cc.chouka_data;
								petdata = cc.petdata;
								get_goods = cc.get_goods;
								if (cc.money_data != null) {
										UserInfoManager.update_money (cc.money_data);
								}
								show_one_reward ();
								init_one (cc.chouka_data);
								break;
						}
				case 1029:
						{
								// Ten-draw result. Sorting runs before the pet is appended, so a
								// pet entry always ends up last, which is the index fly_one_goods
								// draws as a pet head.
								cmd_res_1029 cc = cmd as cmd_res_1029;
								chouka_data = cc.chouka_data;
								petdata = cc.petdata;
								get_goods_list = cc.get_goods;
								sort_goods_list ();
								if (petdata != null && petdata.user_id != 0) {
										NumGoods ng1 = new NumGoods ();
										ng1.item_id = petdata.pet_id;
										ng1.item_num = 1;
										get_goods_list.Add (ng1);
								}
								// Only entries with ids below 3000000 are passed to the bag count
								// update.
								List<NumGoods> ng = clone_items_list (get_goods_list);
								BagManager.update_items_num (ng);
								UserInfoManager.update_money (cc.money_data);
								show_ten_reward ();
								init_one (cc.chouka_data);
								break;
						}
				}
		}
	
		/// <summary>
		/// Returns a new list holding the same NumGoods objects, not copies, for every entry whose
		/// item_id is below 3000000; empty input gives an empty list.
		/// </summary>
		private List<NumGoods> clone_items_list (List<NumGoods> get_goods_list)
		{
				List<NumGoods> items_list = new List<NumGoods> ();
				int n = get_goods_list.Count;
				for (int i = 0; i < n; i++) {
						if (get_goods_list [i].item_id < 3000000) {
								items_list.Add (get_goods_list [i]);
						}
				}
				return items_list;
		}
	
		/// <summary>
		/// Moves the first entry with item_num of 10 or more to the end as a new NumGoods with the
		/// same id and count; later entries are left alone. For example, [A×1, B×20, C×2] becomes
		/// [A×1, C×2, B×20].
		/// </summary>
		private void sort_goods_list ()
		{
				for (int i = 0; i < get_goods_list.Count; i++) {
						if (get_goods_list [i].item_num >= 10) {
								NumGoods ng = new NumGoods ();
								ng.item_id = get_goods_list [i].item_id;
								ng.item_num = get_goods_list [i].item_num;
								get_goods_list.RemoveAt (i);
								get_goods_list.Add (ng);
								break;
						}
				}
		}
	
		/// <summary>
		/// Shows tutorial step 4005110 on leaving, removes all three subscriptions so the
		/// publishers stop calling into this destroyed panel, and unloads the reward module.
		/// </summary>
		private void OnDestroy ()
		{
				//新手引导
				if (XinShouYinDaoManager.is_need_yindao_new (4005110)) {
						XinShouYinDaoManager.show (4005110);
				}
				XinShouEvent.owner.OnPublish -= getevent_xinshou;
				PhpManager.publisher.OnPublish -= cmd_res;
				LoseTimeEvent.owner.OnPublish -= getevent;
				ModuleManager.unloadModule("Panel_reward_chouka");
		}
	
	
	
		/// <summary>
		/// Handles countdown expiry: the event data is the txt_time object, and its parent is the
		/// item. Switching txt_money to free_str matters because the single-draw clicks test that
		/// label, so expiry makes the next single draw free without new server data.
		/// </summary>
		private void getevent (EventBasic eb)
		{
				print ("PanelTask==getevent===" + eb.eventname);
				EventData ed = eb as EventData;	
				if (ed != null) {
						if (ed.eventname == "event_time_to_zero") {
								Transform pp = (ed.data as GameObject).transform.parent;
								GameObject need_item = pp.Find ("txt_money").gameObject;
								UIUtil.showTxt (need_item, free_str);
								UIUtil.showTxt (pp.Find ("hou").gameObject, string.Empty);
						}
				}
		}
	
		private void init_btn ()
		{
				// Back arrows start hidden; the handlers below wire mc1 to diamond draws and mc2
				// to gold draws.
				NGUITools.SetActive (mc1.Find ("btn_back_arrow").gameObject, false);
				NGUITools.SetActive (mc2.Find ("btn_back_arrow").gameObject, false);
				UIEventListener.Get (mc1.Find ("item0").Find ("btn_next").gameObject).onClick = click_next_diamond;
				UIEventListener.Get (mc1.Find ("item1").Find ("btn_chou").gameObject).onClick = click_chou_diamond_1;
				UIEventListener.Get (mc1.Find ("item2").Find ("btn_chou").gameObject).onClick = click_chou_diamond_10;
				UIEventListener.Get (mc1.Find ("btn_back").gameObject).onClick = click_back_diamond;
				UIEventListener.Get (mc2.Find ("item0").Find ("btn_next").gameObject).onClick = click_next_gold;
				UIEventListener.Get (mc2.Find ("item1").Find ("btn_chou").gameObject).onClick = click_chou_gold_1;
				UIEventListener.Get (mc2.Find ("item2").Find ("btn_chou").gameObject).onClick = click_chou_gold_10;
				UIEventListener.Get (mc2.Find ("btn_back").gameObject).onClick = click_back_gold;
		}
		
		private void init_one (ChouKaData chouka_data)
		{
				
				// chouka_type 1 fills the diamond section; any other value fills the gold section.
				if (chouka_data.chouka_type == 1) {
						print ("---显示剩余时间---");
						// Seconds left of a 172800-second free cooldown. If chouka_time is 100000
						// seconds ago, 72800 remain, so the paid price and a countdown are shown.
						int chatime = chouka_data.chouka_time + 172800 - TimeManager.get_miao ();
						
						Transform item0 = mc1.Find ("item0");
						Transform item1 = mc1.Find ("item1");
						Transform item2 = mc1.Find ("item2");
						if (chatime > 0) {
								
								// Single price uses integer division: with cost 300 and dazhe 80
								// it gives 240.
								int cost = diamond_info.cost * diamond_info.dazhe / 100;
								UIUtil.showTxt (item0.Find ("txt_money").gameObject, cost);
								UIUtil.showTxt (item1.Find ("txt_money").gameObject, cost);
								GameObject obj1 = item0.Find ("txt_time").gameObject;
								// Attaches countdowns to the overview and single-draw labels;
								// getevent expects event_time_to_zero with one of these txt_time
								// objects as data.
								obj1.AddComponent<LoseTime> ();
								LoseTime lt1 = (LoseTime)obj1.GetComponent ("LoseTime");
								lt1.init (obj1, chatime);
								GameObject obj2 = item1.Find ("txt_time").gameObject;
								obj2.AddComponent<LoseTime> ();
								LoseTime lt2 = (LoseTime)obj2.GetComponent ("LoseTime");
								lt2.init (obj2, chatime);
						} else {
								// Cooldown over: both labels show free and the time texts are
								// cleared.
								UIUtil.showTxt (item0.Find ("txt_money").gameObject, free_str);
								UIUtil.showTxt (item0.Find ("hou").gameObject, string.Empty);
								UIUtil.showTxt (item0.Find ("txt_time").gameObject, string.Empty);
								UIUtil.showTxt (item1.Find ("txt_money").gameObject, free_str);
								UIUtil.showTxt (item1.Find ("hou").gameObject, string.Empty);
								UIUtil.showTxt (item1.Find ("txt_time").gameObject, string.Empty);
						}
						print ("chouka_data.chouka_ten=" + chouka_data.chouka_ten);
						// A chouka_ten below 15 and one of 15 or more select different badge
						// sprites for item_ufo and item2.
						if (chouka_data.chouka_ten < 15) {
								UIUtil.changeSprite (mc1.Find ("item_ufo").Find ("mc_ten").gameObject, "txt_slcbdgs");
								UIUtil.changeSprite (item2.Find ("mc_ten").gameObject, "txt_slcbdgs");
						} else {
								UIUtil.changeSprite (mc1.Find ("item_ufo").Find ("mc_ten").gameObject, "txt_slcbdsh");
								UIUtil.changeSprite (item2.Find ("mc_ten").gameObject, "txt_slcbdsh");
						}
						// Ten-draw price is ten times the single price before rounding: 300 and 80
						// give 2400. Because of rounding, cost 7 and dazhe 95 give a single price
						// of 6 but a ten-draw price of 66.
						int cost1 = diamond_info.cost * diamond_info.dazhe / 10;
						UIUtil.showTxt (item2.Find ("txt_money").gameObject, cost1);
				} else {
						// The gold free cooldown is 600 seconds.
						int chatime = chouka_data.chouka_time + 600 - TimeManager.get_miao ();
						
						Transform item0 = mc2.Find ("item0");
						Transform item1 = mc2.Find ("item1");
						Transform item2 = mc2.Find ("item2");
						// Up to 5 free gold draws. Below that count, a free draw is offered once
						// the cooldown ends, with remaining uses shown; a chouka_free_gold_num of
						// 2 shows "3/5".
						if (chouka_data.chouka_free_gold_num < 5) {
								print ("cha:" + chatime);
								if (chatime > 0) {
										int cost = gold_info.cost * gold_info.dazhe / 100;
										UIUtil.showTxt (item0.Find ("txt_money").gameObject, cost);
										UIUtil.showTxt (item1.Find ("txt_money").gameObject, cost);
										GameObject obj1 = item0.Find ("txt_time").gameObject;
										obj1.AddComponent<LoseTime> ();
										LoseTime lt1 = (LoseTime)obj1.GetComponent ("LoseTime");
										lt1.init (obj1, chatime);
										GameObject obj2 = item1.Find ("txt_time").gameObject;
										obj2.AddComponent<LoseTime> ();
										LoseTime lt2 = (LoseTime)obj2.GetComponent ("LoseTime");
										lt2.init (obj2, chatime);
								} else {
										UIUtil.showTxt (item0.Find ("txt_money").gameObject, free_str);
										UIUtil.showTxt (item0.Find ("hou").gameObject, (5 - chouka_data.chouka_free_gold_num) + "/5");
										UIUtil.showTxt (item0.Find ("txt_time").gameObject, free_times);
										UIUtil.showTxt (item1.Find ("txt_time").gameObject, free_times);
										UIUtil.showTxt (item1.Find ("txt_money").gameObject, free_str);
										UIUtil.showTxt (item1.Find ("hou").gameObject, (5 - chouka_data.chouka_free_gold_num) + "/5");
								}
						} else {
								// With 5 or more free draws used, only the paid price shows and no
								// countdown is added.
								int cost = gold_info.cost * gold_info.dazhe / 100;
								UIUtil.showTxt (item0.Find ("txt_money").gameObject, cost);
								UIUtil.showTxt (item1.Find ("txt_money").gameObject, cost);
						}
						// Same threshold of 15 as the diamond branch, but with a different pair of
						// sprites.
						if (chouka_data.chouka_ten < 15) {
								UIUtil.changeSprite (mc2.Find ("item_ufo").Find ("mc_ten").gameObject, "txt_slcbdsh");
								UIUtil.changeSprite (item2.Find ("mc_ten").gameObject, "txt_slcbdsh");
						} else {
								UIUtil.changeSprite (mc2.Find ("item_ufo").Find ("mc_ten").gameObject, "txt_slcbdlz");
								UIUtil.changeSprite (item2.Find ("mc_ten").gameObject, "txt_slcbdlz");
						}
						int cost1 = gold_info.cost * gold_info.dazhe / 10;
						UIUtil.showTxt (item2.Find ("txt_money").gameObject, cost1);
				}
		}
	
		private void init ()
		{
				// Each entry refreshes its own section. With no data, both sections show free, and
				// gold shows all 5 uses left.
				if (datas != null) {
						for (int i = 0; i < datas.Count; i++) {
								init_one (datas [i]);
						}
				} else {
						Transform item0 = mc2.Find ("item0");
						Transform item1 = mc2.Find ("item1");
						UIUtil.showTxt (item0.Find ("hou").gameObject, "5/5");
						UIUtil.showTxt (item1.Find ("hou").gameObject, "5/5");
						UIUtil.showTxt (item0.Find ("txt_time").gameObject, free_times);
						UIUtil.showTxt (item1.Find ("txt_time").gameObject, free_times);
						UIUtil.showTxt (item0.Find ("txt_money").gameObject, free_str);
						UIUtil.showTxt (item1.Find ("txt_money").gameObject, free_str);
						Transform item0_1 = mc1.Find ("item0");
						Transform item1_1 = mc1.Find ("item1");
						UIUtil.showTxt (item0_1.Find ("hou").gameObject, string.Empty);
						UIUtil.showTxt (item1_1.Find ("hou").gameObject, string.Empty);
						UIUtil.showTxt (item0_1.Find ("txt_time").gameObject, string.Empty);
						UIUtil.showTxt (item1_1.Find ("txt_time").gameObject, string.Empty);
						UIUtil.showTxt (item0_1.Find ("txt_money").gameObject, free_str);
						UIUtil.showTxt (item1_1.Find ("txt_money").gameObject, free_str);
				}
		}
	
		private void show_ten_reward ()
		{
				// Ok and again stay hidden until fly_one_goods has placed every icon.
				NGUITools.SetActive (panel_reward.Find ("btn_ok").gameObject, false);
				NGUITools.SetActive (panel_reward.Find ("btn_again").gameObject, false);
				chouka_type_num = 10;
				rotate_bool = true;
				UIUtil.destroyChildren (icons);
				NGUITools.SetActive (panel_reward.gameObject, true);
				fly_index = 0;
				// Cancelling first keeps a repeated ten-draw from running two timers; icons then
				// fly in after 0.1 s and every 0.5 s.
				CancelInvoke ("fly_one_goods");
				InvokeRepeating ("fly_one_goods", 0.1f, 0.5f);
		}
	
		private void fly_one_goods ()
		{
				// Places one icon per timer tick.
				if (fly_index < get_goods_list.Count) {
						NumGoods ng = get_goods_list [fly_index];
						print ("+++++++++++++++++++" + ng.item_id);
						GameObject qig;
						// The last entry is drawn as a pet head only when a pet was appended in
						// cmd_res.
						if (petdata != null && fly_index == get_goods_list.Count - 1 && petdata.user_id != 0) {
								
								qig = BagManager.make_quality_icon_head (ng.item_id, 6, icons, 1);
						} else {
								qig = BagManager.make_quality_icon (ng.item_id, icons, 2);
						}
						qig.transform.localPosition = new Vector3 (0, 200, 0);
						qig.transform.localEulerAngles = new Vector3 (0, 0, 90);
						UIUtil.showTxt (qig.transform.Find ("txt").gameObject, ng.item_num);

						// Five-column grid with 120 spacing. Index 7 lands at x 0, y -120; an
						// eleventh entry at index 10 lands at x -240, y -240.
						int x = 120 * (fly_index % 5) - 240;
						int y = -120 * (fly_index / 5);

						iTween.MoveTo (qig, iTween.Hash ("x", x, "y", y));
						iTween.RotateTo (qig, iTween.Hash ("z", 0, "islocal", true));
						fly_index++;
				} else {
						// Once all entries are placed, the timer stops, a won pet opens its panel,
						// and the buttons return.
						CancelInvoke ("fly_one_goods");
						if (petdata != null) {
								GameObject gg = ModuleManager.loadModule ("panel/Panel_get_new_pet");
								PanelGetNewPet ppc = (PanelGetNewPet)gg.GetComponent ("PanelGetNewPet");
								ppc.init (petdata.pet_id, false);						
								// A non-zero user_id adds the pet; a zero user_id shows tip 1133
								// instead.
								if (petdata.user_id != 0) {
										UserInfoManager.add_pet_info (petdata);
								} else {
										UIUtil.showTxt (gg.transform.Find ("txt_tips").gameObject, Error_tipInfo.getItem (1133).tips);
								}
						}
						NGUITools.SetActive (panel_reward.Find ("btn_ok").gameObject, true);
						NGUITools.SetActive (panel_reward.Find ("btn_again").gameObject, true);
				}
		}
	
		private void show_one_reward ()
		{
				chouka_type_num = 1;
				UIUtil.destroyChildren (icons);
				NGUITools.SetActive (panel_reward.gameObject, true);
				// The single icon grows from scale 0.1 and rotation 180 at y 200 to full size at y
				// -50; the bag count is updated here, whereas the ten-draw path updates it in
				// cmd_res.
				if (get_goods != null) {
						rotate_bool = true;
						print ("============================抽卡获得物品:" + get_goods.item_id);
						GameObject rr = BagManager.make_quality_icon (get_goods.item_id, icons, 2);
						rr.transform.localPosition = new Vector3 (0, 200, 0);
						rr.transform.localEulerAngles = new Vector3 (0, 0, 180);
						rr.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
						UIUtil.showTxt (rr.transform.Find ("txt").gameObject, get_goods.item_num);
						BagManager.update_item_num (get_goods.item_id, get_goods.item_num);
						iTween.RotateTo (rr, iTween.Hash ("z", 0, "islocal", true));
						iTween.ScaleTo (rr, iTween.Hash ("x", 1, "y", 1));
						iTween.MoveTo (rr, iTween.Hash ("x", 0, "y", -50));
				}
				if (petdata != null) {
						print ("============================抽卡获得宠物 pet_id:" + petdata.pet_id);
						GameObject gg = ModuleManager.loadModule ("panel/Panel_get_new_pet");
						PanelGetNewPet ppc = (PanelGetNewPet)gg.GetComponent ("PanelGetNewPet");
						ppc.init (petdata.pet_id, false);
						// With a non-zero user_id, the reward panel closes behind the pet panel
						// and the pet is added; otherwise tip 1133 is shown.
						if (petdata.user_id != 0) {
								NGUITools.SetActive (panel_reward.gameObject, false);
								UserInfoManager.add_pet_info (petdata);
						} else {
								UIUtil.showTxt (gg.transform.Find ("txt_tips").gameObject, Error_tipInfo.getItem (1133).tips);
						}
				}
		}
	
		private void click_again (GameObject go)
		{
				// Repeats the last request_type with free cleared, so a repeated single draw is
				// sent as paid. Codes 1 and 2 check gold, 3 and 4 check diamond, and chouka_type
				// keeps its last value.
				free = 0;
				if (request_type == 1) {
						int cost = gold_info.cost * gold_info.dazhe / 100;
						if (UserInfoManager.base_info.gold < cost) {
								Alert.show_alert_use_zhaocaimao (string.Empty, Error_tipInfo.getItem (1150).tips);
								return;
						}
				} else if (request_type == 2) {
						int cost = gold_info.cost * gold_info.dazhe / 10;
						if (UserInfoManager.base_info.gold < cost) {
								Alert.show_alert_use_zhaocaimao (string.Empty, Error_tipInfo.getItem (1150).tips);
								return;
						}
				} else if (request_type == 3) {
						int cost = diamond_info.cost * diamond_info.dazhe / 100;
						if (UserInfoManager.base_info.diamond < cost) {
								Alert.show_alert_chongzhi (string.Empty, Error_tipInfo.getItem (1087).tips);
								return;
						}
				} else if (request_type == 4) {
						int cost = diamond_info.cost * diamond_info.dazhe / 10;
						if (UserInfoManager.base_info.diamond < cost) {
								Alert.show_alert_chongzhi (string.Empty, Error_tipInfo.getItem (1087).tips);
								return;
						}
				}
				// Once the balance is enough, the reward panel closes and the UFO sequence
				// restarts.
				UIUtil.destroyChildren (icons);
				NGUITools.SetActive (panel_reward.gameObject, false);
				make_ufo_anm (request_type);
		}

		private void click_ok (GameObject go)
		{
				NGUITools.SetActive (panel_reward.gameObject, false);
				UIUtil.destroyChildren (icons);
		}
	
		private void click_bg (GameObject go)
		{
				// Restores the pets hidden in Start; destroying the panel then triggers OnDestroy.
				OtherEvent.owner.publish (new EventData ("event_show_zhuye_pets"));
				XinShouYinDaoManager.hide_yuan ();
				Destroy (gameObject);
		}
	
		private void click_back_gold (GameObject go)
		{
				// Returns the gold section from the draw buttons to the overview.
				NGUITools.SetActive (mc2.Find ("btn_back_arrow").gameObject, false);
				NGUITools.SetActive (mc2.Find ("item1").gameObject, false);
				NGUITools.SetActive (mc2.Find ("item2").gameObject, false);
				NGUITools.SetActive (mc2.Find ("item0").gameObject, true);
				NGUITools.SetActive (mc2.Find ("item_ufo").gameObject, true);
		}
	
		private void click_back_diamond (GameObject go)
		{
				// Returns the diamond section from the draw buttons to the overview.
				NGUITools.SetActive (mc1.Find ("btn_back_arrow").gameObject, false);
				NGUITools.SetActive (mc1.Find ("item1").gameObject, false);
				NGUITools.SetActive (mc1.Find ("item2").gameObject, false);
				NGUITools.SetActive (mc1.Find ("item0").gameObject, true);
				NGUITools.SetActive (mc1.Find ("item_ufo").gameObject, true);
		}
	
		private void click_next_diamond (GameObject go)
		{
				// Shows the diamond draw buttons; during the tutorial, the pointer moves to the
				// single-draw button.
				NGUITools.SetActive (mc1.Find ("btn_back_arrow").gameObject, true);
				NGUITools.SetActive (mc1.Find ("item1").gameObject, true);
				NGUITools.SetActive (mc1.Find ("item2").gameObject, true);
				NGUITools.SetActive (mc1.Find ("item0").gameObject, false);
				NGUITools.SetActive (mc1.Find ("item_ufo").gameObject, false);
				//新手引导
				if (XinShouYinDaoManager.is_need_yindao_new (4005109)) {
						Transform btn_ok = mc1.Find ("item1").Find ("btn_chou");
						XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (btn_ok.position), true, 100, 100);
				}
		}
	
		private void click_next_gold (GameObject go)
		{
				// Shows the gold draw buttons; during the tutorial, the pointer moves to the
				// single-draw button.
				NGUITools.SetActive (mc2.Find ("btn_back_arrow").gameObject, true);
				NGUITools.SetActive (mc2.Find ("item1").gameObject, true);
				NGUITools.SetActive (mc2.Find ("item2").gameObject, true);
				NGUITools.SetActive (mc2.Find ("item0").gameObject, false);
				NGUITools.SetActive (mc2.Find ("item_ufo").gameObject, false);
				//新手引导
				if (XinShouYinDaoManager.is_need_yindao_new (4005109)) {
						Transform btn_ok = mc2.Find ("item1").Find ("btn_chou");
						XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (btn_ok.position), true, 100, 100);
				}
		}
	
		private void click_chou_diamond_1 (GameObject go)
		{
				if (lock_once) {
						return;
				}
				chouka_type = 1;
				Transform item1 = mc1.Find ("item1");
				free = 0;
				// The free state is read from the displayed label, which init_one and getevent
				// keep current; only a paid draw checks the diamond balance.
				if (UIUtil.getTxt (item1.Find ("txt_money").gameObject) == free_str) {
						free = 1;
				} else {
						int cost = diamond_info.cost * diamond_info.dazhe / 100;
						if (UserInfoManager.base_info.diamond < cost) {
								Alert.show_alert_chongzhi (string.Empty, Error_tipInfo.getItem (1087).tips);
								return;
						}
				}
				XinShouYinDaoManager.hide_yuan ();
				make_ufo_anm (3);
		}
	
		private void make_ufo_anm (int _type)
		{
				// Locks draw clicks. Codes below 3 use the gold UFO sprite. show_effect follows
				// after 0.6 s and request_data 0.9 s after that, so a request leaves about 1.5 s
				// after the click.
				lock_once = true;
				request_type = _type;
				NGUITools.SetActive (transform.Find ("Panel_ufo").gameObject, true);
				ufo_anm = UIUtil.makeui ("prefab/pre_one_ufo_anm");
				ufo_anm.transform.parent = transform.Find ("Panel_ufo");
				ufo_anm.transform.localScale = Vector3.one;
				if (_type < 3) {
						UIUtil.changeSprite (ufo_anm.transform.Find ("feidie_zhaohuan").Find ("Sprite").gameObject, "ui_putongfeidie");
				} else {
						UIUtil.changeSprite (ufo_anm.transform.Find ("feidie_zhaohuan").Find ("Sprite").gameObject, "ui_gaojifeidie");
				}
				Invoke ("show_effect", 0.6f);
		}
	
		private void show_effect ()
		{
				// Adds the effect prefab over the UFO, then schedules the request.
				GameObject ufo_anm1 = UIUtil.makeui ("prefab/pre_one_ufo_effect");
				ufo_anm1.transform.parent = transform.Find ("Panel_ufo");
				ufo_anm1.transform.localScale = Vector3.one;
				ufo_anm1.transform.localPosition = new Vector3 (40, -90, 0);
				Invoke ("request_data", 0.9f);
		}
	
		private void destroy_ufo ()
		{
				// Runs as the iTween oncomplete callback from request_data.
				Destroy (ufo_anm);
				NGUITools.SetActive (transform.Find ("Panel_ufo").gameObject, false);
		}
	
		private void request_data ()
		{
				// Unlocks before sending. If ufo_anm is gone, nothing is sent. Codes 1 and 3 send
				// a single draw with the free flag; codes 2 and 4 send a ten-draw, which has no
				// free option.
				lock_once = false;
				if (ufo_anm != null) {
						iTween.ScaleTo (ufo_anm, iTween.Hash ("x", 0.01f, "y", 0.01f, "oncomplete", "destroy_ufo", "oncompletetarget", gameObject));
						if (request_type == 1) {
								PhpManager.request (new cmd_req_1028 (LoginProcess.key_id, chouka_type, free));
								return;
						} else if (request_type == 2) {
								PhpManager.request (new cmd_req_1029 (LoginProcess.key_id, chouka_type));
								return;
						} else if (request_type == 3) {
								PhpManager.request (new cmd_req_1028 (LoginProcess.key_id, chouka_type, free));
								return;
						} else if (request_type == 4) {
								PhpManager.request (new cmd_req_1029 (LoginProcess.key_id, chouka_type));
								return;
						}
				}
		}
	
		private void click_chou_diamond_10 (GameObject go)
		{
				if (lock_once) {
						return;
				}
				// A diamond ten-draw is never free, so the balance is always checked against the
				// ten-draw price.
				int cost = diamond_info.cost * diamond_info.dazhe / 10;
				if (UserInfoManager.base_info.diamond < cost) {
						Alert.show_alert_chongzhi (string.Empty, Error_tipInfo.getItem (1087).tips);
						return;
				}
				chouka_type = 1;
				make_ufo_anm (4);
		}
	
		private void click_chou_gold_1 (GameObject go)
		{
				if (lock_once) {
						return;
				}
				chouka_type = 2;
				Transform item1 = mc2.Find ("item1");
				free = 0;
				// Same free-label test as the diamond single draw, with the gold balance checked
				// for a paid draw.
				if (UIUtil.getTxt (item1.Find ("txt_money").gameObject) == free_str) {
						free = 1;
				} else {
						int cost = gold_info.cost * gold_info.dazhe / 100;
						if (UserInfoManager.base_info.gold < cost) {
								Alert.show_alert_use_zhaocaimao (string.Empty, Error_tipInfo.getItem (1150).tips);
								return;
						}
				}
				XinShouYinDaoManager.hide_yuan ();
				make_ufo_anm (1);
		}
	
		private void click_chou_gold_10 (GameObject go)
		{
				if (lock_once) {
						return;
				}
				// A gold ten-draw is never free; it needs gold of at least ten times the single
				// price before rounding.
				int cost = gold_info.cost * gold_info.dazhe / 10;
				if (UserInfoManager.base_info.gold < cost) {
						Alert.show_alert_use_zhaocaimao (string.Empty, Error_tipInfo.getItem (1150).tips);
						return;
				}
				chouka_type = 2;
				make_ufo_anm (2);
		}
}
