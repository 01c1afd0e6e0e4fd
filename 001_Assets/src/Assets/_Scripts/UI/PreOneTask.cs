/*
 * Fills one task row in the list with a task's name, tip, reward icons, task icon and an action
 * button. init decides between a go button, which jumps to where the task is done, and a get
 * button, which claims the reward, using the server step count or, for main tasks with no record,
 * TaskManager.check_finished_main. Claiming a main task sends the reward request and at once
 * reuses the same row for the next task of that type, found by id + 1.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using  System;

public class PreOneTask : MonoBehaviour
{
	 
		OneTaskServer data;
		RenwuInfo info;

		GameObject btn_go;
		GameObject btn_get;
		GameObject btn_hui;
		/// <summary>
		/// Sprite names for reward ids 1 to 4, indexed by id minus 1.
		/// </summary>
		List<string> name_str=new List<string>(){"zuanshi","jinbi","exp","tili"};
		bool is_main=false;
		/// <summary>
		/// Can run again on the same row through show_next_task, so the main-task branch sets both
		/// buttons' active state rather than relying on the prefab defaults.
		/// </summary>
		public void  init (RenwuInfo _info, OneTaskServer _data)
		{
				info = _info;
				btn_go = transform.Find ("btn_go").gameObject;
				btn_get = transform.Find ("btn_get").gameObject;	
				btn_hui= transform.Find ("btn_hui").gameObject;	
			NGUITools.SetActive (btn_hui, false);
				// Main-line tasks have a type below 100; daily tasks are 100 or above, matching
				// TaskManager.get_xml_day.
				is_main=info.type<100;
				//判断是不是主线任务，主线任务会直接开启下一个主线任务
				if (_data != null) {
						data = _data;
						// Progress is met when the server step reaches the number in Conditions:
						// step 3 with Conditions "3" shows the get button.
						if (data.task_step >= int.Parse (info.Conditions)) {
								NGUITools.SetActive (btn_go, false);
								UIEventListener.Get (btn_get).onClick = click_get;

						} else {
								NGUITools.SetActive (btn_get, false);
								UIEventListener.Get (btn_go).onClick = click_go;

						}
			
						print ("data.task_step=" + data.task_step);
						UIUtil.showTxt (transform.Find ("txt_num").gameObject, data.task_step + "/" + info.Conditions);
				} else {
						UIEventListener.Get (btn_go).onClick = click_go;

						if(is_main){
								UIUtil.showTxt (transform.Find ("txt_num").gameObject, "");
								bool is_finish=TaskManager.check_finished_main(info.type,info.Conditions);
								if(is_finish){
										NGUITools.SetActive (btn_go, false);
										NGUITools.SetActive (btn_get, true);
										UIEventListener.Get (btn_get).onClick = click_get;
								}else{
										NGUITools.SetActive (btn_get, false);
										NGUITools.SetActive (btn_go, true);
										UIEventListener.Get (btn_go).onClick = click_go;
								}
						}else{
								NGUITools.SetActive (btn_get, false);
								UIUtil.showTxt (transform.Find ("txt_num").gameObject, "0/" + info.Conditions);
								// These two daily tasks, when they have no server record, show
								// btn_hui in place of btn_go.
								if(info.id==4100012 ||info.id==4100013){
										NGUITools.SetActive (btn_go, false);
										NGUITools.SetActive (btn_hui,true);
								}
						}
				}
	
	
				show_info ();
		}

		void show_info(){
				UIUtil.showTxt (transform.Find ("txt_name").gameObject, info.name);
				UIUtil.showTxt (transform.Find ("txt_tip").gameObject, info.tip);
				show_jiangli ();
				load_icon ();
		}

		/// <summary>
		/// Returns the task with the next id only if it has the same type; otherwise that chain has
		/// ended and null is returned.
		/// </summary>
		RenwuInfo have_next(){
				RenwuInfo ri = RenwuInfo.getItem (info.id + 1);

				if (ri!=null &&  ri.type==info.type) {
						return ri;
				}
				return null;
		}
		
		void show_next_task ()
		{			
				RenwuInfo next_ri=have_next();
				if (next_ri!=null) {
						info=next_ri;
						init (info, null);
						
				}else{
				//已接所有任务
				
				}
				
		}
	
		void  load_icon ()
		{
				string pic = "prefab/pre_one_icon_simple";
				GameObject mc_pic = UIUtil.makeui (pic);
				mc_pic.transform.parent = transform.Find ("icon");
		
				mc_pic.transform.localPosition = Vector3.zero;
				mc_pic.transform.localScale = Vector3.one;
				UIUtil.load_icon (mc_pic.transform.Find ("mc_quality").gameObject, "resource_svn/res/renwu/icon/" + info.res_id + "", 1000, 1, false, false);
		}
	
	
		/// <summary>
		/// huode has the form "id,count;id,count" with up to three entries, filling slots
		/// txt_0/get0 to txt_2/get2. Ids 1 to 4 use a sprite from name_str: "3,50" shows sprite
		/// "exp" and text "x50". Larger ids get an item icon scaled to 0.4.
		/// </summary>
		void  show_jiangli ()
		{		
		
		
				string[] temp = info.huode.Split (';');
				for (int i=0; i<temp.Length; i++) {
						string[] csz = temp [i].Split (',');
						int goods_id = int.Parse (csz [0]);
						int acount = int.Parse (csz [1]);
						if (goods_id <= 4) {
								UIUtil.showTxt (transform.Find ("txt_"+i).gameObject, "x"+acount);
								UIUtil.changeSprite (transform.Find ("get"+i).gameObject, name_str [goods_id - 1]);
						} else {					
								UIUtil.hideUISprite(transform.Find ("get"+i).gameObject);
								GameObject temp_icon = BagManager.make_quality_icon (goods_id, transform.Find ("get"+i), 2, false, false);
								UIUtil.showTxt(transform.Find("txt_"+i).gameObject,"x"+acount);
								temp_icon.transform.localScale=new Vector3(0.4f,0.4f);
						}
			
				}
		
				// Clears the unused slots: two entries leave only slot 2 hidden.
				for (int i=temp.Length; i<3; i++) {
						UIUtil.showTxt (transform.Find ("txt_" + i).gameObject, "");
						NGUITools.SetActive (transform.Find ("get" + i).gameObject, false);
			
				}
		}
	
		void  click_get (GameObject btn)
		{
				// Hides the pressed button at once, so a second tap does not send the request
				// again.
				NGUITools.SetActive (btn, false);
		 
				if(is_main){
						PhpManager.request (new cmd_req_1020 (LoginProcess.key_id,info.id));
						// The row is refilled with the next main task before the 1020 reply
						// arrives; the reply then triggers a full redraw through
						// event_finish_one_main_task.
						show_next_task ();
				}else{
						PhpManager.request (new cmd_req_1019 (LoginProcess.key_id,info.id));
						print("DCTask.complete"+info.id);
				}
				//任务完成，获取奖励
		}
	
		/// <summary>
		/// Leaves the task window: returns to the main page, unloads the task module, then goes to
		/// the target in tiaozhuan.
		/// </summary>
		void  click_go (GameObject btn)
		{
				ZhuYeEvent.owner.publish (new EventData ("event_click_back_to_zhuye"));
				ModuleManager.unloadModule("Panel_task");
				Gogo.to (info.tiaozhuan);
		}
}
