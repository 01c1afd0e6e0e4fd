using UnityEngine;
using System.Collections.Generic;

//the fight board on Panel_fight: 6 rows (i, 0 at the bottom) x 7 columns (j) of hex cells, odd columns half a cell higher.
//Here the members its callers use; the board's play comes with the fight issue.
public class Fight : MonoBehaviour
{
	public const float jiange_heng = 90f;
	public const float jiange_su = 100f;
	public static float jiange_su_half = jiange_su / 2;

	public static List<List<int>> map = make_map(6, 7);
	public static List<List<int>> dang_map = make_map(14, 14);
	public static int fall_num;
	public static int fall_num_duibi;
	//the column of the last chain: a skill piece falls there
	public static int last_road_j;
	//the chain length from which the combo bonus starts
	public static int combo_num_start = 3;
	//what this battle has cleared, by condition type; [0] = enemies killed
	public static int[] gg_items = new int[100];

	bool locked = true;

	public static List<List<int>> make_map(int rows, int cols)
	{
		List<List<int>> m = new List<List<int>>();
		for (int i = 0; i < rows; i++) {
			m.Add(new List<int>(new int[cols]));
		}
		return m;
	}

	public static Vector3 six_pos(int i, int j, float yoff)
	{
		return new Vector3((j - 3) * jiange_heng, i * jiange_su + yoff, 0);
	}

	void Start()
	{
		gg_items = new int[100];
	}

	//the pets' round is over: the board takes input again
	public void one_round_finishd()
	{
		locked = false;
	}

	//FightManager has switched auto_mode already
	public void change_auto_mode()
	{
	}

	public void OnClick(GameObject go)
	{
	}

	public void OnDrag(GameObject go)
	{
	}

	public void OnRelease(GameObject go)
	{
	}
}
