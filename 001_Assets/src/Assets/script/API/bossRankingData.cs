public class BossRankingData
{

	public int user_id;
	public string user_name;
	public int head;
	public int blood;
	public int is_get;
	public int boss_day;
	public int my_dead_time;
}
