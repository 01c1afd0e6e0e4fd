using UnityEngine;

//the new-player guide, drawn in the guide layer Panel_yindao: a talk box (mc_talk) for a step,
//a highlight circle (mc_yuan) and a mask that blocks the buttons (btn_mask).
//A step id is done once the server holds it in base_info.xinshou (cmd 1031).
public class XinShouYinDaoManager
{
	public const string event_xinshou_finished = "event_xinshou_finished";

	//PanelZhuangBei: the guide sent the player to a dungeon to find an item
	public static bool bool_yingdao_goto_fuben = false;

	static int current_id;

	static Transform layer(string child)
	{
		GameObject yindao = ModuleManager.getModule("Panel_yindao");
		return yindao == null ? null : yindao.transform.Find(child);
	}

	//started after login once the daily data is in (DailyManager.res_7001); the steps come with the guide
	public static void xinshou_yindao()
	{
	}

	public static bool is_need_yindao_new(int id)
	{
		if (UserInfoManager.base_info == null) {
			return false;
		}
		string done = "," + UserInfoManager.base_info.xinshou + ",";
		return done.IndexOf("," + id + ",") < 0;
	}

	public static void finish_yindao_new(int id)
	{
		PhpManager.request(new cmd_req_1031(LoginProcess.key_id, id));
	}

	//shows the talk box of a step; closing it ends the step
	public static void show(int id)
	{
		current_id = id;
		Transform talk = layer("mc_talk");
		if (talk == null) {
			return;
		}
		NGUITools.SetActive(talk.gameObject, true);
		UIEventListener.Get(talk.gameObject).onClick = click_talk;
	}

	static void click_talk(GameObject go)
	{
		NGUITools.SetActive(go, false);
		XinShouEvent.owner.publish(new EventData(event_xinshou_finished, current_id));
	}

	//pos is local to the guide layer (MathUtil.global_positon_to_yindao_localpostion)
	public static void show_yuan(Vector3 pos, bool show, int w = 100, int h = 100)
	{
		Transform yuan = layer("mc_yuan");
		if (yuan == null) {
			return;
		}
		yuan.localPosition = pos;
		yuan.localScale = new Vector3(w / 100f, h / 100f, 1);
		NGUITools.SetActive(yuan.gameObject, show);
	}

	public static void hide_yuan()
	{
		Transform yuan = layer("mc_yuan");
		if (yuan != null) {
			NGUITools.SetActive(yuan.gameObject, false);
		}
	}

	public static void show_hide_btn_mask(bool show)
	{
		Transform mask = layer("btn_mask");
		if (mask != null) {
			NGUITools.SetActive(mask.gameObject, show);
		}
	}

	//local one-time flags kept on the device
	public static bool is_need_yindao_so_str(string key)
	{
		return SoManager.GetInt("yindao_" + key) == 0;
	}

	public static void finish_yindao_so_str(string key)
	{
		SoManager.SetInt("yindao_" + key, 1);
	}
}
