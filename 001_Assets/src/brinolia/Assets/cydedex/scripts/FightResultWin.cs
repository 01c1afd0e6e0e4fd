/*
 * Runs the victory screen. init regroups the drops, fills the level and experience bar, and saves
 * the star result. It also schedules the star, glow and button animations, and reports the win
 * with the stored loss count before resetting that count. Invoke calls and iTween delays stage the
 * sequence: stars at 0.3/0.9/1.5 s, sparkle effects at 0.55/1.15/1.75 s, the panel slide at 1.8 s
 * and the ok button at 2.2 s. btn_lock guards click_ok and goto_home so only one of them leaves
 * the screen. OnDestroy removes the event subscriptions.
 */
using UnityEngine;
using System.Collections.Generic; 
public class FightResultWin: MonoBehaviour
{
	Transform mc_center;
	
	int get_exp;
	int need_exp;
	
	int current_exp;
	
	GameObject exp_bfb;

	int add_every_frame=1;
	
	int max_level=100;

	Transform win_guang;
	Transform win_tiao;
	
	Transform mc_panel;
	Transform mc_goods;
	Transform btn_ok;
	
	Transform star1;
	Transform star2;
	Transform star3;
	
	/// <summary>
	/// Final star scale; the middle star of three, and a lone star, grow to 1.2 times this, 0.72.
	/// </summary>
	float scale60=0.6f;

	bool btn_lock;

	int show_goods_index;
	
	/// <summary>
	/// Drops regrouped by KaiBaoXiangManager.get_nine_to_three and passed on to the chest panel.
	/// </summary>
	List<List<NumGoods>> get_drops_list;

	bool xinshou4005111;
	bool xinshou4005113;
	
	bool drop02;
	
	public void init(List<NumGoods> _get_drops_list,int star,bool _is_drop02)
	{
		drop02=_is_drop02;
		get_drops_list=KaiBaoXiangManager.get_nine_to_three(_get_drops_list);
		mc_center=transform.Find("mc_center");
		mc_panel=mc_center.Find("mc_panel");
		mc_goods=mc_center.Find("mc_goods");
		win_guang=mc_center.Find("win_guang");

		exp_bfb=mc_panel.Find("exp_up").gameObject;

		btn_ok=mc_center.Find("btn_ok");
		UIEventListener.Get(btn_ok.gameObject).onClick = click_ok;
		
		
		UIUtil.showTxt(mc_panel.Find("txt_lv").gameObject,"lv."+UserInfoManager.base_info.user_level);
		// Experience needed for the current level comes from table row 4200300 plus the level, so
		// level 12 reads row 4200312.
		need_exp=Role_expInfo.getItem(4200300+UserInfoManager.base_info.user_level).role_exp;
		
		get_exp=FightManager.battleinfo.exp01;
		current_exp= GongShi.get_current_level_exp();
		
		
		
		UIUtil.showTxt(mc_panel.Find("txt").gameObject,"+"+get_exp);
		
		print(need_exp+"___need_ex   get_exp="+get_exp+"----current_exp"+current_exp);
		
		// The bar fill is current over needed, e.g. 150/600 = 0.25. The float casts prevent
		// integer division, which would give 0.
		float rat_need=(float)current_exp/(float)need_exp;
		
		UIUtil.showTxt(mc_panel.Find("txt_exp").gameObject,current_exp+"/"+need_exp);
		UIUtil.changebfb(exp_bfb,rat_need,0);

		// Stores the star count for this battle before the animation flag is checked.
		FubenManager.update_fuben_star(FightManager.battleinfo.id,star);
		
		if(FubenManager.can_show_star_anm){
			FubenManager.bool_show_star_anm=true;
		}
		
		star1=mc_center.Find("star1");
		star2=mc_center.Find("star2");
		star3=mc_center.Find("star3");
		win_tiao=mc_center.Find("win_tiao");

		// Every element starts near zero scale or off screen so the tweens can grow or slide it
		// in.
		win_tiao.localScale=new Vector3(0.1f,0.1f,0.0f);
		win_guang.localScale=new Vector3(0.1f,0.1f,0.0f);
		star1.localScale=new Vector3(0.001f,0.001f,0.0f);
		star2.localScale=new Vector3(0.001f,0.001f,0.0f);
		star3.localScale=new Vector3(0.001f,0.001f,0.0f);
		
		// The panel waits at x -640 until the 1.8 s slide. The ok button waits at y -700 until
		// yindao_red_boy raises it.
		mc_panel.localPosition=new Vector3(-640,-60,0);
		btn_ok.localPosition=new Vector3(0,-700,0);

		iTween.ScaleTo(win_guang.gameObject, iTween.Hash(
			               "x", 1,
			               "y", 1,
			               "time", 0.3f,
			               "islocal", true,
			               "easetype", iTween.EaseType.easeOutBack
		               ));
		
		iTween.ScaleTo(win_tiao.gameObject, iTween.Hash(
			               "x", 1,
			               "y", 1,
			               "time", 0.3f,
			               "islocal", true,
			               "easetype", iTween.EaseType.easeOutBack
		               ));
		
		show_stars(star);
		
		iTween.MoveTo(mc_panel.gameObject, iTween.Hash(
				"delay",1.8f,
				"x",0,
				"y",-60,
				"islocal",true
				));
		

		// Effect 1 always runs; effect 2 is added for more than one star and effect 3 for three
		// stars.
		this.Invoke( "show_effect1",0.55f);
		
		if(star>1){
			this.Invoke( "show_effect2",1.15f);
		}
		
		if(star>2){
			this.Invoke( "show_effect3",1.75f);
		}
		
		this.Invoke( "exp_anm_bool_true",2.2f);
		
		
		show_goods_index=0;
		
		
		btn_lock=true;
		
		SoundManager.playSoundByID("snd/fight/game_win");
		
		// Subscribed here and removed in OnDestroy.
		XinShouEvent.owner.OnPublish+= getevent_xinshou;

		
		
		print("+++++++DCLevels.complete");
		
		show_kaibaoxiang();
		
		// Sends the loss count that FightResultLose kept for this battle in request 7008 with type
		// 10. It then resets the count to 0, so the next attempt counts from zero.
		int ddd_tmp_num=SoManager.GetInt("lose_battle"+FightManager.battleinfo.id);
		
		cmd_req_7008 _cmd_req_7008=new cmd_req_7008(LoginProcess.key_id ,10, FightManager.battleinfo.id,ddd_tmp_num);
		PhpManager.request(_cmd_req_7008);
		
		SoManager.SetInt("lose_battle"+FightManager.battleinfo.id,0);
		
		TDGAMission.OnCompleted(FightManager.battleinfo.id+string.Empty);
	}
	
	void show_kaibaoxiang(){
		yindao_red_boy();
	}

	/// <summary>
	/// Three stars grow in turn. For two, star1 moves to the midpoint of star1 and star2, star2
	/// moves to the midpoint of star2 and star3, and star3 is hidden: with x at -100, 0 and 100
	/// they land at -50 and 50. Any other count, including 0, shows only the enlarged middle star.
	/// </summary>
	void show_stars(int star){
		if(star==3){
			iTween.ScaleTo(star1.gameObject, iTween.Hash(
				"delay",0.3f,
				"x", scale60,
				"y", scale60,
				"time", 0.3f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack
				));
			
			iTween.ScaleTo(star2.gameObject, iTween.Hash(
				"delay",0.9f,
				"x", scale60*1.2f,
				"y", scale60*1.2f,
				"time", 0.3f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack
				));
			
			iTween.ScaleTo(star3.gameObject, iTween.Hash(
				"delay",1.5f,
				"x", scale60,
				"y", scale60,
				"time", 0.3f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack
				));
			
		
		}else if(star==2){
			float x_add=star1.localPosition.x;
			x_add=(star1.localPosition.x+ star2.localPosition.x)/2.0f;
			float x_add2=star3.localPosition.x;
			x_add2=(star3.localPosition.x+ star2.localPosition.x)/2.0f;
			
			star1.localPosition=new Vector3(x_add,star1.localPosition.y,0);
			star2.localPosition=new Vector3(x_add2,star2.localPosition.y,0);
			iTween.ScaleTo(star1.gameObject, iTween.Hash(
				"delay",0.3f,
				"x", scale60,
				"y", scale60,
				"time", 0.3f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack
				));
			
			iTween.ScaleTo(star2.gameObject, iTween.Hash(
				"delay",0.9f,
				"x", scale60,
				"y", scale60,
				"time", 0.3f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack
				));

			NGUITools.SetActive(star3.gameObject,false);
			
		}else{
			iTween.ScaleTo(star2.gameObject, iTween.Hash(
				"delay",0.9f,
				"x", scale60*1.2f,
				"y", scale60*1.2f,
				"time", 0.3f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack
				));
			
			NGUITools.SetActive(star1.gameObject,false);
			NGUITools.SetActive(star3.gameObject,false);
		}
	}
	
	/// <summary>
	/// Removes the handlers so a destroyed panel receives no further events.
	/// </summary>
	protected void OnDestroy()
	{
		XinShouEvent.owner.OnPublish-= getevent_xinshou;
		OtherEvent.owner.OnPublish-= getotherevent;
	}

	public void getotherevent(EventBasic eb)
	{
		print("--getotherevent---"+eb.eventname);
		if(eb.eventname=="event_close_level_up_panel"){
			print("-22-getotherevent---"+eb.eventname);

		}
	}

	
	/// <summary>
	/// When guide 4005111 finishes, a 100x100 guide circle appears over the ok button, converted
	/// from world position to guide coordinates. event_show_zhuye_direct leaves through goto_home,
	/// which respects btn_lock.
	/// </summary>
	public void getevent_xinshou(EventBasic eb)
	{
		
		if(eb.eventname=="event_xinshou_finished"){
			EventData ed=(object)eb as EventData;
			int xinshou_id=(int)(ed.data);
			print("getevent_xinshou ----"+xinshou_id);
			
			if(xinshou_id==4005111){
				
				xinshou4005111=true;
				
				XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(btn_ok.position),true,100,100);
			}else if(xinshou_id==4005113){
				
			}
		}else if(eb.eventname=="event_show_zhuye_direct"){
			goto_home();
		}
		
		
	}
	
	/// <summary>
	/// Raises the ok button to y -212 after 2.2 s. For battle 6500001 it also finishes guide
	/// 4005130 and records whether guide 4005111 is still needed.
	/// </summary>
	void yindao_red_boy(){
		
		iTween.MoveTo(btn_ok.gameObject, iTween.Hash(
				"delay",2.2f,
				"y", -212,
				"islocal",true
				));
		
		if(FightManager.battleinfo.id==6500001){
			XinShouYinDaoManager.finish_yindao_new(4005130);
			
			if(XinShouYinDaoManager.is_need_yindao_new(4005111)){
				
				xinshou4005111=true;
				
			}
			
			
		}
	}


	
	void exp_anm_bool_true(){

	}
	

	
	/// <summary>
	/// Spawns the effect prefab under mc_center at three times scale on star1's position;
	/// show_effect2 and show_effect3 do the same for their own stars.
	/// </summary>
	void show_effect1(){
		GameObject go=UIUtil.makeui("prefab/pre_one_fuben_effect");
		
		go.transform.parent=mc_center;
		go.transform.localScale=Vector3.one*3.0f;
		go.transform.localPosition=star1.localPosition;
		
		
	}
	void show_effect2(){
		GameObject go=UIUtil.makeui("prefab/pre_one_fuben_effect");
		
		go.transform.parent=mc_center;
		go.transform.localScale=Vector3.one*3.0f;
		go.transform.localPosition=star2.localPosition;
		
		
	}
	void show_effect3(){
		GameObject go=UIUtil.makeui("prefab/pre_one_fuben_effect");
		
		go.transform.parent=mc_center;
		go.transform.localScale=Vector3.one*3.0f;
		go.transform.localPosition=star3.localPosition;
		
		
	}
	
	
	/// <summary>
	/// Turns the glow one degree per frame, so its speed follows the frame rate.
	/// </summary>
	void Update(){
		win_guang.localEulerAngles=win_guang.localEulerAngles+new Vector3(0,0,1);
	}
	

	void goto_home(){
		
		if(btn_lock){
			ModuleManager.show_loading();
			btn_lock=false;
			FightManager.click_quit(null);
			FightManager.show_home();
			
			Destroy(this.gameObject);
		}
	}
	
	
	/// <summary>
	/// Passes drop02, the regrouped drops and the battle id to the chest panel.
	/// </summary>
	void show_kaibaoxiang_panel(){
		KaiBaoXiangManager.show_kaibaoxiang_panel_in_battle(drop02,get_drops_list,FightManager.battleinfo.id,true);
	}
	
	
	/// <summary>
	/// The clean-up for battle 6520101 and the slide of the button down to -755 run on every click;
	/// only the first click leaves. For battle 6520001 the chest panel opens only when
	/// final_kill_id equals the player's id. Otherwise guide 4005140 plays, the fight is quit, home
	/// is shown and Panel_boss opens.
	/// </summary>
	void click_ok(GameObject btn){
		
		if(FightManager.battleinfo.id==6520101){
			
			UserInfoManager.clean_first_battle_pets();
			
		}
		
		
		iTween.MoveTo(btn_ok.gameObject, iTween.Hash(
			"y", -755,
			"islocal",true
			));

		if(btn_lock){
			btn_lock=false;
			
			print(FightManager.final_kill_id+"+++++++++++++++++click_ok+++++++++++++++++"+UserInfoManager.base_info.id);

			if(FightManager.battleinfo.id==6520001){

				if(FightManager.final_kill_id == UserInfoManager.base_info.id){
					show_kaibaoxiang_panel();
				}else{
					
					XinShouYinDaoManager.show(4005140);
					FightManager.click_quit(null);
					FightManager.show_home();
					ModuleManager.loadModule("panel/Panel_boss");
				}

			}else{
				show_kaibaoxiang_panel();
			}
			
			Destroy(this.gameObject);
		}
	}
}
