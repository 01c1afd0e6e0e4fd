using UnityEngine;

//the home page (Panel_zhu_jie_mian) under the top bar
public class ZhuchengManager
{
	//open the formation panel when the home page comes back (FightResultLose's formation button)
	public static bool open_zhengxing = false;

	public static void init()
	{
		GameObject panel = ModuleManager.loadModule("panel/Panel_zhu_jie_mian");
		UIEventListener.Get(panel.transform.Find("mc_land").Find("btn_zhengxing").gameObject).onClick = click_zhengxing;
		if (open_zhengxing) {
			open_zhengxing = false;
			click_zhengxing(null);
		}
	}

	public static void destroy()
	{
		ModuleManager.unloadModule("Panel_zhu_jie_mian");
	}

	static void click_zhengxing(GameObject go)
	{
		ModuleManager.loadModule("panel/Panel_zhengxing");
	}
}
