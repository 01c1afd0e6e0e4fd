/*
 * Plain holder of a level and step for five resources, plus caiji_time.
 */
using UnityEngine;

public class CaijiData
{
	public int food1_level;
	public int food1_step;
	public int food2_level;
	public int food2_step;
	public int food3_level;
	public int food3_step;
	public int wood_level;
	public int wood_step;
	public int egg_level;
	public int egg_step;
	public int caiji_time;
}
