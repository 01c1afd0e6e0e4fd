/*
 * Holds one user's per-day record as public fields: integer counters plus string fields that start
 * as empty strings rather than null.
 */
using UnityEngine;

public class DailyData
{
		public int user_id;
		public int day;
		public int tili_buy;
		public int zhaocaimao;
		public int farm;
		public int farm_baoxiang;
		public string item_buy = string.Empty;
		public string jingying_buy = string.Empty;
		public string jingying_sao = string.Empty;
		public int free_sao;
		public int boss_clean_cd;
		public int skill_book;
		public string shilian=string.Empty;
		public int zan;
		public int vip_daily_reward;
		public string get_hun_list = string.Empty;
}
