/*
 * Runs the defeat screen after a lost battle. init wires the panel buttons and slides four
 * shortcut buttons in from the sides. It also counts the loss locally, reports it to the server
 * and subscribes to pay events. The retry and ok buttons share btn_lock, so only the first of them
 * to pass its checks starts a transition; the four shortcut buttons leave through goto_home
 * instead. A paid revive sends a purchase request, and the panel closes only when the matching
 * pay-success event returns. OnDestroy removes the pay subscription that init adds.
 */
using UnityEngine;
using System.Collections.Generic; 
public class FightResultLose: MonoBehaviour
{
	Transform mc_center;
	GameObject exp_bfb;
	/// <summary>
	/// Starts false and is set true only near the end of init. click_again and click_ok clear it
	/// before acting, so whichever runs first disables both.
	/// </summary>
	bool btn_lock=false;
	
	/// <summary>
	/// Diamond price of a revive. It is checked against the player's balance and sent as the amount
	/// in the purchase request.
	/// </summary>
	int live_diamond=80;
	
	public void init (List<NumGoods> get_drops_list)
	{

		// Every button lookup below is relative to this child, so the panel prefab must contain an
		// mc_center child holding all the named buttons.
		mc_center=transform.Find("mc_center");
		
		UIEventListener.Get(mc_center.Find("btn_zhuangbei").gameObject).onClick = click_zhuangbei;
		
		UIEventListener.Get(mc_center.Find("btn_jinhua").gameObject).onClick = click_jinhua;
		UIEventListener.Get(mc_center.Find("btn_food").gameObject).onClick = click_food;
		UIEventListener.Get(mc_center.Find("btn_zhengxing").gameObject).onClick = click_zhengxing;
		
		UIEventListener.Get(mc_center.Find("btn_ok").gameObject).onClick = click_ok;
		UIEventListener.Get(mc_center.Find("btn_again").gameObject).onClick = click_again;
		UIEventListener.Get(mc_center.Find("btn_live").gameObject).onClick = click_live;
		
		
		
		SoundManager.playSoundByID("snd/fight/game_fail");
		
		
		
		// The shortcut buttons start 520 units out to either side, in rows at y 38 and -90. The
		// tweens below move them to x 145 or -145 using iTween's default settings.
		mc_center.Find("btn_zhuangbei").transform.localPosition=new Vector3(520,38,0);
		mc_center.Find("btn_jinhua").transform.localPosition=new Vector3(-520,38,0);
		mc_center.Find("btn_zhengxing").transform.localPosition=new Vector3(520,-90,0);
		mc_center.Find("btn_food").transform.localPosition=new Vector3(-520,-90,0);
		
		iTween.MoveTo(mc_center.Find("btn_zhuangbei").gameObject,iTween.Hash(
				"x",145
				));
		iTween.MoveTo(mc_center.Find("btn_jinhua").gameObject,iTween.Hash(
				"x",- 145
				));
		iTween.MoveTo(mc_center.Find("btn_zhengxing").gameObject,iTween.Hash(
		          "x",145
		   ));
		iTween.MoveTo(mc_center.Find("btn_food").gameObject,iTween.Hash(
				 "x",- 145
		   ));
		
		
		btn_lock=true;


		// Called by name one second later, so the guide check runs after the opening animation has
		// started.
		this.Invoke( "show_4005127",1f);

		// Must be matched by the removal in OnDestroy; event_pay is what closes this panel after a
		// successful revive.
		PayEvent.owner.OnPublish += event_pay;
		
		// For battle 6520001 the retry button is hidden and the ok button moves to x 0, y -317.
		if(FightManager.battleinfo.id==6520001){
			NGUITools.SetActive(mc_center.Find("btn_again").gameObject,false);
			mc_center.Find("btn_ok").localPosition=new Vector3(0,-317,0);
		}


		// Opens Panel_shouchong on battle 6500015 only while UserInfoManager reports no top-up of
		// any amount.
		if(FightManager.battleinfo.id==6500015&&!UserInfoManager.is_chongzhi_any_money()){
			ModuleManager.loadModule("panel/Panel_shouchong");
		}
		
		
		// Per-battle loss counter stored under "lose_battle" followed by the battle id, e.g.
		// "lose_battle6500015"; a stored 3 becomes 4. FightResultWin sends this count to the
		// server on a win and resets it to 0.
		int ddd_tmp_num=SoManager.GetInt("lose_battle"+FightManager.battleinfo.id);
		ddd_tmp_num=ddd_tmp_num+1;
		SoManager.SetInt("lose_battle"+FightManager.battleinfo.id,ddd_tmp_num);
		
		cmd_req_3011 _cmd_req_3011=new cmd_req_3011(LoginProcess.key_id,FightManager.battleinfo.id);
		PhpManager.request(_cmd_req_3011);
		
		TDGAMission.OnFailed(FightManager.battleinfo.id+string.Empty,"lose_battle");
	}
	
	
	
	/// <summary>
	/// Acts only on event_pay_succ whose data is the int function type. Type 11 is the type
	/// click_live sends, so the revive count goes up and the defeat panel closes.
	/// </summary>
	void event_pay(EventBasic eb){
		if(eb.eventname=="event_pay_succ"){
			
			EventData ed=(object)eb as EventData;
			int fun_type=(int)(ed.data);
			
			if(fun_type==11){
				FightManager.fuhuo_time++;
				Destroy(this.gameObject);
			}
		}
	}


	/// <summary>
	/// Shows guide 4005127 when it is still needed and the battle is not 6520101, then marks it
	/// finished right after showing it.
	/// </summary>
	void show_4005127(){
		if(FightManager.battleinfo.id != 6520101 && XinShouYinDaoManager.is_need_yindao_new(4005127)){
			XinShouYinDaoManager.show(4005127);
			XinShouYinDaoManager.finish_yindao_new(4005127);
		}
	}



	
	/// <summary>
	/// Shows the loading screen, quits the fight and shows home before destroying the panel. Unlike
	/// click_ok and click_again, it does not check btn_lock.
	/// </summary>
	void goto_home(){
		ModuleManager.show_loading();
		FightManager.click_quit(null);
		FightManager.show_home();
		Destroy(this.gameObject);
	}


	protected void OnDestroy()
	{
		PayEvent.owner.OnPublish-= event_pay;
		
	}


	/// <summary>
	/// Sets ZhuchengManager.open_zhengxing before leaving, so the flag is already set when
	/// show_home runs.
	/// </summary>
	void click_zhengxing(GameObject btn){
		ZhuchengManager.open_zhengxing=true;
		goto_home();
	}

	/// <summary>
	/// Leaves first, then opens the food view of the pet list; click_zhuangbei and click_jinhua
	/// both open the plain pet list instead.
	/// </summary>
	void click_food(GameObject btn){
		goto_home();
		TopuiManager.goto_petlist_food_direct();
	}
	
	void click_zhuangbei(GameObject btn){
		goto_home();
		TopuiManager.goto_petlist_direct();
	}
	
	void click_jinhua(GameObject btn){
		goto_home();
		TopuiManager.goto_petlist_direct();
	}
	
	
	/// <summary>
	/// A revive is allowed only while fuhuo_time is 0. With at least live_diamond (80) diamonds it
	/// sends request 7003 with function type 11 and the price; the revive itself happens later, in
	/// event_pay. With fewer diamonds it shows the top-up alert with tip 1087, and after an earlier
	/// revive it shows alert 1158.
	/// </summary>
	void click_live(GameObject btn){
		
		if(FightManager.fuhuo_time==0){
			if(UserInfoManager.base_info.diamond>=live_diamond){
				cmd_req_7003 _cmd_req_7003=new cmd_req_7003(LoginProcess.key_id,11,live_diamond,0);
				PhpManager.request(_cmd_req_7003);
			}else{
				Alert.show_alert_chongzhi("", Error_tipInfo.getItem(1087).tips);
			}
		}else{
			Alert.show(1158);
		}
		
		
	}
	
	
	/// <summary>
	/// A retry costs 6 stamina by default. Chapter ids strictly between 10000 and 20000 are blocked
	/// once the daily total reaches 5. Chapters below 10000 with jingying 1 cost 12, and the
	/// retries left are 3 per bought round minus sweeps used: 1 purchase and 5 sweeps give
	/// 3*(1+1)-5 = 1.
	/// </summary>
	void click_again(GameObject btn){

		int cost_tili=6;
		
		if(FightManager.battleinfo.chap_id>10000&&FightManager.battleinfo.chap_id<20000){
			
			
			int total_times=DailyManager.get_shilian_totalnum_by_chap_id(ShiLianManager.shilian_chat_id);
			print("total_times="+total_times);
			if(total_times>=5){
				Alert.show(1088);
				return;
			}
		}else if(FightManager.battleinfo.chap_id<10000&&FightManager.battleinfo.jingying==1){
			cost_tili=12;

			int  sao_num=DailyManager.get_jingying_sao_num_by_battleid(FightManager.battleinfo.id);
			int  buy_num=DailyManager.get_jingying_buy_num_by_battleid(FightManager.battleinfo.id);
			int  num=3*(buy_num+1)-sao_num;
			if(num<=0){
				Alert.show_alert_vip_saodang("",Error_tipInfo.getItem(1171).tips);
				return;
			}
		}
		
		
		
		// With too little stamina it opens pay alert 7004 and returns before btn_lock is touched,
		// so the button still works later.
		if(UserInfoManager.base_info.tili<cost_tili){
			PayManager.show_alert(7004);
			
			return;
		}
		
		// Quits the current fight, reloads the data for the same battle id and requests entry in
		// the same fuben_mode, then closes the panel.
		if(btn_lock){
			btn_lock=false;

			FightManager.click_quit(null);

			FightManager.init_fight_data(FightManager.battleinfo.id);
			FightManager.req_enter_fight(FightManager.battleinfo.id,FightManager.fuben_mode);
			
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// fuben_mode 0 returns to the chapter map; any other mode goes home, first finishing guide
	/// 4005101 and showing 4005107 when the battle is 6520101. Battle 6520001 also opens Panel_boss
	/// after either destination.
	/// </summary>
	void click_ok(GameObject btn){
		
		if(btn_lock){
			btn_lock=false;
			FightManager.click_quit(null);
			
			if(FightManager.fuben_mode==0){
				FubenManager.enter_fuben_map(FightManager.battleinfo.chap_id,FightManager.battleinfo.jingying);
			}else{
				//如果是第1天，第2场战斗就显示新手引导
				if(FightManager.battleinfo.id==6520101){
					XinShouYinDaoManager.finish_yindao_new(4005101);
					XinShouYinDaoManager.show(4005107);
					UserInfoManager.clean_first_battle_pets();
				}
				
				
				FightManager.show_home();	
			}
			
			if(FightManager.battleinfo.id==6520001){
				ModuleManager.loadModule("panel/Panel_boss");
			}
			
			Destroy(this.gameObject);
		}
	}
}
