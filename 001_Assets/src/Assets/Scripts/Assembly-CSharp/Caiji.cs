using UnityEngine;
using System.Collections.Generic;

//the gathering board on Panel_caiji (6 x 7 cells, worms are type 9 and mice 10).
//Here the members CaijiManager uses; the board's play comes with the gathering issue.
public class Caiji : MonoBehaviour
{
	public List<List<int>> map = Fight.make_map(6, 7);
	//moves left this round
	public int small_step = CaijiManager.small_step;

	public void OnClick(GameObject go)
	{
	}

	public void OnDrag(GameObject go)
	{
	}

	public void OnRelease(GameObject go)
	{
	}

	public void chongzi_eat(IJ ij)
	{
	}

	public void laoshu_eat(IJ ij)
	{
	}

	public void use_tools(int type)
	{
	}

	public bool have_this_item_in_map(int type)
	{
		return FightMath.have_this_tool(map, type);
	}
}
