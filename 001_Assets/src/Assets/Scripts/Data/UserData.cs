/*
 * Plain field holder with no behaviour; its three string fields start as empty strings rather than
 * null until something sets them.
 */
using UnityEngine;

// The player's record from the server (cmd_res_1006/1007/9008 userdata).
public class UserData
{
	public int id;
	public string user_name = string.Empty;
	public int exp;
	public int user_level;
	public int gold;
	public int diamond;
	public int tili;
	public int vip;
	public int head;
	public int zhanli;
	public int diamond_chongzhi;
	public string zhengxing = string.Empty;
	public string xinshou = string.Empty;
	public string chongzhi = string.Empty;
}
