using UnityEngine;

//a task's "go" button: takes the player to where the task is done, by RenwuInfo.tiaozhuan:
//1 the dungeon map, 2 the elite one (stars, sweeps, levels), 3 the pet list (quality, stars), 4 the feeding list (pet levels),
//5 the gathering entrance (farm rounds and levels), 6 the lucky cat, 7 the rankings (likes)
public class Gogo
{
	public static void to(int tiaozhuan)
	{
		switch (tiaozhuan) {
		case 1:
		case 2:
			FubenManager.enter_fuben_map(Mathf.Max(1, SoManager.GetInt(FubenManager.so_nearest_chap_id)), tiaozhuan - 1);
			break;
		case 3:
			TopuiManager.goto_petlist_direct();
			break;
		case 4:
			TopuiManager.goto_petlist_food_direct();
			break;
		case 5:
			ModuleManager.loadModule("panel/Panel_caiji_start");
			break;
		case 6:
			ModuleManager.loadModule("panel/Panel_zhaocaimao");
			break;
		case 7:
			ModuleManager.loadModule("panel/Panel_social");
			break;
		}
	}
}
