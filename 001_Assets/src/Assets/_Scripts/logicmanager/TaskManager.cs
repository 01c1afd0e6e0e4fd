/*
 * Holds task state for the UI as static data, filled from server replies. cmd_res handles replies
 * 1018 and 1020, which replace the task list, 1019, which marks a daily task finished, and 2001,
 * which stores caijidata; each one publishes a TaskEvent that PanelTask redraws on. get_xml_main
 * and get_xml_day turn that state into the task rows to show, and check_finished_main judges
 * main-task progress from game data. init must run before any request whose reply is needed.
 */
using UnityEngine;

using System.Collections.Generic;
using JsonFx.Json;
using  System;

public class TaskManager : MonoBehaviour
{
		/// <summary>
		/// Server task records; set only by replies 1018 and 1020, and read by every lookup below.
		/// </summary>
		private static List<OneTaskServer> tasks;
        static bool init_bool = false;
		public static CaijiData caijidata;

		public static void  init ()
		{
						// The flag stops the handler being subscribed twice when several panels
						// call init; setnull undoes both.
						if (!init_bool) {
								init_bool = true;
								PhpManager.publisher.OnPublish += cmd_res;
						}
		}

		public static void setnull ()
		{
				init_bool = false;
				PhpManager.publisher.OnPublish -= cmd_res; 

		}
		//获取主线服务器数据
		public static List<OneTaskServer> get_show_list_main ()
		{
				List<OneTaskServer> tasks_temp = new List<OneTaskServer> ();
				//只要主线任务数据
				for (int i=0; i<tasks.Count; i++) {
						RenwuInfo xml = RenwuInfo.getItem (tasks [i].task_id);
						if (xml.type < 100) {
								tasks_temp.Add (tasks [i]);
						}
				}
				return tasks_temp;
		}

		/// <summary>
		/// Returns the first record of that type in list order, or null.
		/// </summary>
		public static OneTaskServer get_one_data_by_type (int task_type)
		{		
				for (int i=0; i<tasks.Count; i++) {
						if (tasks[i].task_type == task_type) {
								return tasks [i];
						}
				}		
				return null;
		}
		public static OneTaskServer get_one_data (int task_id)
		{		
				for (int i=0; i<tasks.Count; i++) {
						if (tasks[i].task_id == task_id) {
								return tasks [i];
						}
				}		
				return null;
		}

		/// <summary>
		/// Picks one main task per type, 1 to 12. With no server record the chain's first id is
		/// used: type 3 gives 4100000 + 300 + 1 = 4100301. With a record it shows the following id.
		/// If that id belongs to another type, the chain is done and the type is skipped.
		/// </summary>
		public static List<RenwuInfo> get_xml_main ()
		{	
				List<RenwuInfo> arr = new List<RenwuInfo> ();
				for (int i=0, total=12; i<total; i++) {
						OneTaskServer oneData = get_one_data_by_type (i + 1);
						if (oneData == null) {
								print (i+"first==");
								RenwuInfo oneXmlData = RenwuInfo.getItem ((4100000 + (i + 1) * 100 + 1));
								if (oneXmlData != null) {
										arr.Add (oneXmlData);
								}
						} else {
								print (i + "onedata==id=" + oneData.task_id + "___" + oneData.task_type);
								RenwuInfo oneXmlData = RenwuInfo.getItem (oneData.task_id + 1);
								if (oneXmlData != null && oneXmlData.type==oneData.task_type) {
										arr.Add (oneXmlData);
								}	 
						}
				}		
				return arr;
		}
		
		
		/// <summary>
		/// Daily tasks have type 100 or above; a task is left out when its server record is marked
		/// finished or the player's level is below the task's level.
		/// </summary>
		public static List<RenwuInfo> get_xml_day ()
		{	
				List<RenwuInfo> arr = new List<RenwuInfo> ();
				List<RenwuInfo> all_arr = RenwuInfo.getItems ();
				for (int i=0; i<all_arr.Count; i++) {
						if (all_arr [i].type >= 100) {
					
								OneTaskServer ota=get_one_data (all_arr [i].id);
								//服务器数据有结果，那么此任务已经结束
								if (ota!=null  && ota.task_finish==1) {
										continue;
								}

								if (UserInfoManager.base_info.user_level >= all_arr [i].level) {
										arr.Add (all_arr [i]);
								}
										
						}
				}		
				return arr;
		}

		/// <summary>
		/// Marks the local record finished so get_xml_day hides the task without a new 1018
		/// request.
		/// </summary>
		public static void update_task_finish (int task_id)
		{
					OneTaskServer ota=get_one_data(task_id);
				if(ota!=null){			
				  ota.task_finish=1;
		}
		
		}

		/// <summary>
		/// True as soon as any daily task has reached its step count or any shown main task passes
		/// check_finished_main; false otherwise.
		/// </summary>
		private static bool check_can_lingqu ()
		{

		//每日任务
				List<RenwuInfo> _day = get_xml_day ();
				List<RenwuInfo> arr_day = new List<RenwuInfo> ();
                for (int i = 0; i < _day.Count; i++)
                {
					OneTaskServer _data = get_one_data(_day[i].id);
					if (_data != null)
					{
                        if (_data.task_step >= int.Parse(_day[i].Conditions))
						{
                            return true;
                        } 
                    }
                }

		//主线任务
				_day = get_xml_main ();
				arr_day = new List<RenwuInfo> ();
                for (int i = 0; i < _day.Count; i++)
						{
							bool is_finish=TaskManager.check_finished_main(_day[i].type,_day[i].Conditions);
							if(is_finish){
									return true;
							}}
						//无法领取
						return false;
		}

		/// <summary>
		///任务服务器回调,由于现在是使用的http，所以返回都是一次性的，
		/// 所以可以在这里让任务完成统一处理 
		/// </summary>
		private static  void  cmd_res (CMD_RES_BASIC cmd)
		{
			print ("========taskManager++++++cmd_res==="+cmd.cmdid);
				switch (cmd.cmdid) {
						case 1018:
								// Reply to the initial load; the whole list is replaced before
								// listeners are told.
								cmd_res_1018 data = cmd as cmd_res_1018;
								tasks = data.tasks;
								
						print ("========taskManager++++++cmd_res==="+cmd.cmdid);
								TaskEvent.owner.publish (new EventData ("event_task_data_loaded"));
			
								break;
						case 1019:
								cmd_res_1019 data1 = cmd as cmd_res_1019;
								// Local state is updated before the event is published, so a
								// redraw triggered by the event already leaves out the finished
								// task.
								update_task_finish (data1.task_id);
								TaskEvent.owner.publish (new EventData ("event_finish_one_daily_task", data1.task_id));			
								show_reward_tips (data1.task_id);
								break;
						case 2001:
								cmd_res_2001 data2 = cmd as cmd_res_2001;
								caijidata = data2.data;
								TaskEvent.owner.publish (new EventData ("event_caiji_data_loaded"));
								
								break;
						case 1020:
								cmd_res_1020 data3 = cmd as cmd_res_1020;
								// The 1020 reply carries the full task list, which replaces the
								// old one instead of patching a single record.
								tasks = data3.tasks;
								TaskEvent.owner.publish (new EventData ("event_finish_one_main_task"));
								show_reward_tips (data3.task_id);
								break;		
				}
		}
	
	
		/// <summary>
		/// Parses huode the same way as PreOneTask.show_jiangli, "id,count;id,count", into NumGoods
		/// and shows them under the task name.
		/// </summary>
		public static void  show_reward_tips (int task_id)
		{

				RenwuInfo ri = RenwuInfo.getItem (task_id);
				string[] temp = ri.huode.Split (';');
				List <NumGoods>ng_list = new List<NumGoods> ();
				for (int i=0; i<temp.Length; i++) {
						string[] abc = temp [i].Split (',');
						int goods_id = int.Parse (abc [0]);
						int acount = int.Parse (abc [1]);
						NumGoods ng = new NumGoods ();
						ng.item_id = goods_id;
						ng.item_num = acount;
						ng_list.Add (ng);
				}
				Alert.show_rewards(ri.name,ng_list);
		}
	

		/// <summary>
		/// Shared scratch list: check_finished_main fills it, and each check_N reads it, so check_N
		/// only works when called through check_finished_main.
		/// </summary>
		static List<int> Conditions_list;
		//检测任务是否完成
		public static bool check_finished_main (int type, string  Conditions)
		{
		
		
				Conditions_list = new List<int> ();
				string[] temp = Conditions.Split (',');
				for (int i=0; i<temp.Length; i++) {
						Conditions_list.Add (int.Parse (temp [i]));
				}
				bool bl=false;
				switch (type) {
						case 1:
								bl=check_1 ();
								break;
						case 2:
								bl=check_2 ();
								break;
						case 3:
								bl=check_3 ();
								break;
						case 4:
								bl=check_4 ();
								break;		
						case 5:
								bl=check_5 ();
								break;
						case 6:
								bl=check_6 ();
								break;
						case 7:
								bl=check_7 ();
								break;
						case 8:
								bl=check_8 ();
								break;
						case 9:
								bl=check_9 ();
								break;
						case 10:
								bl=check_10 ();
								break;
						case 11:
								bl=check_11 ();
								break;
						case 12:
								bl=check_12 ();
								break;
			
				}
				return bl;
			
		}


		private static bool check_1 ()
		{
				// Counts entries from FubenManager.getFubenStars for the id in the first value
				// with mode 0 and compares the count with the second value; checks 6 to 8 are
				// identical.
				List<OneFubenStar> star20 = FubenManager.getFubenStars ( (Conditions_list [0]), 0);
				if (star20.Count >= Conditions_list [1]) {
						return true;
				} else {
						return false;
				}
		}
		private static bool check_2 ()
		{
				// Same as check_1 but passes 1 as the second argument to getFubenStars.
				List<OneFubenStar> star21 = FubenManager.getFubenStars ( (Conditions_list [0]), 1);
				if (star21.Count >= Conditions_list [1]) {
						return true;
				} else {
						return false;
				}
		}
		private static bool check_3 ()
		{
				// Counts pets whose quality reaches the second value and needs at least the first
				// value of them; checks 4 and 5 do the same with star and pet level.
				int total = 0;
				for (int i=0,len=UserInfoManager.my_pets.Count; i<len; i++) {
			
						int quality = UserInfoManager.my_pets [i].data.quality;
						if (quality >= Conditions_list [1]) {
								total++;
						}
				}
				if (total >= Conditions_list [0]) {
						return true;			
				}
				return false;
		}
		
		private static bool check_4 ()
		{
				int total = 0;
				for (int i=0,len=UserInfoManager.my_pets.Count; i<len; i++) {

						int star = UserInfoManager.my_pets [i].data.star;
						if (star >= Conditions_list [1]) {
								total++;
						}
				}
				if (total >= Conditions_list [0]) {
						return true;			
				}
				return false;
		}
		private static bool check_5 ()
		{
				int total = 0;
				for (int i=0,len=UserInfoManager.my_pets.Count; i<len; i++) {
			
						int pet_level = UserInfoManager.my_pets [i].data.pet_level;
				
						if (pet_level >= Conditions_list [1]) {
								total++;
						}
				}
				if (total >= Conditions_list [0]) {
						return true;			
				}
				return false;
		
		}
		private static bool check_6 ()
		{
				List<OneFubenStar> star20 = FubenManager.getFubenStars ( (Conditions_list [0]), 0);
				if (star20.Count >= Conditions_list [1]) {
						return true;
				} else {
						return false;
				}
		}
		private static bool check_7 ()
		{
				List<OneFubenStar> star20 = FubenManager.getFubenStars ( (Conditions_list [0]), 0);
				if (star20.Count >= Conditions_list [1]) {
						return true;
				} else {
						return false;
				}
		}
		private static bool check_8 ()
		{
				List<OneFubenStar> star20 = FubenManager.getFubenStars ( (Conditions_list [0]), 0);
				if (star20.Count >= Conditions_list [1]) {
						return true;
				} else {
						return false;
				}
		}
		private static bool check_9 ()
		{
				// A single value: the player level must reach it.
				if (UserInfoManager.base_info.user_level >= Conditions_list [0]) {
						return true;
				} else {
						return false;
				}
		}

		private static bool check_10 ()
		{
				// Checks 10 to 12 compare one level in caijidata with the single value, so they
				// need the 2001 reply first.
				if (caijidata.food1_level >= Conditions_list [0]) {
						return true;
				} else {
						return false;
				}
		}

		private static bool check_11 ()
		{
				if (caijidata.wood_level >= Conditions_list [0]) {
						return true;
				} else {
						return false;
				}
		}
	
		private static bool check_12 ()
		{
				if (caijidata.egg_level >= Conditions_list [0]) {
						return true;
				} else {
						return false;
				}
		}
}
