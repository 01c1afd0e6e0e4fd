/*
 * Drives the screen shown before gathering. It shows the five gatherable item icons, remaining
 * daily runs against the VIP allowance, and the farm level. A cooldown timer comes from the 2001
 * response. The gather button checks the daily limit and a cooldown of caiji_time + 600. It then
 * tears down this screen and the main city, starts CaijiManager and sends a 2004 request. Server
 * and guide handlers are added in Start and removed in OnDestroy. The upgrade button and its guide
 * appear only from level 20.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaijiStart : MonoBehaviour
{
	private Transform mc;

	private List<int> arr;

	private cmd_res_2001 res2001;

	/// <summary>
	/// Multiplied by 10 to get the 600 added to caiji_time in both cooldown sums.
	/// </summary>
	private int miao = 60;

	private void Start()
	{
		OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets"));
		mc = base.transform.Find("mc_bottom").Find("mc");
		UIEventListener.Get(mc.Find("btn_update").gameObject).onClick = click_update;
		if (UserInfoManager.base_info.user_level < 20)
		{
			NGUITools.SetActive(mc.Find("btn_update").gameObject, false);
		}
		UIEventListener.Get(mc.Find("btn_caiji").gameObject).onClick = click_caiji;
		UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;
		init();
		PhpManager.publisher.OnPublish += cmd_res;
		PhpManager.request(new cmd_req_2001(LoginProcess.key_id));
		int nongchang_cishu = VipManager.get_info_by_my_vip_level().nongchang_cishu;
		int farm_num = DailyManager.get_farm_num();
		print("my_caiji_num=" + farm_num);
		// Shows runs left over the allowance; an allowance of 5 with 2 used shows 3/5.
		UIUtil.showTxt(mc.Find("txt_today_remain").gameObject, nongchang_cishu - farm_num + "/" + nongchang_cishu);
		UIUtil.showTxt(mc.Find("txt_level").gameObject, "lv." + UserInfoManager.get_farm_level());
		// Guide 4005117 rings the gather button once and is then marked finished.
		if (XinShouYinDaoManager.is_need_yindao_new(4005117))
		{
			Transform transform = mc.Find("btn_caiji");
			XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(transform.position), true, 100, 100);
			XinShouYinDaoManager.finish_yindao_new(4005117);
		}
		if (UserInfoManager.base_info.user_level >= 20 && XinShouYinDaoManager.is_need_yindao_new(4005120))
		{
			XinShouYinDaoManager.show(4005120);
			XinShouYinDaoManager.finish_yindao_new(4005120);
		}
		// When guide 4005120 finishes, getevent_xinshou rings the upgrade button.
		XinShouEvent.owner.OnPublish += getevent_xinshou;
	}

	private void OnDestroy()
	{
		PhpManager.publisher.OnPublish -= cmd_res;
		XinShouEvent.owner.OnPublish -= getevent_xinshou;
	}

	public void getevent_xinshou(EventBasic eb)
	{
		if (eb.eventname == "event_xinshou_finished")
		{
			EventData eventData = eb as EventData;
			int num = (int)eventData.data;
			if (num == 4005120)
			{
				Transform transform = mc.Find("btn_update");
				XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(transform.position), true, 100, 100);
			}
		}
	}

	private void cmd_res(CMD_RES_BASIC cmd)
	{
		print("========CaijiManager====++++++cmd_res===" + cmd.cmdid);
		switch (cmd.cmdid)
		{
		case 2001:
		{
			res2001 = cmd as cmd_res_2001;
			// Seconds of cooldown left: caiji_time 1000 at time 1450 gives 1000 + 600 - 1450 =
			// 150.
			int num = res2001.data.caiji_time + 10 * miao - TimeManager.get_miao();
			GameObject gameObject = mc.Find("txt_cooldown").gameObject;
			UIUtil.showTxt(gameObject, string.Empty);
			int nongchang_cishu = VipManager.get_info_by_my_vip_level().nongchang_cishu;
			// The countdown starts only when runs remain and cooldown is positive. It starts at
			// num + 1.
			if (DailyManager.get_farm_num() < nongchang_cishu && num > 0)
			{
				gameObject.AddComponent<LoseTime>();
				LoseTime loseTime = (LoseTime)gameObject.GetComponent("LoseTime");
				loseTime.init(gameObject, num + 1);
			}
			break;
		}
		}
	}

	private void init()
	{
		int num = 110;
		GameObject gameObject = UIUtil.makeEmptyIcon(mc, "mc_goods");
		arr = new List<int>();
		arr.Add(2100002);
		arr.Add(2100003);
		arr.Add(2100004);
		arr.Add(2100005);
		arr.Add(2100006);
		for (int i = 0; i < arr.Count; i++)
		{
			GameObject gameObject2 = BagManager.make_quality_icon(arr[i], gameObject.transform, 2);
			// All five icons fit one row at y -80, with x from -220 to 220 in steps of 110.
			gameObject2.transform.localPosition = new Vector3(-220 + i % 5 * num, -i / 5 * num - 80);
		}
	}

	private void click_back(GameObject go)
	{
		OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));
        Object.Destroy(base.gameObject);
	}

	private void click_caiji(GameObject go)
	{
		// Clicks are ignored until a 2001 response arrives, because the cooldown check needs
		// res2001.
		if (res2001 != null)
		{
			XinShouYinDaoManager.hide_yuan();
			int nongchang_cishu = VipManager.get_info_by_my_vip_level().nongchang_cishu;
			if (DailyManager.get_farm_num() >= nongchang_cishu)
			{
				Alert.show(1084, string.Empty);
				return;
			}
			int num = res2001.data.caiji_time + 10 * miao - TimeManager.get_miao();
			if (num > 0)
			{
				Alert.show(1083, string.Empty);
				return;
			}
			// This screen and the main city go before CaijiManager.init loads the gathering
			// panels. The 2004 response then makes CaijiManager request 2000.
			ModuleManager.show_loading();
            Object.Destroy(base.gameObject);
			ZhuchengManager.destroy();
			CaijiManager.init();
			PhpManager.request(new cmd_req_2004(LoginProcess.key_id));
		}
	}

	private void click_update(GameObject go)
	{
		XinShouYinDaoManager.hide_yuan();
		ModuleManager.loadModule("panel/Panel_caiji_update");
	}
}
