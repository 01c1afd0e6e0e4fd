/*
 * Plain data holder with eight public integer fields and no behavior.
 */
using UnityEngine;

public class ChouKaData {
	public int user_id;
	public int chouka_type;
	public int chouka_free_gold_num;
	public int chouka_num;
	public int chouka_time;
	public int chouka_jilv;
	public int chouka_only;
	public int chouka_ten;
}
