using UnityEngine;

//the new-player guide, drawn in the guide layer Panel_yindao: a talk box (mc_talk, its words in txt_talk from the
//JuqingInfo row of the step id) for a step, a highlight circle (mc_yuan) and a mask that blocks the buttons (btn_mask).
//A step id is done once the server holds it in base_info.xinshou (cmd 1031).
public class XinShouYinDaoManager
{
	public const string event_xinshou_finished = "event_xinshou_finished";

	//PanelZhuangBei: the guide sent the player to a dungeon to find an item
	public static bool bool_yingdao_goto_fuben = false;

	static int current_id;

	//the steps a new account walks from the home page, in order; one with a level above 1 comes at that level only, as
	//its callers show it (the panels the steps open show the rest)
	static int[,] steps = { { 4005101, 1 }, { 4005107, 1 }, { 4005109, 1 }, { 4005110, 1 }, { 4005130, 1 }, { 4005111, 1 },
		{ 4005116, 3 }, { 4005117, 3 }, { 4005121, 8 }, { 4005123, 10 }, { 4005124, 15 } };

	static Transform layer(string child)
	{
		GameObject yindao = ModuleManager.getModule("Panel_yindao");
		return yindao == null ? null : yindao.transform.Find(child);
	}

	//started after login once the daily data is in (DailyManager.res_7001), and again once the naming step ends:
	//the first step the server does not hold goes on
	public static void xinshou_yindao()
	{
		PhpManager.publisher.OnPublish -= cmd_res;
		PhpManager.publisher.OnPublish += cmd_res;
		for (int i = 0; i < steps.GetLength(0); i++) {
			if (is_need_yindao_new(steps[i, 0]) && (steps[i, 1] == 1 || steps[i, 1] == UserInfoManager.base_info.user_level)) {
				if (steps[i, 0] == 4005101) {
					enter_first_battle();
				} else {
					show(steps[i, 0]);
				}
				return;
			}
		}
	}

	static void enter_first_battle()
	{
		ZhuchengManager.destroy();
		FightManager.init_fight_data(config.first_battle_id);
		FightManager.init_pool();
		FightManager.req_enter_fight(config.first_battle_id, FightManager.fuben_mode);
	}

	static void cmd_res(CMD_RES_BASIC cmd)
	{
		switch (cmd.cmdid) {
		case 7005:
			//the rename panel's OK in its guide form names the player: the naming step ends
			if (is_need_yindao_new(4005107)) {
				finish_yindao_new(4005107);
				XinShouEvent.owner.publish(new EventData(event_xinshou_finished, 4005107));
			}
			break;
		case 1031:
			int id = (cmd as cmd_res_1031).xinshou;
			if (id == 4005101) {
				//the first battle's pets are gone (UserInfoManager.clean_first_battle_pets): the account's own come back,
				//out of the formation the formation step fills
				PhpManager.request(new cmd_req_1009(LoginProcess.key_id));
				UserInfoManager.save_zhengxing();
			} else if (id == 4005107) {
				xinshou_yindao();
			}
			break;
		}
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

	//shows the talk box of a step (the naming step is the rename panel in its guide form); closing the talk ends it
	public static void show(int id)
	{
		if (id == 4005107) {
			ModuleManager.loadModule("panel/Panel_rename");
			return;
		}
		current_id = id;
		Transform talk = layer("mc_talk");
		if (talk == null) {
			return;
		}
		JuqingInfo words = JuqingInfo.getItem(id);
		UIUtil.showTxt(talk.Find("txt_talk").gameObject, words == null ? string.Empty : words.talk);
		NGUITools.SetActive(talk.gameObject, true);
		UIEventListener.Get(talk.gameObject).onClick = click_talk;
	}

	static void click_talk(GameObject go)
	{
		NGUITools.SetActive(go, false);
		int id = current_id;
		XinShouEvent.owner.publish(new EventData(event_xinshou_finished, id));
		string button = home_button(id);
		if (button != null) {
			XinShouEvent.owner.publish(new EventData(XinShouEvent.event_show_zhuye_direct, id));
			//away from the home page the circle first points at the home button (Topui points on from there)
			GameObject target = ModuleManager.getModule(Topui.btn_state == "zhuye" ? button : "Panel_topui/down/mc_btns/zhuye");
			if (target != null) {
				show_yuan(MathUtil.global_positon_to_yindao_localpostion(target.transform.position), true);
			}
		}
	}

	//the home page's button a step goes on from once its talk is read
	static string home_button(int id)
	{
		switch (id) {
		case 4005109:
			return "Panel_gongneng/chouka";
		case 4005110:
		case 4005115:
			return "Panel_zhu_jie_mian/mc_land/btn_zhengxing";
		case 4005130:
		case 4005123:
			return "Panel_zhu_jie_mian/build/mc_fuben";
		case 4005111:
		case 4005116:
		case 4005121:
			return "Panel_topui/down/mc_btns/pet";
		case 4005117:
			return "Panel_gongneng/caiji";
		case 4005124:
			return "Panel_gongneng/shilian";
		}
		return null;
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
