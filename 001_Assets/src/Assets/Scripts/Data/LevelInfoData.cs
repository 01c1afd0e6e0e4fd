/*
 * Plain holder of user_level, exp, tili and get_goods_str, which starts empty.
 */
using UnityEngine;

public class LevelInfoData
{
	public int user_level;
	public int exp;
	public int tili;
	public string get_goods_str = string.Empty;
}
