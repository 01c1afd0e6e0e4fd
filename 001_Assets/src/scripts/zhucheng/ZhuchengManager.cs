using UnityEngine;

//the home page (Panel_zhu_jie_mian) under the top bar, with the player's pets walking on it (Panel_pet_walkout)
public class ZhuchengManager
{
	//open the formation panel when the home page comes back (FightResultLose's formation button)
	public static bool open_zhengxing = false;
	static bool init_bool;

	public static void init()
	{
		GameObject panel = ModuleManager.loadModule("panel/Panel_zhu_jie_mian");
		UIEventListener.Get(panel.transform.Find("mc_land").Find("btn_zhengxing").gameObject).onClick = click_zhengxing;
		ModuleManager.loadModule("panel/Panel_pet_walkout");
		if (!init_bool) {
			init_bool = true;
			OtherEvent.owner.OnPublish += get_other_event;
			EventPublisher.owner.OnPublish += get_event;
		}
		if (open_zhengxing) {
			open_zhengxing = false;
			click_zhengxing(null);
		}
	}

	public static void destroy()
	{
		ModuleManager.unloadModule("Panel_zhu_jie_mian");
		ModuleManager.unloadModule("Panel_pet_walkout");
	}

	static void click_zhengxing(GameObject go)
	{
		ModuleManager.loadModule("panel/Panel_zhengxing");
	}

	//the panels that cover the home page hide the walking pets and show them again
	static void get_other_event(EventBasic eb)
	{
		if (eb.eventname == OtherEvent.event_hide_zhuye_pets) {
			ModuleManager.hidemodule("Panel_pet_walkout");
		}
		else if (eb.eventname == OtherEvent.event_show_zhuye_pets) {
			ModuleManager.showmodule("Panel_pet_walkout");
		}
	}

	//at login the pets (1009) come after the home page: the walkout starts again with them
	static void get_event(EventBasic eb)
	{
		if (eb.eventname == UserInfoManager.event_all_petsdata_received && ModuleManager.getModule("Panel_pet_walkout") != null) {
			ModuleManager.unloadModuleFast("Panel_pet_walkout");
			ModuleManager.loadModule("panel/Panel_pet_walkout");
		}
	}
}
