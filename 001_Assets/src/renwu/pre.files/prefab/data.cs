/// <summary>
/// Per-chapter progress record; baoxiang set to 1 marks the chest as claimed.
/// </summary>
public class FubenData{
	public int user_id;
	public int chap_id;
	public int jingying;
	public int battle_time;
	public int baoxiang;
	public string stars_string;
}
