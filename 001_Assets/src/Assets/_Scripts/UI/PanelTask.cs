/*
 * Builds the task window, which lists daily tasks and main-line tasks in one vertical scroll view
 * with a tab button for each list. Start shows a loading overlay, makes sure TaskManager listens
 * to server replies, subscribes to the task, main-page and guide event channels, and requests task
 * data. When TaskManager publishes that the data has loaded, the tab buttons are wired and the
 * daily list is drawn. Each list is rebuilt by a coroutine that clears the rows, puts claimable
 * tasks first, resizes the scroll area and adds one row per frame. OnDestroy removes the event
 * handlers that Start added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random; 	 

public class PanelTask : MonoBehaviour
{
		private Transform panel_tasks;
		private Transform mc;

		private List<OneTaskServer> tasks;
		private UIPanel uip;

		/// <summary>
		/// Selected tab: 0 is the daily list (click_0), 1 is the main list (click_1); getevent
		/// reads it to decide which list to redraw.
		/// </summary>
		private int current_select=0;
		/// <summary>
		/// Background sprite under the rows; it carries a UIDragScrollView, so dragging empty space
		/// also scrolls the list.
		/// </summary>
		private Transform mc_di_make_panel_cant_move;
		private int panel_height;
		private int panel_box_height;
		/// <summary>
		/// Parent of all task rows; clean_all empties it before each redraw.
		/// </summary>
		private Transform mc_contain;

		/// <summary>
		/// TaskManager.init must run before the 1018 request so the reply reaches
		/// TaskManager.cmd_res and comes back as event_task_data_loaded.
		/// </summary>
		void  Start ()
		{
				ModuleManager.show_loading_no_bg ();
				TaskManager.init ();
				mc = transform.Find ("mc_bottom").Find ("mc");
				UIUtil.showTxt (mc.Find ("txt_0").gameObject, "每日任务");
				UIUtil.showTxt (mc.Find ("txt_1").gameObject, "主线任务");
				panel_tasks = mc.Find ("Panel_tasks");
				UIEventListener.Get (mc.Find ("btn_back").gameObject).onClick = click_back;
				mc_di_make_panel_cant_move = panel_tasks.Find ("mc_box").Find ("mc_di_make_panel_cant_move");
				mc_contain = panel_tasks.Find ("mc_contain");

				// btn_0 is hidden because the daily tab starts selected; the visible button is the
				// one that switches to the other tab.
				NGUITools.SetActive (mc.Find ("btn_0").gameObject, false);
				TaskEvent.owner.OnPublish+=getevent;
				ZhuYeEvent.owner.OnPublish+=click_zhuye;
				PhpManager.request (new cmd_req_1018 (LoginProcess.key_id));
				XinShouEvent.owner.OnPublish+=getevent_xinshou;
		
				OtherEvent.owner.publish (new EventData ("event_hide_zhuye_pets"));
		}
		/// <summary>
		/// Makes sure the UIScrollView is added and hooked to the background only once; later
		/// resizes just reset it.
		/// </summary>
		bool init_bool=false;
		/// <summary>
		/// Sizes the clip region to the screen minus the top and bottom UI, and the background to
		/// the content. Height is 150 plus 150 for each whole pair of tasks, with integer division:
		/// total 5 gives 150 + 2 * 150 = 450. It is raised to panel_height when shorter, so the
		/// background always fills the visible area.
		/// </summary>
		void  init_panel_size (int total)
		{
				//测试屏幕大小
				panel_height = UIManager.screen_height - config.up_down_ui_height;
				print (panel_height+"++++++++1++++++"+panel_tasks.localPosition);
				UIPanel baseui = (UIPanel) panel_tasks.GetComponent ("UIPanel");
				panel_box_height = 150 + total / 2 * 150;
				if (panel_box_height < panel_height) {
						panel_box_height = panel_height;
				}
		
		
				print (panel_height+"++++++++11++++++"+panel_tasks.localPosition);
				baseui.baseClipRegion = new Vector4 (0, 0, 640, panel_height);
				// The clip offset of minus half the height puts the visible area below the panel
				// origin, where rows are placed at negative y.
				baseui.clipOffset = new Vector2 (0, -panel_height / 2);
				print (panel_height+"++++++++111++++++"+panel_tasks.localPosition);
		
				// Shifting by half the box height puts the sprite's top edge at the origin, so it
				// grows downward with the rows.
				mc_di_make_panel_cant_move.localPosition = new Vector3 (0, -panel_box_height / 2, 0);
				UISprite mc_di = (UISprite)mc_di_make_panel_cant_move.GetComponent ("UISprite");
				mc_di.SetDimensions (640, panel_box_height);
				print (panel_height+"++++++++1111++++++"+panel_tasks.localPosition);
				if (!init_bool) {
						init_bool = true;

						panel_tasks.gameObject.AddComponent<UIScrollView> ();
						UIScrollView uis = (UIScrollView)panel_tasks.GetComponent ("UIScrollView");
						uis.movement = UIScrollView.Movement.Vertical;
		
						UIDragScrollView uiuiui = (UIDragScrollView)mc_di_make_panel_cant_move.GetComponent ("UIDragScrollView");
						uiuiui.scrollView = uis;
						print ("+++++++2+++++++"+panel_tasks.localPosition);
				} else {
		
						UIScrollView uis = (UIScrollView)panel_tasks.GetComponent ("UIScrollView");
						// On a redraw the scroll view is reset and the panel put back at a fixed
						// position, so a new list does not open at the old scroll offset.
						uis.ResetPosition ();
						panel_tasks.localPosition = new Vector3 (0, -217, 0);
				}
		}
		public  void getevent_xinshou (EventBasic eb)
		{
				if (eb.eventname == "event_show_zhuye_direct") {
						click_back (null);
				}
		}
		void OnDestroy ()
		{
				XinShouEvent.owner.OnPublish-=getevent_xinshou;
				ZhuYeEvent.owner.OnPublish-=click_zhuye;
				TaskEvent.owner.OnPublish-=getevent;
		}
		private void click_zhuye (EventBasic eb)
		{
				if (eb.eventname == "event_click_zhuye") {				
						destroy ();
				}
		}
		private void show_4005137 ()
		{
				OneTaskServer first_main = TaskManager.get_one_data_by_type (1);
				if (first_main != null && first_main.task_id == 4100101) {
						XinShouYinDaoManager.finish_yindao_new (4005137);
						XinShouYinDaoManager.hide_yuan ();
				}
		}
		/// <summary>
		/// Handles TaskEvent messages from TaskManager.cmd_res and redraws the list that matches
		/// the reply.
		/// </summary>
		private void getevent (EventBasic eb)
		{
				print ("PanelTask==getevent==="+eb.eventname);
				EventData ed = eb as EventData;
				if (ed != null) {
						if (ed.eventname == "event_task_data_loaded") {
								ModuleManager.hide_loading_no_bg ();
								// The tab buttons are wired only here, so switching tabs has no
								// effect until the first task data arrives.
								UIEventListener.Get (mc.Find ("btn_0").gameObject).onClick = click_0;
								UIEventListener.Get (mc.Find ("btn_1").gameObject).onClick = click_1;
								if (current_select == 0) {		
										StartCoroutine (show_type_day ());
								} else {
							
								}
						} else if (ed.eventname == "event_finish_one_main_task") {
								// A main-task reward reply replaces the whole task list, so
								// whichever tab is showing is redrawn from the new data.
								if (current_select == 0) {		
										StartCoroutine (show_type_day ());
								} else {
										StartCoroutine (show_type_main ());
								}
						} else if (ed.eventname == "event_caiji_data_loaded") {		

								// Reply to the 2001 request sent by click_1; the main list is
								// drawn only now because main-task checks 10 to 12 read
								// TaskManager.caijidata.
								StartCoroutine (show_type_main ());
						} else if (ed.eventname == "event_finish_one_daily_task") {
								StartCoroutine (show_type_day ());
						}
				}
		}
	
		void  click_0 (GameObject go)
		{	
				current_select = 0;
				NGUITools.SetActive (mc.Find ("btn_0").gameObject, false);
				NGUITools.SetActive (mc.Find ("btn_1").gameObject, true);
				StartCoroutine (show_type_day ());
		}
		/// <summary>
		/// Does not draw the main list directly; it requests data with req_all_data and
		/// show_type_main runs when event_caiji_data_loaded arrives.
		/// </summary>
		void  click_1 (GameObject go)
		{
				XinShouYinDaoManager.hide_yuan ();
				current_select = 1;
				NGUITools.SetActive (mc.Find ("btn_0").gameObject, true);
				NGUITools.SetActive (mc.Find ("btn_1").gameObject, false);
				req_all_data ();
		}
		void  req_all_data ()
		{
				PhpManager.request (new cmd_req_2001 (LoginProcess.key_id));
		}
		/// <summary>
		/// Sends the back-to-main-page event before destroying, and destroying runs OnDestroy,
		/// which removes this panel's handlers.
		/// </summary>
		void  click_back (GameObject go = null)
		{
				SoundManager.playclickback ();
				ZhuYeEvent.owner.publish (new EventData ("event_click_back_to_zhuye"));
				destroy ();
		}
		void destroy ()
		{
				Destroy (gameObject);
		}
		void  clean_all ()
		{
				UIUtil.destroyChildren (mc_contain);
		}
	
		/// <summary>
		/// Draws the main list. Finished tasks are inserted at the front and the rest appended, so
		/// for A (not finished), B (finished), C (finished) the order is C, B, A.
		/// </summary>
		IEnumerator show_type_main ()
		{
				clean_all ();
		
				List<RenwuInfo> arr = TaskManager.get_xml_main ();
				List<RenwuInfo> arr_sort = new List<RenwuInfo> ();
				for (int i=0; i<arr.Count; i++) {						
						bool can_get = TaskManager.check_finished_main (arr [i].type, arr [i].Conditions);
						if (can_get) {
								arr_sort.Insert (0, arr [i]);
						} else {					
								arr_sort.Add (arr [i]);
						}
				}
				// Must run before rows are added, so the scroll view matches the new row count.
				init_panel_size (arr_sort.Count);
				for (int i=0; i<arr_sort.Count; i++) {						
						GameObject one = UIUtil.makeui ("prefab/pre_one_task");
						one.transform.parent = mc_contain;
						// Rows are 206 units apart, with the first centred 95 below the top: row 2
						// sits at y = -2 * 206 - 95 = -507.
						one.transform.localPosition = new Vector3 (0, -i * 206 - 95, 0);
						one.transform.localScale = Vector3.one;
						// The row is named by task id so it can be found later with
						// mc_contain.Find, as xinshou_task does.
						one.name = arr_sort [i].id + "";
						one.AddComponent<UIDragScrollView> ();
						PreOneTask one_c = (PreOneTask)one.GetComponent ("PreOneTask");
						one_c.init (arr_sort [i], null);
			
						// Yielding after each row spreads the instantiation over frames, one row
						// per frame.
						yield return 0;
				}		
				yield return 0;
		}
		void  xinshou_task ()
		{
				if (FubenManager.is_unlock_this_battle (1, 6500015)) {
						if (XinShouYinDaoManager.is_need_yindao_new (4005113)) {
								Transform oo = mc_contain.Find (4100101 + "");
								if (oo != null) {
										Transform ttt = oo.Find ("btn_get");
										XinShouYinDaoManager.show_yuan (MathUtil.global_positon_to_yindao_localpostion (ttt.position), true, 100, 100);
										XinShouYinDaoManager.finish_yindao_new (4005113);
								}
						}
				}
		}

		/// <summary>
		/// Draws the daily list, with the same front-insert ordering as the main list, using the
		/// server step count to decide which tasks are claimable.
		/// </summary>
		IEnumerator show_type_day ()
		{
				clean_all ();
				print ("-------show_type_day");
				List<RenwuInfo> arr = TaskManager.get_xml_day ();
				List<RenwuInfo> arr_sort = new List<RenwuInfo> ();
				for (int i=0; i<arr.Count; i++) {		
						OneTaskServer _data = TaskManager.get_one_data (arr [i].id);
						if (_data != null) {
								// Conditions for a daily task is a single number, the step count
								// needed; a task with no server record stays in the unclaimable
								// group.
								if (_data.task_step >= int.Parse (arr [i].Conditions)) {
										print ("+++++++Insert++++++++++");
										arr_sort.Insert (0, arr [i]);
								} else {
										arr_sort.Add (arr [i]);
								}
						} else {
								arr_sort.Add (arr [i]);
						}
				}
				init_panel_size (arr_sort.Count);
				int totol_num = arr_sort.Count;
				for (int i=0; i<totol_num; i++) {				
						GameObject one = UIUtil.makeui ("prefab/pre_one_task");
						one.transform.parent = mc_contain;
						one.transform.localPosition = new Vector3 (0, -i * 206 - 95, 0);
						one.transform.localScale = Vector3.one;
						one.AddComponent<UIDragScrollView> ();
						PreOneTask one_c = (PreOneTask)one.GetComponent ("PreOneTask");
						one.name = "" + arr_sort [i].id;
						// Passes the server record, which may be null, so the row can show step
						// progress and pick its button.
						one_c.init (arr_sort [i], TaskManager.get_one_data (arr_sort [i].id));					
						yield return 0;
				}						
				yield return 0;
		}
		void  sort_task ()
		{
		}
		
}
