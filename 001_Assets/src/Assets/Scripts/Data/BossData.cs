/*
 * Plain holder of a boss's hp, max_hp and two times.
 */
using UnityEngine;

public class BossData
{
	public int hp;
	public int max_hp;
	public int boss_start_time;
	public int boss_end_time;
}
