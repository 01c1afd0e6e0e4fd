/*
 * Runs a boss-fight panel. Start hides the pets, subscribes to server replies and payment events,
 * requests command 6001 and sets up the button row. The 6001 reply stores the boss data and calls
 * init. init builds the HP bar, fight button, boss picture, countdowns and ranking list, and
 * starts polling command 6003 every two seconds if the boss window is open. Replies to 6003 update
 * HP and the dead flag, and replies to 5005 and 5007 refresh the buttons. OnDestroy cancels
 * polling and removes every handler added here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelBoss : MonoBehaviour
{
	/// <summary>
	/// Seconds after the player's recorded death time during which fighting is blocked. Both
	/// init_cooldown and is_in_cooldown use it with the same formula.
	/// </summary>
	const int dead_time_cooldown = 60;
	private cmd_res_6001 res6001;
	private BossData bossdata;
	private Transform mc_bottom;
	private Transform mc;
	private Transform mc_top;
	private Transform icons;
	/// <summary>
	/// Remembers whether hp was last seen at or below zero, so show_boss_state acts only when that
	/// changes.
	/// </summary>
	private bool bool_boss_dead = false;
	private GameObject jian;
	private string jisha = "击杀伤害:";
	/// <summary>
	/// Goods id of the item that click_fight requires in the bag. Button 2 shows its shop price
	/// times three, and click_buy requests it with quantity 3.
	/// </summary>
	private int need_key_id = 2400012;
	void Start()
	{
		OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets",null));
		mc_top = transform.Find("mc_top");
		mc_bottom = transform.Find("mc_bottom");
		mc = mc_bottom.Find("mc");
		icons = mc_bottom.Find("Panel_reward").Find("icons");
		// These handlers are removed again in OnDestroy; cmd_res must be attached before the 6001
		// request below so it receives the reply.
		PhpManager.publisher.OnPublish+= cmd_res;
		PayEvent.owner.OnPublish+=event_pay;
		PhpManager.request(new cmd_req_6001(LoginProcess.key_id));
		// show_btn_state reads only shop, bag and daily data, not boss data, so it can run before
		// the 6001 reply arrives.
		show_btn_state();
	}

	void show_btn(int type)
	{
		NGUITools.SetActive(mc.Find("mc_btn_"+type).gameObject,true);
	}

	void click_lingqu(GameObject go)
	{
		ModuleManager.loadModule("panel/Panel_vip_everyday");
	}

	void click_buy(GameObject go)
	{
		PhpManager.request(new cmd_req_5005(LoginProcess.key_id, need_key_id, 3));

	}

	/// <summary>
	/// Hides all three buttons, then shows exactly one. Button 1 shows while the daily VIP reward
	/// is unclaimed, button 3 (with the count) while the key item is held, and button 2 (buy)
	/// otherwise. Click handlers are rebound on every call.
	/// </summary>
	void show_btn_state()
	{
		NGUITools.SetActive(mc.Find("mc_btn_1").gameObject,false);
		NGUITools.SetActive(mc.Find("mc_btn_2").gameObject,false);
		NGUITools.SetActive(mc.Find("mc_btn_3").gameObject,false);
		ShangdianInfo shangdianinfo = ShopManager.get_info_by_goods_id(need_key_id);
		// The shown price matches the quantity 3 in click_buy; a unit price of 20 displays 60.
		UIUtil.showTxt(mc.Find("mc_btn_2").Find("txt_money").gameObject,shangdianinfo.money_num*3);
		UIEventListener.Get(mc.Find("mc_btn_1").Find("btn_get").gameObject).onClick = click_lingqu;
		UIEventListener.Get(mc.Find("mc_btn_2").Find("btn_get").gameObject).onClick = click_buy;
		if(DailyManager.is_already_get_vip_everyday())
		{
			int num = BagManager.get_item_num(need_key_id);
			if(num>0)
			{
				show_btn(3);
				UIUtil.showTxt(mc.Find("mc_btn_3").Find("txt").gameObject,num);
			}
			else
			{
				show_btn(2);
			}
		}
		else
		{
			show_btn(1);
		}

	}

	public void load_bg()
	{
		string temp = string.Empty;
		UIUtil.load_icon(mc_top.Find("background").gameObject,"resource_svn/res/battle/bg/"+temp+FightManager.battleinfo.battlebj_id,1);
	}


	/// <summary>
	/// Receives every response published by PhpManager; ids not listed fall through the switch
	/// untouched.
	/// </summary>
	void cmd_res(CMD_RES_BASIC cmd)
	{
		print("========ShopManager++++++cmd_res==="+cmd.cmdid);
		switch(cmd.cmdid)
		{
		case 6001:
			res6001 = cmd as cmd_res_6001;
			bossdata = res6001.boss_data;
			// FightManager gets the same BossData object, so HP changes made here are visible
			// through it.
			FightManager.bossdata = bossdata;
			init();
			show_boss_state();
			break;
		case 6003:
			cmd_res_6003 res6003= cmd as cmd_res_6003;
			// Guards against a 6003 reply arriving while bossdata is unset. Only hp is copied from
			// it.
			if(bossdata!=null&&res6003.boss_data!=null)
			{
				bossdata.hp = res6003.boss_data.hp;
				show_boss_state();
				init_blood();
			}
			break;
		case 5005:
			cmd_res_5005 res5005 = cmd as cmd_res_5005;
			BagManager.update_item_num(res5005.buy_good.item_id,res5005.buy_good.item_num);
			show_btn_state();
			break;
		case 5007:
			// Invoke calls by method name, so renaming show_btn_state silently breaks this delayed
			// refresh.
			Invoke("show_btn_state",0.2f);
			break;
		}
	}
	/// <summary>
	/// Acts only on transitions. Falling to zero or below hides the fight button, and rising above
	/// zero resets the boss rotation.
	/// </summary>
	public void show_boss_state()
	{
		if(bossdata.hp<=0)
		{
			if(!bool_boss_dead)
			{
				bool_boss_dead = true;
				hide_jian();
			}
		}
		else
		{
			if(bool_boss_dead)
			{
				bool_boss_dead = false;
				mc_bottom.Find("mc_boss").localEulerAngles = new Vector3(0,0,0);
			}
		}
	}
	public void get_boss_hp_every_second()
	{
		PhpManager.request(new cmd_req_6003(LoginProcess.key_id));
	}
	void OnDestroy()
	{
		CancelInvoke("get_boss_hp_every_second");
		PhpManager.publisher.OnPublish-= cmd_res;
		PayEvent.owner.OnPublish-=event_pay;
		LoseTimeEvent.owner.OnPublish-=getevent_boss_start;
	}

	/// <summary>
	/// Every step below reads res6001 or bossdata, so init must run only after the 6001 reply has
	/// set them.
	/// </summary>
	void init()
	{
		FubenManager.current_select_id = 6520001;
		FightManager.init_fight_data(FubenManager.current_select_id);
		init_blood();
		init_jian();
		init_boss_pic();
		init_cooldown_boss();
		init_cooldown();
		init_ranking();
		// Polling starts only if the boss is live now. If the boss is still pending,
		// getevent_boss_start starts polling when the countdown ends.
		if(TimeManager.between_two_time(ServerTime.get_miao(),bossdata.boss_start_time,bossdata.boss_end_time))
		{
			InvokeRepeating("get_boss_hp_every_second",1.0f,2f);
		}
		UIEventListener.Get (mc_top.Find ("btn_back").gameObject).onClick= click_back;
		load_bg();
		ModuleManager.hide_loading();
	}

	void hide_jian()
	{
		NGUITools.SetActive(jian,false);
	}

	void show_jian()
	{
		NGUITools.SetActive(jian,true);
	}
	/// <summary>
	/// Builds at most 50 rows, each 136 units below the previous one; row 2, for example, sits at y
	/// = -272. The top three rows show a medal icon in place of the number.
	/// </summary>
	public void init_ranking()
	{
		if(res6001.rankingdata!=null)
		{
			List<BossRankingData> ranking_list = res6001.rankingdata;
			int num = ranking_list.Count;
			if(num>50)
			{
				num = 50;
			}
			for(int i=0;i<num;i++)
			{
				GameObject one = UIUtil.makeui("prefab/pre_one_boss_dmg");
				one.transform.parent = icons;
				one.transform.localPosition = new Vector3(0,-i*136,0);
				one.transform.localScale = Vector3.one;
				UIUtil.showTxt(one.transform.Find("txt_dmg").gameObject,jisha+ranking_list[i].blood);
				UIUtil.showTxt(one.transform.Find("txt_name").gameObject,ranking_list[i].user_name);
				UIUtil.showTxt(one.transform.Find("txt_no").gameObject,i+1);
				if(i<3)
				{
					NGUITools.SetActive(one.transform.Find("txt_no").gameObject,false);
					UIUtil.load_icon(one.transform.Find("mc_rank").gameObject,"resource_svn/res/other/ui_paiming"+(i+1),1000);
				}
				else
				{
					NGUITools.SetActive(one.transform.Find("mc_rank").gameObject,false);
				}
				one.AddComponent<UIDragScrollView>();
				// The row index is stored as the name so that click_rewards can parse the rank
				// back from the clicked button's parent.
				one.name = i+string.Empty;
				GameObject head = UIUtil.makeui("prefab/pre_one_head");
				head.transform.parent = one.transform.Find("title");
				head.transform.localPosition = Vector3.zero;
				head.transform.localScale = Vector3.one;
				UIEventListener.Get(one.transform.Find("btn_get").gameObject).onClick = click_rewards;
				UIUtil.load_icon(head.transform.Find("icon").gameObject,"resource_svn/res/pet/icon/"+res6001.rankingdata[i].head,2);
				UIUtil.load_icon(head.transform.Find("icon").gameObject,"resource_svn/res/pet/touxiang/side",3);
				// Marks the current player's own row with a different background.
				if(ranking_list[i].user_id==UserInfoManager.base_info.id)
				{
					print(ranking_list[i].user_id+"==="+UserInfoManager.base_info.id);
					UIUtil.changeSprite(one.transform.Find("bg").gameObject,"ui_bj_di01");
				}
			}

		}
		// A rank of zero leaves the rank text unchanged.
		if(res6001.my_ranking!=0)
		{
			UIUtil.showTxt(mc_bottom.Find("txt_paiming").gameObject,"我的排名:"+res6001.my_ranking);
		}
		string start = TimeManager.format_miao1970_to_hms(res6001.boss_data.boss_start_time);
		string end = TimeManager.format_miao1970_to_hms(res6001.boss_data.boss_end_time);
		UIUtil.showTxt(mc_bottom.Find("txt_start_end").gameObject,start+"--"+end);
	}
	public void click_rewards(GameObject go)
	{
		// The reward table id is 601 plus the row index, so first place reads entry 601 and fifth
		// place reads 605.
		int index = int.Parse(go.transform.parent.name);
		Boss_paimingInfo boss_paimingInfo = Boss_paimingInfo.getItem(601+index);
		List<NumGoods> list = new List<NumGoods>();
		NumGoods num1 = new NumGoods();
		num1.item_id = 1;
		num1.item_num = boss_paimingInfo.zuanshi;
		NumGoods num2 = new NumGoods();
		num2.item_id = 2;
		num2.item_num = boss_paimingInfo.jinbi;
		list.Add(num1);
		list.Add(num2);
		// The item field is split on commas. Only the first two parts are used, as item id and
		// count.
		if(boss_paimingInfo.item!=string.Empty)
		{
			NumGoods num3 = new NumGoods();
		    string[] items = boss_paimingInfo.item.Split(',');
			num3.item_id = int.Parse(items[0]);
			num3.item_num = int.Parse(items[1]);
			list.Add(num3);
		}

		Alert.show_rewards("恶魔战结束后发送到邮箱",list);
	}
	/// <summary>
	/// Adds a countdown only while the boss has not started. With a start time of 1000 and a
	/// current time of 940, the counter is initialized with 61.
	/// </summary>
	public void init_cooldown_boss()
	{
		if(TimeManager.get_miao()<bossdata.boss_start_time)
		{
			GameObject go = mc_bottom.Find("txt_cooldown_boss").gameObject;
			int time = bossdata.boss_start_time - TimeManager.get_miao();
			go.AddComponent<LoseTime>();
			LoseTime component = go.GetComponent("LoseTime") as LoseTime;
			component.init(go,time+1);
			LoseTimeEvent.owner.OnPublish+=getevent_boss_start;
		}
	}
	/// <summary>
	/// Reacts to any event_time_to_zero published on LoseTimeEvent. CancelInvoke runs first so that
	/// two repeating polls never stack.
	/// </summary>
	void getevent_boss_start(EventBasic eb)
	{
		print("PanelTask==getevent==="+eb.eventname);
		EventData eventdata = eb as EventData;
		if(eventdata!=null)
		{
			if(eventdata.eventname=="event_time_to_zero")
			{
				show_jian();
				CancelInvoke("get_boss_hp_every_second");
				InvokeRepeating("get_boss_hp_every_second",1.0f,2f);
			}
		}

	}
	public void clean_cooldown()
	{
		GameObject go = mc_bottom.Find("txt_cooldown").gameObject;
		LoseTime component = go.GetComponent("LoseTime") as LoseTime;
		if(component!=null)
		{
			component.clean_time();
		}
	}
	/// <summary>
	/// Remaining cooldown is death time plus 60 minus now. A death at 500 seen at 530 leaves 30,
	/// and the counter gets 31. If the time has already passed, no counter is added.
	/// </summary>
	public void init_cooldown()
	{
		if(res6001.my_rankingdata!=null)
		{
			GameObject go = mc_bottom.Find("txt_cooldown").gameObject;
			int time = res6001.my_rankingdata.my_dead_time+dead_time_cooldown - TimeManager.get_miao();
			if(time>0)
			{
				go.AddComponent<LoseTime>();
				LoseTime component = go.GetComponent("LoseTime") as LoseTime;
				component.init(go,time+1);
			}
		}

	}
	/// <summary>
	/// The picture uses the first pet id in the battle's formation entry. Setting the x scale to -1
	/// mirrors it horizontally.
	/// </summary>
	public void init_boss_pic()
	{
		string url = "pre_one_pet";
		GameObject three = UIUtil.makeui(url);
		Destroy(three.transform.Find("mc_aim").gameObject);
		three.transform.parent = mc_bottom.Find("mc_boss");
		three.transform.localScale = new Vector3(-1,1,1);
		three.transform.localPosition = Vector3.zero;
		NGUITools.SetActive(three.transform.Find("xuetiao").gameObject,false);
		Transform mc_three = three.transform.Find("mc_one_pet_action");
		ZhenxingInfo zhenxingnfo = ZhenxingInfo.getItem(int.Parse(FightManager.battleinfo.zhenxing_id));
		string[] poss = zhenxingnfo.pet_id.Split(',');
		Pet_baseInfo petbase =Pet_baseInfo.getItem(int.Parse(poss[0]));
		UISprite uisprite = mc_three.Find("mc_body").GetComponent<UISprite>();
		uisprite.enabled = false;
		UIUtil.load_icon(mc_three.Find("mc_body").gameObject,"resource_svn/res/pet/fight_pic/"+petbase.res_id,1000);
		NGUITools.SetActive(three.transform.Find("mc_round").gameObject,false);
		UIUtil.showTxt(three.transform.Find("txt_round").gameObject,string.Empty);
		UITexture uiTexture = mc_three.Find("mc_body").Find("Texture").GetComponent<UITexture>();
		uiTexture.depth = 1;
	}

	/// <summary>
	/// Restores the pets hidden in Start before the panel destroys itself.
	/// </summary>
	void click_back(GameObject go)
	{
		OtherEvent.owner.publish(new EventData("event_show_zhuye_pets",null));
		Destroy(gameObject);
	}

	/// <summary>
	/// With hp 250 and max_hp 1000 the bar is set to 0.25. Negative hp is clamped to 0 only after
	/// the bar is set, so the text never shows a negative value.
	/// </summary>
	void init_blood()
	{
		float bfb = (float)bossdata.hp/(float)bossdata.max_hp;
		UIUtil.changebfb(mc_top.Find("mc_blood").gameObject,bfb,0);
		if(bossdata.hp<0)
		{
			bossdata.hp=0;
		}
		UIUtil.showTxt(mc_top.Find("mc_blood").Find("txt").gameObject,bossdata.hp+"/"+bossdata.max_hp);
	}
	
	void init_jian()
	{
		jian = UIUtil.makeui("prefab/pre_one_fuben_fight_jian");
		jian.transform.parent = mc_bottom.Find("mc_jian");
		jian.transform.localPosition = new Vector3(0,0,0);
		jian.transform.localScale = Vector3.one;
		UIEventListener.Get(jian).onClick = click_fight;
	}

	/// <summary>
	/// Uses the same formula as init_cooldown and returns true while within 60 seconds of
	/// my_dead_time.
	/// </summary>
	bool is_in_cooldown()
	{
		if(res6001.my_rankingdata!=null)
		{
			int time = res6001.my_rankingdata.my_dead_time+dead_time_cooldown - TimeManager.get_miao();
			if(time>0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A successful payment whose data is 8 clears the death time and the cooldown counter, then
	/// retries the fight at once.
	/// </summary>
	void event_pay(EventBasic eb)
	{
		if(eb.eventname=="event_pay_succ")
		{
			EventData eventdata = eb as EventData;
			if((int)eventdata.data==8)
			{
				res6001.my_rankingdata.my_dead_time = 0;
				clean_cooldown();
				click_fight();
			}
		}
	}
	/// <summary>
	/// Checks run in this order. A dead boss gives alert 1085. An unclaimed daily reward pulses
	/// button 1. A missing key item plays a sound and pulses button 2. Inside the boss window,
	/// cooldown opens payment prompt 7008, having pets starts the fight, and having none gives
	/// alert 1003. Before the start gives alert 1080, and after the end gives alert 1082. The
	/// default null argument lets event_pay call this directly.
	/// </summary>
	void click_fight(GameObject go = null)
	{
		print(TimeManager.get_miao());
		print(bossdata.boss_start_time);
		print(bossdata.boss_end_time);
		if(bool_boss_dead)
		{
			Alert.show(1085,string.Empty);
		}
		else
		{
			if(!DailyManager.is_already_get_vip_everyday())
			{
				// Grows the button to 1.2 over half a second, then returns it to 1 after a 0.8
				// second delay.
				iTween.ScaleTo(mc.Find("mc_btn_1").gameObject,iTween.Hash("time",0.5f,"x",1.2f,"y",1.2f));
				iTween.ScaleTo(mc.Find("mc_btn_1").gameObject,iTween.Hash("delay",0.8f,"x",1,"y",1));
			}
			else if(BagManager.get_item_num(need_key_id)<=0)
			{
				SoundManager.playSoundByID("snd/ui/UI_wupinbuzu");
				// Pulses button 2 up to 1, then back down to 0.8 after the delay.
				iTween.ScaleTo(mc.Find("mc_btn_2").gameObject,iTween.Hash("time",0.5f,"x",1,"y",1));
				iTween.ScaleTo(mc.Find("mc_btn_2").gameObject,iTween.Hash("delay",0.8f,"x",0.8f,"y",0.8f));
			}
			else if(TimeManager.between_two_time(TimeManager.get_miao(),bossdata.boss_start_time,bossdata.boss_end_time))
			{
				if(is_in_cooldown())
				{
					PayManager.show_alert(7008);
				}
				else if(UserInfoManager.get_pets_num()>0)
				{
					goto_fight();
				}
				else
				{
					Alert.show(1003,string.Empty);
				}
				
			}
			else if(TimeManager.get_miao()<bossdata.boss_start_time)
			{
				Alert.show(1080,string.Empty);
			}
			else
			{
				Alert.show(1082,string.Empty);
			}
		}

	}

	/// <summary>
	/// Resets the stage origin and drop fields, requests entry to the battle, and then destroys
	/// both the city view and this panel.
	/// </summary>
	void goto_fight()
	{
		FubenManager.come_from = 0;
		FubenManager.which_battleid_drop_item = 0;
		FightManager.init_pool();
		FightManager.req_enter_fight(FightManager.battleinfo.id,0);
		ZhuchengManager.destroy();
		Destroy(gameObject);
	}

}
