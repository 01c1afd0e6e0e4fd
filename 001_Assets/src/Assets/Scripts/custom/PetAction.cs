/*
 * Runs one battle pet, either a computer-controlled enemy or one of the player's pets, from setup
 * through hits and skills to death and removal. init works out the stats, prepares the hp bar and
 * subscribes getevent to the shared EventPublisher; round events then advance buff rounds, the
 * computer skill counter and hazard drops. The player side queues matched throws through
 * add_throw_friut, which fires throw_friut on a timer, and every skill_chufa_num_max-th throw
 * starts the skill animation. The computer side attacks through pc_attack_my, which picks a plain
 * throw or a queued skill. Skills run through ready_play_skill_anm, play_skill_anm and
 * skill_effect, which gather targets and call be_attack or add_skill_buff on other PetAction
 * instances. be_attack folds defence, crits, type advantage, immunity and shield buffs into one
 * number, and update_hp, dead or my_pet_dead settle the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetAction : MonoBehaviour {
	public bool is_computer;
	public OnePetInfo biginfo;
	/// <summary>
	/// Hp as set at the end of init; update_hp and xi_hp divide by it for the bar fill, so the bar
	/// shows hp/max_hp.
	/// </summary>
	int max_hp;
	public bool next_pet_fall = false;

	
	public bool alive = false;
	public int dmg;
	public int def;
	int spd;
	public int round;
	public Animator anm;
	Transform mc_one_pet_action;
	
	UISprite uisprite_hp;
	Vector3 stand_v3;
	/// <summary>
	/// Set by be_attack when a hit has fly set; Update clears it and snaps the pet back to stand_v3
	/// when the bounce ends.
	/// </summary>
	public bool bool_be_attack_fly = false;
	
	GameObject xuetiaodi01;
	GameObject xuetiao01;
	GameObject xuetiao02;
	
	GameObject hudun_anm;
	
	public int pos_index;
	/// <summary>
	/// Counts round_lose events since the last computer skill attack; check_will_skill_attack
	/// compares it with round, and pc_attack_my_now resets it to 0 after a skill fires.
	/// </summary>
	int my_round = 0;
	
	Pet_bfb pet_bfb;
	/// <summary>
	/// A skill queued for the next computer attack. check_will_skill_attack sets it; it is cleared
	/// when the attack fires or when add_skill_buff or skill_8 cancels it.
	/// </summary>
	bool pc_skill_attack_bool = false;
	/// <summary>
	/// Skill targets, rebuilt by skill_effect for every skill and read by skill_0 to skill_8.
	/// </summary>
	List<GameObject> be_effect_arr;
	
	public GameObject skill_attack_aim {get;set;}
	
	int skill_level = 0;
	/// <summary>
	/// Pending player throws, consumed from the front by throw_friut, one per timer tick.
	/// </summary>
	List< I_J > throw_arr = new List<I_J>();
	/// <summary>
	/// Vertical step of the death fall. Once alive is false, Update lowers it by one each frame, so
	/// the pet moves up 14, then 13, and so on: about 105 units up before it starts to drop.
	/// </summary>
	int spdy = 15;
	/// <summary>
	/// Hit bounce: vertical speed starts at 21 and falls by FruitBullet.step each frame; the bounce
	/// ends at fly_spdy_static (-21). fly_spdy_stop is how many frames the speed may be held at
	/// zero at the top of the arc.
	/// </summary>
	int fly_spdy = 21;
	const int fly_spdy_static = -21;
	int fly_spdy_stop = 4;
	
	/// <summary>
	/// Counts throws queued through add_throw_friut. The maximum is static, so it is shared by
	/// every pet.
	/// </summary>
	public int skill_chufa_num = 0;
	public static int skill_chufa_num_max = 10;
	
	public GameObject dunpai;
	public bool deadbool = false;
	/// <summary>
	/// Horizontal drift of the death fall: 5 for computer pets and -5 for player pets, set in init.
	/// </summary>
	int dead_fall_spdx = 0;
	
	/// <summary>
	/// Percent multipliers indexed by GongShi.kezhi_type; be_attack applies only index 1, which
	/// gives 150%.
	/// </summary>
	int[] kezhi_dmg_arr = new int[]{100, 150, 50};
	
	/// <summary>
	/// Active buffs on this pet. add_skill_buff refreshes an existing entry of the same skill_type
	/// instead of adding a second one.
	/// </summary>
	List<SkillBuffRound> skill_buff_round_arr = new List<SkillBuffRound>();
	/// <summary>
	/// Type of the first attacker to hit this computer pet since its last attack; its next throw or
	/// skill aims at a player pet of that type, and the field is then reset to 0.
	/// </summary>
	int pc_attack_aim_type = 0;
	/// <summary>
	/// Must run before any other method: it is the only place that assigns the hp bar objects,
	/// uisprite_hp, the animator and max_hp. Computer stats come from the GongShi pc formulas,
	/// using the level and star of the Pet_bfb for this position; player stats come from biginfo
	/// itself.
	/// </summary>
	public void init(bool _is_computer, OnePetInfo _biginfo, int _pos){
		my_round = 0;
		pos_index = _pos;
		biginfo = _biginfo;
		biginfo.index_pos = pos_index;
		is_computer = _is_computer;
		
		xuetiaodi01 = transform.Find("xuetiao").Find("xuetiaodi01").gameObject;
		xuetiao01 = xuetiaodi01.transform.Find("xuetiao01").gameObject;
		xuetiao02 = xuetiaodi01.transform.Find("xuetiao02").gameObject;
		// Mirrors the bar container on x.
		transform.Find("xuetiao").localScale = new Vector3(-1,1,1);
		
		
		if(is_computer){
			skill_level = FightManager.battleinfo.pet_level;
			pet_bfb = FightManager.get_Pet_bfb_by_index(pos_index);
			int pc_level = pet_bfb.pet_level;
			print(biginfo.info.hp_jc+"==="+biginfo.info.star_rate);
			biginfo.hp = (int)(GongShi.get_total_hp_pc(biginfo.info, pc_level, pet_bfb.pet_star));
			dmg = (int)(GongShi.get_total_dmg_pc(biginfo.info, pc_level, pet_bfb.pet_star));
			def = (int)(GongShi.get_total_def_pc(biginfo.info, pc_level, pet_bfb.pet_star));
			spd = (int)(GongShi.get_total_spd_pc(biginfo.info, pc_level, pet_bfb.pet_star));
			print(dmg+"__def___"+def+"___"+spd+"___pet_id="+biginfo.hp);
			round = biginfo.info.round;
			
			UIUtil.showTxt(transform.Find("txt_round").gameObject,  string.Empty);
			// On the last wave of a stage with fb_jiguan set, turns on the shared ice_block_mode
			// flag, which makes be_attack zero every hit on computer pets, and attaches the hudun
			// animation that clean_hudun later removes.
			if(FightManager.is_last_wave() && FightManager.battleinfo.fb_jiguan != string.Empty){
				FightManager.ice_block_mode = true;
				make_hudun_jiguan();
			}
			hide_aim();
			// Only the pet at position 0 keeps its next marker visible.
			if(pos_index != 0){
				hide_next();
			}
			dead_fall_spdx = 5;
			UIUtil.changeSprite(xuetiao01.gameObject, "xuetiao03");
			
			// Pet immune to one attack type: shows the shield at once, without the pop-in scale
			// tween.
			if(biginfo.info.mianyi_type >0){
				print(biginfo.info.mianyi_type+"++++++++++++++++++++++++++++++++++biginfo.info.mianyi_type++++++++++++++++++++++++++++++++++");
				show_dunpai(biginfo.info.mianyi_type, false);
			}
			
			// For this chapter id the hp bar container is hidden for the whole fight.
			if(FightManager.battleinfo.chap_id == 20001){
				NGUITools.SetActive(transform.Find("xuetiao").gameObject, false);
			}
		}
		else{
			dead_fall_spdx = -5;
			
			// Player pets lose these markers entirely, so the Find calls in hide_aim, show_aim,
			// hide_next and show_next return null and do nothing.
			Destroy(transform.Find("mc_aim").gameObject);
			Destroy(transform.Find("mc_next").gameObject);
			biginfo.hp = GongShi.get_total_hp(biginfo);
			dmg = GongShi.get_total_dmg(biginfo);
			def = GongShi.get_total_def(biginfo);
			spd = GongShi.get_total_spd(biginfo);
			skill_level = biginfo.data.skill_level;
			
			UIUtil.showTxt(transform.Find("txt_round").gameObject,  string.Empty);
			
		}
		
		
		// Removed again in dead and OnDestroy.
		EventPublisher.owner.OnPublish += getevent;
		
		NGUITools.SetActive(xuetiaodi01, false);
		
		mc_one_pet_action = transform.Find("mc_one_pet_action");
		
		anm = mc_one_pet_action.GetComponent<Animator>();
		
		// The sprite on mc_body is turned off; the icon loaded below draws the body instead.
		UISprite sp = (UISprite)mc_one_pet_action.Find("mc_body").GetComponent("UISprite");
		sp.enabled = false;
		
		
		int petid = biginfo.info.res_id;
		if(is_computer){
			print("------------*************************************************have_next_wave="+FightManager.have_next_wave());
			// For computer pets outside a boss stage, or before the last wave, a guanka_intro
			// longer than 10 characters is read as a comma list of resource ids, and one is picked
			// at random. This changes only the picture; the stats already came from biginfo.
			if(FightManager.battleinfo.boss_fb == 0 || FightManager.have_next_wave() ){
				if(FightManager.battleinfo.guanka_intro.Length>10){
					string[] arr = FightManager.battleinfo.guanka_intro.Split(',');
					petid = int.Parse(arr[Random.Range(0, arr.Length)]);
				}
			}
		}
		print("------------*************************************************res_id="+petid);
		UIUtil.load_icon(mc_one_pet_action.Find("mc_body").gameObject, "resource_svn/res/pet/fight_pic/" + petid, 1000,1,false, false);
		
		alive = true;
		// Taken after hp is set, so a fresh pet starts with a full bar.
		max_hp = biginfo.hp;
		
		uisprite_hp = (UISprite)xuetiao01.GetComponent("UISprite");
		
		// A zero update fills the bar and plays the flash without reporting any loss to
		// FightManager.
		update_hp(0);
		hide_attack_alert();
	}
	public void hide_next(){
		Transform next = transform.Find("mc_next");
		if(next != null){
			NGUITools.SetActive(next.gameObject, false);
		}
	}
	/// <summary>
	/// Needs a roll below skill_open, a non-zero skill_act, at least round rounds since the last
	/// skill, and no type-8 buff. With skill_open 30 and round 2, a pet has a 30% chance each call
	/// from its second round on.
	/// </summary>
	public void check_will_skill_attack(){
		int gailv = biginfo.info.skill_open;
		SkillBuffRound sl = get_skill_buff_by_type(8);
		if(UnityEngine.Random.Range(0,100)<gailv&& biginfo.info.skill_act!=0 && my_round>=round&&sl == null){
			pc_skill_attack_bool = true;
			show_attack_alert();
		}
	}
	public void show_next(){
		Transform next = transform.Find("mc_next");
		if(next != null){
			NGUITools.SetActive(next.gameObject, true);
		}
	}
	public void hide_aim(){
		Transform aim = transform.Find("mc_aim");
		if(aim != null){
			NGUITools.SetActive(aim.gameObject, false);
		}
	}
	public void show_aim(){
		Transform aim = transform.Find("mc_aim");
		if(aim != null){
			NGUITools.SetActive(aim.gameObject, true);
		}
	}
	/// <summary>
	/// Grows the pet to 0.70 scale whatever num is; tween_small returns it to 0.55.
	/// </summary>
	public void tween_big(int num){
		float scale = 0.70f;
		
		iTween.ScaleTo(gameObject, iTween.Hash("x", scale, "y", scale));
	}
	public void tween_small(){
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.55f, "y", 0.55f));
	}
	/// <summary>
	/// Runs one second after boss_jiguan_cleaned. It replaces the hudun animation with the bomb
	/// animation, which reuses the hudun_anm field.
	/// </summary>
	public void clean_hudun(){
		if(hudun_anm != null){
			Destroy(hudun_anm);
			hudun_anm = null;
			make_hudun_jiguan_bomb();
			SoundManager.playSoundByID("snd/fight/zhangai_jiguan");
		}
	}
	public void pet_walk(int pos){
		// Speed is picked at random between 380 and 450 on each call, so pets walking together
		// arrive at different times.
		iTween.MoveTo(gameObject, iTween.Hash("x", pos, "islocal", true,"speed", Random.Range(380, 450),"easetype", iTween.EaseType.linear,"oncomplete", "pet_walk_out_finished", "oncompletetarget", gameObject)); 
		anm.CrossFade("run", 0.05f);
	}
	/// <summary>
	/// iTween callback at the end of pet_walk. Computer pets report their arrival to FightManager.
	/// </summary>
	void pet_walk_out_finished(){
		if(is_computer){
			FightManager.one_other_pet_walk_out_finished();
		}
		
		anm.CrossFade("stand", 0.05f);
		
		print(FightManager.fight_zhenxing_index+"_()()()()()()()()()()()()()()()()()()()()()()="+FightManager.zhenxings.Count);
		
		// On the last wave of an fb_jiguan stage, each arriving computer pet drops a hazard from
		// its position. fb_jiguan must hold at least two comma-separated integers, the cell and
		// the speed, or the parse fails.
		if(is_computer && FightManager.is_last_wave() && FightManager.battleinfo.fb_jiguan != string.Empty){
			if(FightManager.battleinfo.id == 6500012){
				if(XinShouYinDaoManager.is_need_yindao_new(4005136)){
					XinShouYinDaoManager.show(4005136);
					XinShouYinDaoManager.finish_yindao_new(4005136);
				}
			}
			
			string[] arr = FightManager.battleinfo.fb_jiguan.Split(',');
			int ci = int.Parse(arr[0]);
			int speed = int.Parse(arr[1]);
			
			GameObject kuaizi = UIUtil.makeui("prefab/pre_one_throw_item_down");
			kuaizi.transform.parent = FightPets.mc_bullets;
			kuaizi.transform.localScale = Vector3.one;
			kuaizi.transform.localPosition = transform.localPosition;
			ThrowItemDown tid = (ThrowItemDown)kuaizi.GetComponent("ThrowItemDown");
			tid.init(new Zhangai(ci, 25, speed), 1.0f);
			SoundManager.playSoundByID("snd/fight/monster_zhangai");
		}
	}
	/// <summary>
	/// Looks for a player pet of the type that last hit this pet. If none is found, no skill plays,
	/// but the caller still resets my_round.
	/// </summary>
	public void pc_skill_attack(){
		Transform pet_find = FightManager.find_my_pet_by_type(pc_attack_aim_type);
		pc_attack_aim_type = 0;
		
		if(pet_find != null){
			ready_play_skill_anm(1,  pet_find.gameObject);
		}
	}
	public void pc_attack_my(){
		hide_next();
		pc_attack_my_now();
	}
	/// <summary>
	/// Decision order: a type-8 buff forces a plain throw and drops any queued skill; otherwise a
	/// queued skill fires; otherwise a plain throw. Player pets do nothing here.
	/// </summary>
	public void pc_attack_my_now(){
		if(is_computer){
			SkillBuffRound sl = get_skill_buff_by_type(8);
			if(sl != null){
				pc_skill_attack_bool = false;
				hide_attack_alert();
				pc_throw_friut();
			}else{
				if(pc_skill_attack_bool){
					pc_skill_attack_bool = false;
					hide_attack_alert();
					pc_skill_attack();
					my_round = 0;
				}else{
					pc_throw_friut();
				}
			}
		}
	}
	void show_attack_alert(){
		NGUITools.SetActive(transform.Find("mc_round").gameObject,  true);
	}
	void hide_attack_alert(){
		NGUITools.SetActive(transform.Find("mc_round").gameObject,  false);
	}
	/// <summary>
	/// Handles shared events. round_lose advances the round counter and buffs, and drops a hazard
	/// one second later; boss_jiguan_cleaned removes the hudun; event_cancel_lian resets the aim or
	/// the scale.
	/// </summary>
	void getevent(EventBasic ev){
		switch(ev.eventname){
			case "round_lose":
				my_round ++;
				hide_aim();
				dealwith_buff();
				Invoke("dealwith_throw_zhangai", 1.0f);
				break;
			case "boss_jiguan_cleaned":
				Invoke("clean_hudun", 1.0f);
				break;
			case "event_cancel_lian":
				if(is_computer){
					hide_aim();
				}else{
					tween_small();
				}
				break;
		}
	}
	public void add_throw_friut(I_J ij){
		// The repeating timer starts only when the queue is empty, so throws added mid-stream join
		// the running timer. The CancelInvoke stops two timers from running at once.
		if(throw_arr.Count == 0){
			CancelInvoke("throw_friut");
			InvokeRepeating("throw_friut",0.7f,0.16f);
		}
		
		throw_arr.Add(ij);
		
		skill_chufa_num ++;
		// Every skill_chufa_num_max-th throw, with 10 as the default, plays the skill animation
		// unless a type-8 buff is present, and always schedules throw_tool one second later.
		if(skill_chufa_num%skill_chufa_num_max == 0){
			
			SkillBuffRound sl = get_skill_buff_by_type(8);
			if(sl == null){
				FightManager.play_skill_anm(biginfo.info.type);
			}
			
			Invoke("throw_tool", 1.0f);
		}
	}
	public void throw_tool(){
		print(Fight.last_road_j+"++++throw_tool++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
		GameObject jianzi = UIUtil.makeui("prefab/pre_one_throw_item_down");
		jianzi.transform.parent = FightPets.mc_bullets;
		jianzi.transform.localScale = Vector3.one;
		jianzi.transform.localPosition = transform.localPosition;
		ThrowItemDown tid = (ThrowItemDown)jianzi.GetComponent("ThrowItemDown");
		// The dropped item is built from the last road cell and this pet's type.
		tid.init(new Zhangai(35+Fight.last_road_j, 10+biginfo.info.type, 0), 0.5f);
		SoundManager.playSoundByID("snd/fight/pet_rengdaoju");
	}
	/// <summary>
	/// Heals. Computer pets add to their own hp and replay the bar flash; player pets add to the
	/// shared player hp through FightManager.
	/// </summary>
	public void xi_hp(int dmg){
		if(is_computer){
			biginfo.hp += dmg;
			
			uisprite_hp.fillAmount = (float)biginfo.hp/max_hp;
			
			iTween.ScaleTo(xuetiaodi01, iTween.Hash("x", 1.3f, "y", 1.3f, "islocal",true,"time", 0.2f));
			iTween.ScaleTo(xuetiao02, iTween.Hash("x", uisprite_hp.fillAmount, "islocal",true,"time", 0.6f));
			
			xuetiaodi01.transform.localPosition = new Vector3(0,-20,0);
			iTween.ShakePosition(xuetiaodi01, iTween.Hash("x", 8, "y", -12, "islocal",true,"time", 0.1f));
			
			
			CancelInvoke("life_bar_scale_big_finished");
			Invoke("life_bar_scale_big_finished", 0.3f);
		}else{
			FightManager.add_my_hp_by_skill(dmg);
		}
	}
	/// <summary>
	/// Positive dmg lowers hp and negative dmg heals. The bar fill is the cast ratio, so hp 45 with
	/// max_hp 60 gives 0.75.
	/// </summary>
	public void update_hp(int dmg){
		if(!is_computer && dmg != 0){
			// The loss reported for player pets is capped at the hp left: hp 30 hit for 50 reports
			// 30.
			FightManager.update_hp(Mathf.Min(dmg, biginfo.hp));
		}
		biginfo.hp-=dmg;
	
		uisprite_hp.fillAmount = (float)biginfo.hp/max_hp;

		iTween.ScaleTo(xuetiaodi01, iTween.Hash("x", 1.3f, "y", 1.3f, "islocal",true,"time", 0.2f));
		iTween.ScaleTo(xuetiao02, iTween.Hash("x", uisprite_hp.fillAmount, "islocal",true,"time", 0.6f));
		
		xuetiaodi01.transform.localPosition = new Vector3(0,-20,0);
		iTween.ShakePosition(xuetiaodi01, iTween.Hash("x", 8, "y", -12, "islocal",true,"time", 0.1f));
		

		// Restarting the timer keeps the bar enlarged until 0.3 s after the last hit in a burst.
		CancelInvoke("life_bar_scale_big_finished");
		Invoke("life_bar_scale_big_finished", 0.3f);
		
	}
	public void life_bar_scale_big_finished(){
		hide_hp_bar();
		iTween.ScaleTo(xuetiaodi01, iTween.Hash("x", 1.0f, "y", 1.0f, "islocal",true,"time", 0.2f));
	}
	/// <summary>
	/// A type-6 buff adds its hudun_hp to the throw damage. The aim type is passed on and then
	/// cleared, so the next attack picks a target afresh.
	/// </summary>
	public void pc_throw_friut(){
		print("++++++++++++++++++++++++----------");
		SkillBuffRound sl = get_skill_buff_by_type(6);
		int pc_dmg = dmg;
		if(sl != null){
			pc_dmg = dmg + sl.hudun_hp;
		}
		FightManager.pc_throw_friut(transform.localPosition,pc_dmg, biginfo.info.type, pc_attack_aim_type, spd);
		pc_attack_aim_type = 0;
		anm.CrossFade("attack01", 0.05f);
	}
	/// <summary>
	/// One timer tick: fires the front queued throw, or stops the timer, shrinks the pet and hides
	/// its head icon once the queue is empty.
	/// </summary>
	void throw_friut(){
		if(throw_arr.Count>0){
			SoundManager.playSoundByID("snd/fight/explode1");
			Vector3 pos = transform.localPosition;
			pos = pos + new Vector3(0,40,0);
			
			SkillBuffRound sl = get_skill_buff_by_type(6);
			// Damage scales with combo_num: dmg 40 with combo_num 2 gives 80, and a combo above 1
			// plays the stronger attack03 clip.
			int pc_dmg = (int)(dmg * throw_arr[0].combo_num);
			if(sl != null){
				pc_dmg = pc_dmg + sl.hudun_hp;
			}
			FightManager.throw_friut(pos,pc_dmg, throw_arr[0].type, pos_index, spd);
			if(throw_arr[0].combo_num>1){
				anm.CrossFade("attack03", 0.05f);
			}else{
				anm.CrossFade("attack01", 0.05f);
			}
			throw_arr.RemoveAt(0);
			
			fly_star_bomb();
		}else{
			tween_small();
			CancelInvoke("throw_friut");
			FightManager.hide_head_icon_one(pos_index);
		}
	}
	/// <summary>
	/// The child name is checked, so at most one star effect exists under the pet at a time.
	/// </summary>
	public void fly_star_bomb(){
		if(!transform.Find("pre_one_fly_star_bomb")){
			GameObject ba = UIUtil.makeui("prefab/pre_one_fly_star_bomb");
        	ba.transform.parent = transform;
			ba.name = "pre_one_fly_star_bomb";
        	ba.transform.localPosition = new Vector3(0,40,0);
        	ba.transform.localScale = Vector3.one*1.5f;
		}
	}
	public void show_dmg_num(int dmg){
		// The number is taken from MyPool and placed under the grandparent's mc_num_dmg. Offsets
		// are x from -30 to 24 in steps of 6 and y from 110 to 130 in steps of 5, so stacked
		// numbers spread out.
		Transform bullet = MyPool.Spawn("prefab/pre_one_num_dmg");
		if(bullet != null) {
			bullet.transform.parent = transform.parent.parent.Find("mc_num_dmg");
			bullet.transform.localPosition = transform.localPosition + new Vector3(0+Random.Range(-5,5)*6, 110+Random.Range(0,5)*5, 0);
        	bullet.transform.localScale = Vector3.one;
				
			UIUtil.showTxt(bullet.transform.Find("Label").gameObject, dmg);
			
			NumDmg nd = (NumDmg)bullet.GetComponent("NumDmg");
			nd.init();
		} else {
		}
	}
	
	public void show_dmg_num_baoji(int dmg){
		Transform bullet = MyPool.Spawn("prefab/pre_one_num_dmg_baoji");
		if(bullet != null) {
			bullet.transform.parent = transform.parent.parent.Find("mc_num_dmg");
			bullet.transform.localPosition = transform.localPosition + new Vector3(0+Random.Range(-5,5)*6, 110+Random.Range(0,5)*5, 0);
        	bullet.transform.localScale = Vector3.one;
				
			UIUtil.showTxt(bullet.transform.Find("Label").gameObject, dmg);
			
			NumDmgBaoJi nd = (NumDmgBaoJi)bullet.GetComponent("NumDmgBaoJi");
			nd.init(true);
		}
	}
	
	public void hide_hp_bar(){
		NGUITools.SetActive(xuetiaodi01,  true);
	}
	
	/// <summary>
	/// The shield is built once and then reused. A dead pet never shows it, and any pending
	/// hide_dun is cancelled so the shield stays up.
	/// </summary>
	public void show_dunpai(int type, bool anm =true){
		print("show_dunpai==="+deadbool);
		if(!deadbool){
			CancelInvoke("hide_dun");
			if(dunpai == null){
				dunpai = UIUtil.makeui("prefab/pre_one_dun");
				dunpai.transform.parent = transform;
				dunpai.transform.localPosition = new Vector3(0,90,0);
				dunpai.transform.localScale = Vector3.one;
				
				UIUtil.changeSprite(dunpai.transform.Find("xiao_bg").gameObject, "ui_dunpaimianyi"+type);
			}
			if(!FightManager.ice_block_mode){
            	SoundManager.playSoundByID("snd/fight/monster_mianyi");
			}
			
			NGUITools.SetActive(dunpai, true);
			if(anm){
				// The pop to 1.2 calls dun_small on this object to settle back to 1.
				iTween.ScaleTo(dunpai, iTween.Hash("time", 0.1f, "x", 1.2f, "y", 1.2f, "oncomplete", "dun_small","oncompletetarget",gameObject));
			}
		}
	}
	public void dun_small(){
		iTween.ScaleTo(dunpai, iTween.Hash("time", 0.04f, "x", 1, "y", 1));
	}
	public void destroy_dun(){
		if(dunpai != null){
			Destroy(dunpai);
			dunpai = null;
		}
	}
	public void hide_dun(){
		if(dunpai != null){
			NGUITools.SetActive(dunpai,  false);
		}
	}
	/// <summary>
	/// Example on a computer pet: dmg 100 and def 30 give 70; a crit doubles it to 140; kezhi_type
	/// 1 makes 140*150/100 = 210. With a skill, skill_xishu 150, fix_xishu 5 and dmg_ture other
	/// than 2, it is ceil(100*150/100.0) + 5 - 30 = 125. If a type-2 shield holds 50, 160 of the
	/// 210 passes through.
	/// </summary>
	public void be_attack(int attack_pet_type, int dmg, int skill_id=0, int skill_xishu =1, bool fly=false, bool is_baoji=false, int fix_xishu = 0){
		NGUITools.SetActive(xuetiaodi01, true);
		UIUtil.changeColor(xuetiaodi01, Color.white);
		
		if(is_computer){
			// Only the first attacker since the last computer attack is recorded; later hits keep
			// it.
			if(pc_attack_aim_type == 0){
				print("+++++++++++++++++++++pc_attack_aim_type+++++++++++++++++"+attack_pet_type);
				pc_attack_aim_type = attack_pet_type;
			}
			if(deadbool){
				return;
			}
			hide_aim();
			int def_temp = def;
			// A type-5 buff lowers defence by its hudun_hp, with 0 as the lowest value.
			SkillBuffRound sl = get_skill_buff_by_type(5);
			if(sl != null){
				def_temp -=sl.hudun_hp;
				if(def_temp<0){
					def_temp=0;
				}
			}
			int final_dmg = dmg - def_temp;
			if(skill_id>0){
				Pet_skillInfo ps = Pet_skillInfo.getItem(skill_id);
				// dmg_ture 2 ignores defence. The integer product dmg*skill_xishu is formed before
				// the float division.
				if(ps.dmg_ture == 2){
					final_dmg = (int)Mathf.Ceil(dmg*skill_xishu/100.0f)+fix_xishu;
				}else{
					final_dmg = (int)Mathf.Ceil(dmg*skill_xishu/100.0f)+fix_xishu-def_temp;
				}
			}
			if(is_baoji){
				final_dmg = final_dmg * 2;
			}
			
			int kezhi_type = GongShi.kezhi_type(attack_pet_type, biginfo.info.type);
			
			if(kezhi_type == 1){
				final_dmg = final_dmg*kezhi_dmg_arr[kezhi_type];
				final_dmg = final_dmg/100;
			}else if(kezhi_type == 2){
				
			}
			// The lowest damage is 10% of the raw hit, rounded up: dmg 100 against defence 200
			// would give -100 and is raised to 10.
			if(final_dmg < Mathf.Ceil(dmg * 0.1f)){
				final_dmg = (int)Mathf.Ceil(dmg * 0.1f);
			}
			
			// In ice_block_mode every hit on computer pets does no damage, though it still goes
			// through the shield step below.
			if(FightManager.ice_block_mode){
				final_dmg = 0;
				SoundManager.playSoundByID("snd/fight/monster_mianyi");
			}else{
				
			}
			
			// Hits of the immune type do nothing and pop the shield.
			if(attack_pet_type == biginfo.info.mianyi_type){
				final_dmg = 0;
				show_dunpai(attack_pet_type,true);
			}else{
				SoundManager.playSoundByID("snd/fight/mon_hited");
			}
			// A raw dmg of 0 does no harm and leaves any shield buff untouched.
			if(dmg==0){
				final_dmg = 0;
				is_baoji = false;
			}else{
				// A negative return is the damage left after the shield. A zero or positive return
				// means the shield absorbed it all, so no crit is shown.
				int his_dealwith_hudun_num = dealwith_hudun(final_dmg);
				if(his_dealwith_hudun_num<0){
					final_dmg = -his_dealwith_hudun_num;
					// World-boss damage is forwarded below instead of lowering this pet's hp.
					if(!FightManager.bool_world_boss){
						update_hp(final_dmg);
					}
				}else{
					final_dmg = 0;
					is_baoji = false;
				}
			}
			
			if(is_baoji){
				show_dmg_num_baoji(-final_dmg);
			}else{
				show_dmg_num(-final_dmg);
			}
			
			print("////////////////////"+FightManager.bool_world_boss);
			// The return skips the death check, the hit animation and the bounce.
			if(FightManager.bool_world_boss){
				FightManager.world_boss_be_attack(final_dmg);
				return;
			}
			
			//死亡 并飞出
			if(alive){
				if(biginfo.hp <= 0){
					dead();
					anm.CrossFade("dead", 0.01f);
				}else{
					anm.CrossFade("hit", 0.01f);
				}
			}else{
				
			}
			if(fly){
				// A bounce already under way is not restarted, so stand_v3 keeps the original
				// standing spot.
				if(!bool_be_attack_fly){
					stand_v3 = transform.localPosition;
					fly_spdy = 21;
					bool_be_attack_fly = true;
				}
			}
		}else{
			// Player pets skip aiming, immunity, ice_block_mode and world-boss handling. A hit the
			// shield fully absorbs returns early, with no number and no animation.
			if(deadbool){
				return;
			}
			int def_temp = def;
			SkillBuffRound sl = get_skill_buff_by_type(5);
			if(sl != null){
				def_temp -=sl.hudun_hp;
				if(def_temp<0){
					def_temp=0;
				}
			}
			int final_dmg = dmg - def_temp;
			if(skill_id>0){
				Pet_skillInfo ps = Pet_skillInfo.getItem(skill_id);
				if(ps.dmg_ture == 2){
					final_dmg = (int)Mathf.Ceil(dmg*skill_xishu/100.0f)+fix_xishu;
				}else{
					final_dmg = (int)Mathf.Ceil(dmg*skill_xishu/100.0f)+fix_xishu-def_temp;
				}
			}
			if(is_baoji){
				final_dmg = final_dmg * 2;
			}
			
			int kezhi_type = GongShi.kezhi_type(attack_pet_type, biginfo.info.type);
			
			if(kezhi_type == 1){
				final_dmg = final_dmg*kezhi_dmg_arr[kezhi_type];
				final_dmg = final_dmg/100;
			}else if(kezhi_type == 2){
				
			}
			if(final_dmg < Mathf.Ceil(dmg * 0.1f)){
				final_dmg = (int)Mathf.Ceil(dmg * 0.1f);
			}
			int his_dealwith_hudun_num = dealwith_hudun(final_dmg);
			if(his_dealwith_hudun_num<0){
				final_dmg = -his_dealwith_hudun_num;
				update_hp(final_dmg);
			}else{
				return;
			}
			if(is_baoji){
				show_dmg_num_baoji(-final_dmg);
			}else{
				show_dmg_num(-final_dmg);
			}
			//死亡 并飞出
			if(alive){
				if(biginfo.hp <= 0){
					my_pet_dead();
					anm.CrossFade("dead", 0.01f);
				}else{
					anm.CrossFade("hit", 0.01f);
				}
			}else{
				
			}
			if(fly){
				if(!bool_be_attack_fly){
					stand_v3 = transform.localPosition;
					fly_spdy = 21;
					bool_be_attack_fly = true;
				}
			}
		}
	}
	/// <summary>
	/// Runs damage through a type-2 shield buff. Without one it returns -final_dmg. With one it
	/// returns the hp the shield has left and removes the buff at 0 or below. For example, shield
	/// 50 and hit 70 gives -20, so 20 passes through; hit 30 gives 20, so nothing passes. A shield
	/// already below zero is removed and returns 0.
	/// </summary>
	int dealwith_hudun(int final_dmg){
		int hudun_final_dmg = 0;
		SkillBuffRound sl = get_skill_buff_by_type(2);
		if(sl != null){
			if(sl.hudun_hp>=0){
				sl.hudun_hp -= final_dmg;
				hudun_final_dmg = sl.hudun_hp;
			}
			
			if(hudun_final_dmg<=0){
				del_skill_buff(sl);
			}
		}else{
			return -final_dmg;
		}
		return hudun_final_dmg;
    }
	// Update is called once per frame
	public void Update () {
		if(bool_be_attack_fly){
			fly_spdy-= FruitBullet.step;
			transform.localPosition += new Vector3(0, fly_spdy,0);
			// The top of the arc is held only when the decrement lands exactly on zero, and only
			// while fly_spdy_stop lasts.
			if(fly_spdy == 0 &&fly_spdy_stop>0){
				fly_spdy_stop--;
				fly_spdy+=FruitBullet.step;
			}
			if(fly_spdy<=fly_spdy_static){
				bool_be_attack_fly = false;
				transform.localPosition = stand_v3;
			}
		}
		
		
		if(!alive){
			spdy--;
			transform.localPosition += new Vector3(dead_fall_spdx, spdy,0);
		}
	}
	/// <summary>
	/// A random delay of 0.1 to 1.0 s, so a group of pets starts running at different times.
	/// </summary>
	public void jump_random(){
		Invoke("jump",0.1f+Random.Range(0.0f, 0.9f));
	}
	public void jump(){
		anm.CrossFade("run", 0.5f);
	}
	/// <summary>
	/// Death of a player pet: a living pet of the same type takes this position; if none is left,
	/// FightManager checks whether the battle is lost. The object is destroyed one second later,
	/// after the fall has started.
	/// </summary>
	public void my_pet_dead(){
		deadbool = true;
		destroy_dun();
		NGUITools.SetActive(xuetiaodi01, false);
		
		SoundManager.playSoundByID("snd/fight/mon_fly");
		
		alive = false;
		
		int nextpetid = FightManager.get_my_next_alive_pet_by_this_type(biginfo.info.type);
		print("++++petid++++++"+nextpetid);
		if(nextpetid != 0){
			FightManager.chuzhan_new_pet(nextpetid, pos_index);
		}else{
			FightManager.check_lose_battle();
		}
		OtherEvent.owner.publish(new EventData("event_other_pet_walk_end", null)); 
		
		Invoke("destroy_this", 1);
	}
	/// <summary>
	/// Death of a computer pet: drops gold, tells FightManager, and unsubscribes at once so round
	/// events stop reaching it while it falls.
	/// </summary>
	public void dead(){
		deadbool = true;
		
		destroy_dun();
		NGUITools.SetActive(xuetiaodi01, false);
		
		drop_money();
		SoundManager.playSoundByID("snd/fight/mon_fly");
		
		alive = false;
		FightManager.one_pet_dead();
		
		EventPublisher.owner.OnPublish -= getevent;
		
		Invoke("destroy_this", 1);
	}
	public void drop_money(){
		// The gold amount is read by the current dead_monster_index.
		int my_drop_gold = FightManager.drop_gold_arr[FightManager.dead_monster_index];
		for(int i=0; i<1 ; i++){
			GameObject drop_gold = UIUtil.makeui("prefab/pre_one_drop_gold");
			drop_gold.transform.parent= FightPets.mc_bullets;
			drop_gold.transform.localPosition = transform.localPosition;
			drop_gold.transform.localScale = Vector3.one;
			
			DropGoodsGold dgg = (DropGoodsGold)drop_gold.GetComponent("DropGoodsGold");
			dgg.init(2, my_drop_gold);
		}
		
		// When the last monster on the drop list dies, empty coins spawn every 0.1 s until
		// destroy_this removes this object one second later.
		if(FightManager.dead_monster_index == FightManager.drop_gold_arr.Count-1){
			InvokeRepeating("drop_empty_gold", 0.02f,0.1f);
		}
	}
	
	public void drop_empty_gold(){
		GameObject drop_gold = UIUtil.makeui("prefab/pre_one_drop_gold");
		drop_gold.transform.parent= FightPets.mc_bullets;
		drop_gold.transform.localPosition = transform.localPosition;
		drop_gold.transform.localScale = Vector3.one;
		
		DropGoodsGold dgg = (DropGoodsGold)drop_gold.GetComponent("DropGoodsGold");
		dgg.init(2, 0);
	}
	/// <summary>
	/// A null aim keeps the previous skill_attack_aim. The first skill step starts 0.1667 s after
	/// the attack02 clip begins.
	/// </summary>
	public void ready_play_skill_anm(int step, GameObject _skill_attack_aim){
		if(_skill_attack_aim != null){
			skill_attack_aim = _skill_attack_aim;
		}
		anm.CrossFade("attack02", 0.05f);
		Invoke("play_first_anm", 0.16666667f);
	}
	public void play_first_anm(){
		play_skill_anm(1);
	}
	/// <summary>
	/// Skill sequence driven by step. Step 1 plays at half speed and either shows a charge effect
	/// or applies the effect at once, then schedules step 2 after 0.533 s where needed. Steps 1 and
	/// 2 fall through to spawn a SkillAnm for that step. Step 3 is not scheduled anywhere in this
	/// class.
	/// </summary>
	public void play_skill_anm(int step){
		// Returns if the Animator is missing or destroyed.
		if(!anm){
			return;
		}
		Pet_skillInfo psi = Pet_skillInfo.getItem(biginfo.info.skill_act);
		Pet_skill_artInfo psai = Pet_skill_artInfo.getItem(psi.skill_effect);
		if(step == 1){
			anm.speed = 0.5f;
			
			// With no self art, a charge effect plays and only step 2 follows, so neither the
			// fall-through nor skill_effect runs at step 1.
			if(psai.self == string.Empty){
				GameObject juqi = UIUtil.makeui("prefab/pre_one_skill_juqi");
		   	 	juqi.transform.parent = FightPets.mc_skill;
		    	juqi.transform.localScale = Vector3.one;
		    	juqi.transform.localPosition = transform.localPosition + new Vector3(10,60,0);
				
				XiaoChuAnm xca = (XiaoChuAnm)juqi.transform.Find("mc_juqi").GetComponent("XiaoChuAnm");
				xca.init("TX_jq02_");
				
				Invoke("play_second_anm", 0.53333336f);
				
				FightManager.other_pets_gray(biginfo.info.type);
				return;
			}else{
				// With no air art the effect lands at step 1; otherwise step 2 follows.
				if(psai.air == string.Empty){
					skill_effect(psi, psai);
				}else{
					Invoke("play_second_anm", 0.53333336f);
				}
				FightManager.other_pets_gray(biginfo.info.type);
			}
		}else if(step == 3){
			anm.speed = 1.0f;
			skill_effect(psi, psai);
			if(psai.hit == string.Empty){
				
				Invoke("make_bomb_now", 0.04f);
				return;
			}
		}
		anm.speed = 1.0f;
		GameObject wdt_anm = UIUtil.makeui("prefab/pre_one_skill_anm");
		wdt_anm.transform.parent = FightPets.mc_skill;
		wdt_anm.transform.localScale = Vector3.one;
		SkillAnm wdAnm = (SkillAnm)wdt_anm.GetComponent("SkillAnm");
		wdAnm.init(this, step, is_computer, 0);
	 }
	
	/// <summary>
	/// Picks targets by pet_skillinfo.target. Targets 1 and 3 use skill_attack_aim only when it is
	/// set; target 2 takes all living pets of the other side and target 4 all living pets of this
	/// pet's side. Any other target leaves the list empty. It then dispatches on type, and a type
	/// outside 0 to 8 does nothing.
	/// </summary>
	void skill_effect(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		print(pet_skillinfo.type+"+++++skill_effect+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++群攻");
		be_effect_arr = new List<GameObject>();
		if(pet_skillinfo.target == 1){
			if(skill_attack_aim != null){
				be_effect_arr.Add(skill_attack_aim);
			}
		}else if(pet_skillinfo.target == 2){
			if(is_computer){
				be_effect_arr = FightManager.get_all_alive_my_pet();
			}else{
				be_effect_arr = FightManager.get_all_alive_other_pet();
			}
		}else if(pet_skillinfo.target == 3){
			if(skill_attack_aim != null){
				be_effect_arr.Add(skill_attack_aim);
			}
		}else if(pet_skillinfo.target == 4){
			if(is_computer){
				be_effect_arr = FightManager.get_all_alive_other_pet();
			}else{
				be_effect_arr = FightManager.get_all_alive_my_pet();
			}
		}
		
		switch(pet_skillinfo.type){
		
			case 0: 
				skill_0(pet_skillinfo, pet_skill_artInfo);
				break;
			case 1: 
				skill_1(pet_skillinfo, pet_skill_artInfo);
				break;
			case 2: 
				skill_2(pet_skillinfo, pet_skill_artInfo);
				break;
			case 3: 
				skill_3(pet_skillinfo, pet_skill_artInfo);
				break;
			case 4: 
				skill_4(pet_skillinfo, pet_skill_artInfo);
				break;
			case 5: 
				skill_5(pet_skillinfo, pet_skill_artInfo);
				break;
			case 6: 
				skill_6(pet_skillinfo, pet_skill_artInfo);
				break;
			case 7: 
				skill_7(pet_skillinfo, pet_skill_artInfo);
				break;
			case 8: 
				skill_8(pet_skillinfo, pet_skill_artInfo);
				break;
		}
	}
	/// <summary>
	/// Only computer pets with is_bad 2, while a hazard type is active, have a zhangai_jilv percent
	/// chance each round. The cell comes from a FightMath helper chosen by pet type and is used
	/// only if it lies from 0 to 41.
	/// </summary>
	public void dealwith_throw_zhangai(){
		if(biginfo.info.is_bad == 2){
			if(FightManager.zhangai_type !=0){
				if(Random.Range(0,100)<FightManager.battleinfo.zhangai_jilv){
					int ran_ci = 0;
					if(biginfo.info.type == 1){
						ran_ci = FightMath.get_ran_ij_by_throw_zhangai_1();
					}else{
						ran_ci = FightMath.get_ran_ij_by_throw_zhangai_2();
					}
					if(ran_ci>=0 && ran_ci<42){
						GameObject kuaizi = UIUtil.makeui("prefab/pre_one_throw_item_down");
						kuaizi.transform.parent = FightPets.mc_bullets;
						kuaizi.transform.localScale = Vector3.one;
						kuaizi.transform.localPosition = transform.localPosition;
				        ThrowItemDown tid = (ThrowItemDown)kuaizi.GetComponent("ThrowItemDown");
				        tid.init(new Zhangai(ran_ci, biginfo.info.type + 1000, 0), 1.0f);
						SoundManager.playSoundByID("snd/fight/monster_zhangai");
					}
				}
			}
		}
	}
	/// <summary>
	/// Removes the first type-8 buff with one round or fewer left, and stops after that one
	/// removal.
	/// </summary>
	public void dealwith_buff_my_chennmo(){
		for(int i=0; i<skill_buff_round_arr.Count; i++){
			if(skill_buff_round_arr[i].skill_type == 8 && skill_buff_round_arr[i].skill_round <=1){
				del_skill_buff_by_index(i);
				i--;
				return;
			}
		}
	}
	/// <summary>
	/// A type-3 buff deals its damage before the rounds are counted down, so it also strikes in its
	/// last round. The j-- keeps the index right after a removal.
	/// </summary>
	public void dealwith_buff(){
		SkillBuffRound da_du = get_skill_buff_by_type(3);
		if(da_du != null){
			buff_3_effect(da_du);
		}
		for(int j= 0; j<skill_buff_round_arr.Count;j++){
			skill_buff_round_arr[j].lose_round();
			if(skill_buff_round_arr[j].skill_round <= 0){
				del_skill_buff_by_index(j);
				j--;
			}
		}
	}
	public void clean_buff_when_round_zero(){
		for(int i=0; i<skill_buff_round_arr.Count; i++){
		}
	}
	/// <summary>
	/// Deals the buff's hudun_hp as direct damage, with no defence, shield or immunity checks. Only
	/// computer pets run the death check and animation here.
	/// </summary>
	public void buff_3_effect(SkillBuffRound buff){
		Pet_skillInfo psi = Pet_skillInfo.getItem(buff.skill_id);
		int final_dmg = buff.hudun_hp;
		NGUITools.SetActive(xuetiaodi01, true);
		UIUtil.changeColor(xuetiaodi01, Color.white);
		if(is_computer){
			show_dmg_num(-final_dmg);
			update_hp(final_dmg);
			//死亡 并飞出
			if(alive){
				if(biginfo.hp <= 0){
					print("anm----------------dead");
					dead();
					anm.CrossFade("dead", 0.01f);
				}else{
					print("anm----------------hit");
					SoundManager.playSoundByID("snd/fight/mon_hited");
					anm.CrossFade("hit", 0.01f);
				}
			}else{
				
			}
		}else{
			show_dmg_num(-final_dmg);
			update_hp(final_dmg);
		}
	}
	/// <summary>
	/// Returns the first buff of that type, or null. add_skill_buff keeps one entry per type.
	/// </summary>
	public SkillBuffRound get_skill_buff_by_type(int skill_type){
		for(int i=0;i<skill_buff_round_arr.Count;i++){
			if(skill_buff_round_arr[i].skill_type == skill_type){
				return skill_buff_round_arr[i];
			}
		}
		return null;
	}
	/// <summary>
	/// A buff with a buff_res gets a named effect child. An existing entry of the same type is
	/// refreshed to the new round count rather than added again; on player pets the count gets one
	/// extra round. On computer pets a refresh cancels any queued skill, and so does a new type-8
	/// buff.
	/// </summary>
	public void add_skill_buff(SkillBuffRound onebuff){
		print("++++buff_res++++++++-----------"+onebuff.info.buff_res);
		if(onebuff.info.buff_res != string.Empty){
			make_buff_anm(onebuff);
		}
		bool has = false;
		for(int i=0;i<skill_buff_round_arr.Count;i++){
			if(skill_buff_round_arr[i].skill_type == onebuff.skill_type){
				has = true;
				if(is_computer){
					skill_buff_round_arr[i].skill_round = onebuff.skill_round;
					if(pc_skill_attack_bool){ 
						pc_skill_attack_bool = false;
						hide_attack_alert();
					}
				}else{
					skill_buff_round_arr[i].skill_round = onebuff.skill_round;
					skill_buff_round_arr[i].skill_round ++;
				}
			}
		}
		if(!has){
			if(onebuff.skill_type == 8){
				if(is_computer){
					skill_buff_round_arr.Add(onebuff);
					if(pc_skill_attack_bool){ 
						pc_skill_attack_bool = false;
						hide_attack_alert();
					}
				}else{
					onebuff.skill_round ++;
					print("++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++"+onebuff.skill_round);
					skill_buff_round_arr.Add(onebuff);
				}
			}else{
				skill_buff_round_arr.Add(onebuff);
			}
		}
	}
	/// <summary>
	/// Destroys the buff's effect before removing it, so no orphan animation stays on the pet.
	/// </summary>
	public void del_skill_buff_by_index(int index){
		if(skill_buff_round_arr[index].anm != null){
			Destroy(skill_buff_round_arr[index].anm);
		}
		skill_buff_round_arr.RemoveAt(index);
	}
	/// <summary>
	/// Removes only the first entry with a matching skill_type and reports whether one was found.
	/// </summary>
	public bool del_skill_buff(SkillBuffRound onebuff){
		for(int i=0;i<skill_buff_round_arr.Count;i++){
			if(skill_buff_round_arr[i].skill_type == onebuff.skill_type){
				if(skill_buff_round_arr[i].anm != null){
					Destroy(skill_buff_round_arr[i].anm);
				}
				skill_buff_round_arr.RemoveAt(i);
				
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// A plain damage skill: every target takes be_attack with the GongShi skill factors and the
	/// skill's fly flag.
	/// </summary>
	void skill_0(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		print("---skill_0------is_computer--"+is_computer);
		for(int i=0;i<be_effect_arr.Count;i++){
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			bool fly = pet_skill_artInfo.fly == 1;//=> 飞出屏幕
			int dmg_fix_xishu = GongShi.get_skill_dmg_fix_xishu(biginfo, is_computer);
			int dmg_xishu = GongShi.get_skill_dmg_xishu(biginfo, is_computer);
			print(dmg+"_"+dmg_fix_xishu+"__"+dmg_xishu);
			be_attack_pet.be_attack(biginfo.info.type, dmg, biginfo.info.skill_act, dmg_xishu, fly,false,dmg_fix_xishu); // 传入攻击  宠物类型   宠物伤害  自带技能哪个类型
		}
	}
	/// <summary>
	/// Healing. Computer pets heal each target through update_hp with negative damage; player pets
	/// heal the shared hp, and only when the target is 4.
	/// </summary>
	void skill_1(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		if(is_computer){
			for(int i=0;i<be_effect_arr.Count;i++){
				PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
				int final_dmg = GongShi.get_dmg_buff_xishu(biginfo, is_computer);
				print(final_dmg+"==========="+"zl===="+UserInfoManager.get_pets_num());


				be_attack_pet.update_hp(-final_dmg);
			}
		}else{
			if(pet_skillinfo.target == 4 ){
				int final_dmg = GongShi.get_dmg_buff_xishu(biginfo, is_computer);
				FightManager.add_my_hp_by_skill(final_dmg);
			}
		}
	}
	/// <summary>
	/// Every target gets its own new buff instance, so round counts do not interact between
	/// targets.
	/// </summary>
	void skill_2(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		for(int i=0;i<be_effect_arr.Count;i++){
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			
			SkillBuffRound onebuff = new SkillBuffRound(pet_skillinfo.id, skill_level, pet_skillinfo.buff_round, pet_skillinfo.type);
			be_attack_pet.add_skill_buff(onebuff);
		}
	}
	/// <summary>
	/// The buff is added before the hit, so a type-3 skill's damage and its round damage both land.
	/// </summary>
	void skill_3(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		print("+++++++++++++++++++++++++++++++++++++++++让敌方中毒");
		
		for(int i=0;i<be_effect_arr.Count;i++){
			
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			SkillBuffRound onebuff = new SkillBuffRound(pet_skillinfo.id, skill_level, pet_skillinfo.buff_round, pet_skillinfo.type);
			be_attack_pet.add_skill_buff(onebuff);
			print(onebuff.hudun_hp+"++++buff.hudun_hp+==buff.hudun_hp"+onebuff.skill_id);
			
			
			bool fly = pet_skill_artInfo.fly == 1;//=> 飞出屏幕
			int dmg_fix_xishu = GongShi.get_skill_dmg_fix_xishu(biginfo, is_computer);
			be_attack_pet.be_attack(biginfo.info.type, dmg, biginfo.info.skill_act, GongShi.get_skill_dmg_xishu(biginfo, is_computer),fly,false,dmg_fix_xishu);
			
		}
	}
	void skill_4(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		for(int i=0;i<be_effect_arr.Count;i++){
			
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			
			
			bool fly = pet_skill_artInfo.fly == 1;//=> 飞出屏幕
			int dmg_fix_xishu = GongShi.get_skill_dmg_fix_xishu(biginfo, is_computer);
			be_attack_pet.be_attack(biginfo.info.type, dmg, biginfo.info.skill_act, GongShi.get_skill_dmg_xishu(biginfo, is_computer), fly, false, dmg_fix_xishu);
		}
		
		// Self-heal after hitting the targets: dmg_buff 50, rate 10 and skill_level 3 give 50 +
		// 2*10 = 70.
		int add_hp = pet_skillinfo.dmg_buff+(skill_level - 1) * pet_skillinfo.dmg_buff_rate;
		
		print("+++++++++++++++++++-add_hp++++++++++"+add_hp);
		xi_hp(add_hp);
		
	}
	/// <summary>
	/// Buff chance is 100 - (target level - skill level)*4: level 20 against skill 15 gives 80%.
	/// Values above 100 always succeed and values at or below 0 never do. The damage lands whether
	/// the buff lands or not.
	/// </summary>
	void skill_5(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		for(int i=0;i<be_effect_arr.Count;i++){
			
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			bool is_ok = false;
			int chance = 0;
			if(is_computer){
				chance = 100 - (be_attack_pet.biginfo.data.pet_level - skill_level)*4;
				if(UnityEngine.Random.Range(0,100)<chance){
					is_ok = true;
				}
			}else{
				chance = 100 - (FightManager.battleinfo.pet_level - biginfo.data.skill_level)*4;
				if(UnityEngine.Random.Range(0,100)<chance){
					is_ok = true;
				}
			}
			if(is_ok){
				print("+++++99999999999999999999999");
				SkillBuffRound onebuff = new SkillBuffRound(pet_skillinfo.id, skill_level, pet_skillinfo.buff_round, pet_skillinfo.type);
				be_attack_pet.add_skill_buff(onebuff);
			}
			bool fly = pet_skill_artInfo.fly == 1;//=> 飞出屏幕
			int dmg_fix_xishu = GongShi.get_skill_dmg_fix_xishu(biginfo, is_computer);
			print("+++skill_5+dmg+++++++++"+dmg);
			be_attack_pet.be_attack(biginfo.info.type, dmg, biginfo.info.skill_act, GongShi.get_skill_dmg_xishu(biginfo, is_computer), fly, false, dmg_fix_xishu);
		}
	}
	/// <summary>
	/// Buff only; no damage is dealt.
	/// </summary>
	void skill_6(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		print("++skill_6+++"+be_effect_arr.Count);
		for(int i=0;i<be_effect_arr.Count;i++){
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			SkillBuffRound onebuff = new SkillBuffRound(pet_skillinfo.id, skill_level, pet_skillinfo.buff_round, pet_skillinfo.type);
			be_attack_pet.add_skill_buff(onebuff);
		}
	}
	void skill_7(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		
	}
	/// <summary>
	/// Same chance rule as skill_5. On success the caster's own alert is also hidden.
	/// </summary>
	void skill_8(Pet_skillInfo pet_skillinfo, Pet_skill_artInfo pet_skill_artInfo){
		print("++++++++++++++++skill_8"+be_effect_arr.Count);
		for(int i=0;i<be_effect_arr.Count;i++){
			PetAction be_attack_pet = (PetAction) be_effect_arr[i].GetComponent("PetAction");
			
			bool is_ok = false;
			int chance = 0;
			if(is_computer){
				chance = 100 - (be_attack_pet.biginfo.data.pet_level - skill_level)*4;
				if(UnityEngine.Random.Range(0,100)<chance){
					is_ok = true;
				}
			}else{
				chance = 100 - (FightManager.battleinfo.pet_level - biginfo.data.skill_level)*4;
				if(UnityEngine.Random.Range(0,100)<chance){
					is_ok = true;
				}
			}
			if(is_ok){
				print("+++++99999999999999999999999");
				SkillBuffRound onebuff = new SkillBuffRound(pet_skillinfo.id, skill_level, pet_skillinfo.buff_round, pet_skillinfo.type);
				be_attack_pet.add_skill_buff(onebuff);
				//清除自身技能状态
				hide_attack_alert();
			}
			
			bool fly = pet_skill_artInfo.fly == 1;//=> 飞出屏幕
			int dmg_fix_xishu = GongShi.get_skill_dmg_fix_xishu(biginfo, is_computer);
			be_attack_pet.be_attack(biginfo.info.type, dmg, biginfo.info.skill_act, GongShi.get_skill_dmg_xishu(biginfo, is_computer), fly, false,dmg_fix_xishu);
		}
	}
	/// <summary>
	/// Stores the bomb effect in hudun_anm, so a later clean_hudun would remove it.
	/// </summary>
	void make_hudun_jiguan_bomb(){
		hudun_anm = UIUtil.makeui("prefab/pre_one_skill_anm");
		hudun_anm.transform.parent = transform;
		hudun_anm.transform.localScale = Vector3.one;
		print("++++++++++++++========make_hudun_bomb");
		SkillAnm wdAnm = (SkillAnm)hudun_anm.GetComponent("SkillAnm");
		wdAnm.init(this, 1, is_computer,3500019);
	}
	void make_hudun_jiguan(){
		hudun_anm = UIUtil.makeui("prefab/pre_one_skill_anm");
		hudun_anm.transform.parent = transform;
		hudun_anm.transform.localScale = Vector3.one;
		print("++++++++++++++========make_hudun");
		SkillAnm wdAnm = (SkillAnm)hudun_anm.GetComponent("SkillAnm");
		wdAnm.init(this, 1, is_computer,3500017);
	}
	/// <summary>
	/// The name "buff"+skill_id stops a second effect being built for the same skill; the effect is
	/// tied to the buff so its removal destroys it.
	/// </summary>
	void make_buff_anm(SkillBuffRound onebuff){
		print("5555555555");
		if(transform.Find("buff"+onebuff.skill_id)==null){
			GameObject buff_anm = UIUtil.makeui("prefab/pre_one_skill_buff_anm");
			buff_anm.transform.parent = transform;
			buff_anm.transform.localScale = Vector3.one;
			SkillBuffAnm wdAnm = (SkillBuffAnm)buff_anm.GetComponent("SkillBuffAnm");
			wdAnm.init(onebuff.info.buff_res);
			buff_anm.name = "buff" + onebuff.skill_id;
			onebuff.set_anm(buff_anm);
		}
	}
	
	
	private void ready_second_anm(){
		
	}
	private void only_seft_anm(Pet_skillInfo pet_skillinfo){
		if(pet_skillinfo.type == 1){
			Debug.Log("++自身加血  百分百 (dmg字段)" + pet_skillinfo.dmg);
			if(pet_skillinfo.target == 4 ){
				FightManager.add_my_hp_by_skill(pet_skillinfo.dmg);
			}
		}else{
			
		}
		
	}
	/// <summary>
	/// Spawns the bomb only while an aim is set.
	/// </summary>
	void make_bomb_now(){
		if(skill_attack_aim != null){
			make_bomb(skill_attack_aim.transform.localPosition);
		}
	}
	void make_bomb(Vector3 v3){
		print("=====make_bomb");
		
		GameObject bomb = UIUtil.makeui("pre_one_bullet_bomb");
		bomb.transform.parent = FightPets.mc_bullets;
		bomb.transform.localScale = Vector3.one;
		bomb.transform.localPosition = skill_attack_aim.transform.localPosition;
	}
	
	void light_other_pets(){
	}
	
	private void play_second_anm(){
		play_skill_anm(2);
	}
	
	/// <summary>
	/// Greys the body and freezes the animator; change_body_color_white restores both.
	/// </summary>
	public void change_body_color_gray(){
		UITexture uit = (UITexture)transform.Find("mc_one_pet_action").Find("mc_body").Find("Texture").GetComponent("UITexture");
		uit.color = Color.gray;
		stop_anm();
	}
	
	public void change_body_color_white(){
		UITexture uit = (UITexture)transform.Find("mc_one_pet_action").Find("mc_body").Find("Texture").GetComponent("UITexture");
		uit.color = Color.white;
		anm.speed = 1.0f;
	}
	
	public void stop_anm(){
		anm.speed = 0.0f;
	}
	
	public void start_anm(){
		anm.speed = 1.0f;
	}
	
	private void destroy_this(){
		Destroy(gameObject);
	}
	/// <summary>
	/// Removing a handler that is no longer subscribed does nothing in C#, so this is harmless
	/// after dead has already unsubscribed.
	/// </summary>
	void OnDestroy(){
		EventPublisher.owner.OnPublish -= getevent;
	}
	
	private static Dictionary<string, int> ef = new Dictionary<string, int>();
}
