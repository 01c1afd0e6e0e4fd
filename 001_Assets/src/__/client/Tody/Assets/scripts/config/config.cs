/*
 * Holds shared constants and mutable static settings: the server endpoint and id, special reward
 * and battle ids, the device type whose values match the constants below, the UI height and
 * channel names. Other code reads these directly, as CaijiTiaos reads iphonetype for layout.
 */
using UnityEngine;
public class config {
	
	public const int main_task_type_num=12;   //主线任务类型
	
	public const int max_user_level=80;
	
	public static string ip = "http://203.0.113.10";

	public static int ip_serverId = 80001 ;//服务器id
	public static string ip_login = "http://203.0.113.10";
	
	//特殊宝箱的所有类型
	public const int special_id_diamond = 1 ;//宝箱奖励钻石
	public const int special_id_gold = 2 ;
	public const int special_id_exp = 3 ;
	public const int special_id_tili = 4 ;
	public const int special_max = 10 ;
	
	public const int boss_battle_id = 6520001;
	
	public const int first_battle_id = 6520101;
	
	//热拉的最少vip等级
	public const int tuzi_min_vip_level=6;
	
	
	//技能书id
	public const int skill_book_id=2300001;
	
	
	public static int normal_fuben_max = 12 ;
	
	public static int iphonetype = 1;//1 iphone4 2 iphone5 3 ipad2 4 ipad3
	
	public const int iphone4 = 1;
	public const int iphone5 = 2;
	public const int ipad1 = 3;
	public const int ipad3 = 4;
	
	public static int up_down_ui_height = 336 ;
	
	public static int pet_update_star_need_id = 2100001 ;
	
	
	public static Server_listInfo serverinfo;
	
	public static string qudao="yueyu";

	public static string qudao_xiangxi = "XIN";
	
	/// <summary>
	/// Restores ip and ip_serverId to their initial values; ip_login and the other statics are left
	/// unchanged.
	/// </summary>
	public static void setnull(){
		
		ip = "http://203.0.113.10";
		ip_serverId = 80001 ;//服务器id
		
	}
	
}
