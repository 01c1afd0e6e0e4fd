/*
 * Keeps one cached per-day counters record (DailyData) that the other game code reads through
 * static getters. init subscribes cmd_res to the shared PhpManager publisher and sends request
 * 7001. Replies 7001, 7002 and 2000 each replace the cache wholesale, and 7001 also runs the
 * end-of-login UI steps. Several counters arrive as "id,count;id,count" strings that the lookup
 * methods scan one entry at a time. Every getter dereferences dailydata, so it must be filled by a
 * reply or by update_daily_data before any read.
 */
using UnityEngine;

public class DailyManager:MonoBehaviour
{


	public DailyManager ()
	{
	}


	/// <summary>
	/// Shared by all static methods; stays null until a reply or update_daily_data fills it.
	/// </summary>
	private static DailyData dailydata;

	public static void init ()
	{
		// Removing before adding means repeated init calls leave exactly one cmd_res subscription,
		// because delegates built from the same static method compare equal.
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander (cmd_res);
		PhpManager.publisher.OnPublish += new Publisher.PublishEventHander (cmd_res);
		// The reply comes back asynchronously through cmd_res, which passes it to res_7001.
		PhpManager.request (new cmd_req_7001 (LoginProcess.key_id)); 


	}

	private static void cmd_res (CMD_RES_BASIC cmd)
	{
		MonoBehaviour.print ("================================================================DailyManager======+++++++cmd_res==="+cmd.cmdid);
		// The publisher delivers every command reply, so ids other than these three are ignored
		// here.
		switch (cmd.cmdid) {
	

		//			每日信息 7001
		case 7001:
			res_7001 (cmd);
			break;
		//			某天次数信息 
		case 7002:
			res_7002 (cmd);
			break;
	
		case 2000:
			res_2000(cmd);
			break;
		}
	}

	//登陆返回战况
	public static void update_daily_data(DailyData dd){
		// Replaces the whole cache with no null check, unlike res_2000 and res_7001.
		dailydata=dd;

	}

	//登陆战报返回时刷新每日信息
	private static void res_2000(CMD_RES_BASIC cmd){

		// A reply without daily_data keeps the previous cache instead of clearing it.
		cmd_res_2000 cmdres = (cmd_res_2000)cmd;
		if (cmdres.daily_data != null) {
			dailydata = cmdres.daily_data;
		}
		
	}



	private static void res_7001 (CMD_RES_BASIC cmd)
	{
		cmd_res_7001 cmdres = (cmd_res_7001)cmd;
		// A null daily_data falls back to an empty DailyData, so the getters still have an object
		// to read after login.
		if (cmdres.daily_data != null) {
			dailydata = cmdres.daily_data;

			// Publishes "event_vip_daily_reward" only when the flag check passes on the fresh
			// data.
			if(is_already_get_vip_everyday()){
				RedEvent.owner.publish(new EventData("event_vip_daily_reward"));
			}
		}

		else {
			dailydata = new DailyData ();
		}
		// True when the VIP level reaches config.tuzi_min_vip_level; Fuben.init reads it once,
		// opens Panel_tuzi and resets it to false.
		ShopManager.show_tuzi = UserInfoManager.base_info.vip >= config.tuzi_min_vip_level;
		//显示系统提示消息
		xmlLoader.show_init_bool ();
		//影藏空白背景
		XinShouYinDaoManager.xinshou_yindao();
		// This runs last, after the cache and flags are set, so the empty loading panel is removed
		// only once the daily data is in place.
		ModuleManager.unloadModule ("Panel_loading_empty");
	}

	//某日次数返回
	private static void res_7002 (CMD_RES_BASIC cmd)
	{
		cmd_res_7002 cmdres = (cmd_res_7002)cmd;
		// Unlike res_7001 and res_2000 this assigns whatever the reply carries, null included.
		dailydata = cmdres.daily_data;
	}

	//刷新某日
	public static void update_daily_num_by_type(int type,int battleid=0){

		// Only sends the request; the new counts arrive later through cmd_res and res_7002, so
		// reads made right after this call still see the old cache.
		PhpManager.request (new cmd_req_7002 (LoginProcess.key_id, type, battleid));

	}



	//物品购买今日购买情况
	public static int get_item_buy_today_num_by_itemid(int item_id){
		// Strings of 6 characters or fewer count as having no entries and give 0. For "12,3;15,1"
		// (9 characters) and item_id 15, the split gives "12,3" and "15,1", and the second entry
		// returns 1.
		if(dailydata.item_buy.Length>6){
			string[] sa = dailydata.item_buy.Split (";"[0]);
			print("===dailydata.jingying_buy+"+dailydata.item_buy);
			for (int i = 0; i < sa.Length; i++) {
				string[] sa_inner = sa [i].Split (","[0]);
				// Each entry must hold integers on both sides of the comma or int.Parse throws;
				// the first entry whose id matches wins.
				if (int.Parse (sa_inner [0]) == item_id) {
					return int.Parse (sa_inner [1]);		
				}
			}
			
		}
		return 0;
	
	}

//	怪物购买今日情况
	public static int get_jingying_buy_num_by_battleid(int battleid){
		
		// Same "id,count;id,count" scan as the item lookup, read from jingying_buy.
		if(dailydata.jingying_buy.Length>6){
			string[] sa = dailydata.jingying_buy.Split (";"[0]);
			print("===dailydata.jingying_buy+"+dailydata.jingying_buy);
			for (int i = 0; i < sa.Length; i++) {
				string[] sa_inner = sa [i].Split (","[0]);
				if (int.Parse (sa_inner [0]) == battleid) {
					return int.Parse (sa_inner [1]);		
				}
			}
			
		}
		return 0;
	}


	//精英怪扫荡的今日情况
	public static int get_jingying_sao_num_by_battleid(int battleid){
		print ("get_jingying_sao_num_by_battleid======" + dailydata.jingying_sao);
		// Same scan over jingying_sao; an id with no entry returns 0.
		if(dailydata.jingying_sao.Length>6){
			string[] sa = dailydata.jingying_sao.Split (";"[0]);
			
			for (int i = 0; i < sa.Length; i++) {
				string[] sa_inner = sa [i].Split (","[0]);
				if (int.Parse (sa_inner [0]) == battleid) {
					return int.Parse (sa_inner [1]);		
				}
			}
			
		}
		return 0;
	}



	//精灵宠物各种点击情况
	public static int get_click_index_by_hun_id(int hun_id){
		
		// Same scan over get_hun_list, keyed by hun_id.
		if(dailydata.get_hun_list.Length>6){
			string[] sa = dailydata.get_hun_list.Split (";"[0]);
			for (int i = 0; i < sa.Length; i++) {
				string[] sa_inner = sa [i].Split (","[0]);
				if (int.Parse (sa_inner [0]) == hun_id) {
					return int.Parse (sa_inner [1]);		
				}
			}
			
		}
		return 0;

	}




	//某大章节试炼一共多少次
	public static int get_shilian_totalnum_by_chap_id(int chap_id){
		int re=0;
		// Sums the per-battle counts of every battle in the chapter. If the chapter has battles
		// 101 and 102 and shilian is "101,2;102,1", the total is 3.
		System.Collections.Generic.List<BattleInfo> list = FubenManager.get_battle_list_by_chap_id (chap_id);
		int num = list.Count;
		print("num+++"+num);
		for (int i=0;i<num;i++){
			re+=get_shilian_num_by_battleid(list[i].id);
		}
		return re;
	}



	//某天试炼副本情况
	public static int get_shilian_num_by_battleid(int battleid){
		print("++++++++++get_shilian_num_by_battleid+++++++"+dailydata.shilian);
		// Same scan over shilian; battles with no entry add 0 to the chapter total.
		if(dailydata.shilian.Length>6){
			string[] sa = dailydata.shilian.Split (";"[0]);
			for (int i = 0; i < sa.Length; i++) {
				string[] sa_inner = sa [i].Split (","[0]);
				if (int.Parse (sa_inner [0]) == battleid) {
					return int.Parse (sa_inner [1]);		
				}
			}
			
		}
		return 0;
	}

	//vip每日礼包是否已经领取了
	public static bool is_already_get_vip_everyday(){
		print("is_already_get_vip_everyday="+dailydata.vip_daily_reward);
		// True only when vip_daily_reward is strictly above the current VIP level. At VIP 3, a
		// stored value of 4 gives true and a value of 3 gives false.
		return dailydata.vip_daily_reward>UserInfoManager.base_info.vip;
	}

	//今日购买体力次数
	public static int get_tili_buy_num(){
		// This getter and the ones below return the raw counters as stored in the last reply.
		return dailydata.tili_buy;
	}



	//今日招财猫的次数
	public static int get_zhaocaimao_num(){
		return dailydata.zhaocaimao;
	}

	//英雄福利的次数
	public static int get_farm_num(){
	   return dailydata.farm;
	}

	//农场宝箱的次数
	public static int get_farm_baoxiang_num(){
	  	return dailydata.farm_baoxiang;
	}



	//免费扫荡的免费扫荡次数
	public static int get_free_sao_num(){
	   return dailydata.free_sao;
	}


	//世界boss清除cd的次数
	public static int get_boss_clean_cd_num(){
	   return dailydata.boss_clean_cd;
	}

	//随机技能书的次数
	public static int get_skill_book_num(){
	   return dailydata.skill_book;
	}



}
