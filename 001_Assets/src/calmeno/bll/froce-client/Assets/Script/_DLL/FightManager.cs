/*
 * Runs one battle as a static facade over the Fight and FightPets components. req_enter_fight
 * sends request 3001, and when the response arrives cmd_res calls init, which loads the battle
 * panels and caches those two components. init_fight_data parses the current BattleInfo into enemy
 * waves, per-monster gold drops, obstacle lists and a 14x14 grid, all held in static fields that
 * the rest of the game reads. init reads battleinfo, so init_fight_data must have run first, and
 * every forwarding method needs init to have run, because fight and fp are null until then. The
 * click_btn_close and click_quit methods clear the pool and unload the panels again.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 战斗管理类
/// </summary>
public class FightManager:MonoBehaviour{
	/// <summary>
	/// Event names: make_a_round publishes round_lose and clean_jiguan publishes
	/// boss_jiguan_cleaned on EventPublisher, while event_juqing_finished goes out on JuqingEvent.
	/// </summary>
	public const string round_lose = "round_lose";
	public const string boss_jiguan_cleaned = "boss_jiguan_cleaned";
	public const string event_juqing_finished = "event_juqing_finished";
	public const string event_fight_finished_win = "event_fight_finished_win";
	public const string event_fight_finished_lose = "event_fight_finished_lose";
	public const string event_fight_fuhuo = "event_fight_fuhuo";
	/// <summary>
	/// Panel_fight, fight and fp are assigned only in init, so any forwarding method called before
	/// init throws a NullReferenceException.
	/// </summary>
	static GameObject Panel_fight;
	public static GameObject Panel_xiao;
	public static GameObject Panel_pets;
	static Fight fight;
	static FightPets fp;
	
	/// <summary>
	/// Index into zhenxings; init_fight_data resets it to 0 and init_next_wave advances it.
	/// </summary>
	public static int fight_zhenxing_index;	//现在是第几波阵型
	/// <summary>
	/// One gold amount per monster across all waves, filled by init_drop_gold_arr.
	/// </summary>
	public static List < int> drop_gold_arr;
	
	public static List<Zhangai> stone_arr;
	public static List<Zhangai> ice_arr;
	
	static bool pvp=false;
	public static bool finished_fight=false;	//判断是否完成战斗
	public static bool ice_block_mode=false;
	public static bool baozou_mode=false;
	public static int total_round=0;
	/// <summary>
	/// this_round_pets_num and walk_out_pets_num are both reset by init_pets and compared in
	/// one_other_pet_walk_out_finished.
	/// </summary>
	public static int this_round_pets_num=0;	//这个回合出场的数量
	public static int total_monster_num;
	public static int walk_out_pets_num=0;
	public static int fuben_mode=0;
	public static int dead_monster_index=0;
	/// <summary>
	/// 6 in normal play; enter_baozou_mode lowers it to 3 and stop_baozou restores 6.
	/// </summary>
	public static int hebing=6;
	
	public static int drop_gold_nums;
	public static bool bool_world_boss=false;
	/// <summary>
	/// Damage gathered since the last 6002 request; it is reset to 0 after each send.
	/// </summary>
	public static int boss_get_dmg = 0;
	public static BossData bossdata;
	
	public static bool auto_mode=false;
	
	public static int zhangai_type = 0;
	public static int fuhuo_time;
	public static int final_kill_id;

	public static BattleInfo battleinfo{get;private set;}
	public static ZhenxingInfo zhenxing{get;private set;}
	public static List<ZhenxingInfo> zhenxings{get;private set;}
	public static List<Pet_bfb> other_battle_pets{get;private set;}
	public static List<NumGoods> get_drops_list{get;private set;}
	/// <summary>
	/// Grid filled by init_dang_map, indexed [row][column] from 0 to 13.
	/// </summary>
	public static List<List<int>> dang_map = new List<List<int>>();
	
	/// <summary>
	/// No bounds check, so an index outside other_battle_pets throws ArgumentOutOfRangeException.
	/// </summary>
	public static Pet_bfb get_Pet_bfb_by_index(int index){
		return other_battle_pets[index];
	}
	/// <summary>
	/// The flag keeps cmd_res from being subscribed twice; setnull unsubscribes and clears it, so
	/// the next init_res subscribes again.
	/// </summary>
	public static bool bool_init_res=false;
	public static void init_res(){
		if(!bool_init_res){
			bool_init_res=true;
			PhpManager.publisher.OnPublish+=cmd_res;
		}
	}
	public static void setnull(){
		bool_init_res = false;
		PhpManager.publisher.OnPublish-=cmd_res;
	}
	
	/// <summary>
	/// Sends the enter request and shows the loading panel; the battle panels are built only later,
	/// when the 3001 response reaches cmd_res.
	/// </summary>
	public static void req_enter_fight(int battle_id,int mode){
		init_res();
		PhpManager.request(new cmd_req_3001(LoginProcess.key_id,battle_id,mode));
		show_loading();
	}
	/// <summary>
	/// Only cmdid 3001 triggers work and every other id is ignored. The handler stays subscribed
	/// after handling it.
	/// </summary>
	static void cmd_res(CMD_RES_BASIC cmd){
		switch (cmd.cmdid) {
			case 3001:
					init();
					break;
				
			default:
				break;
			}
	}
	
	/// <summary>
	/// Registers prefab paths with MyPool; click_btn_close and click_quit empty the pool again
	/// through MyPool.clearall.
	/// </summary>
	public static void init_pool(){
		MyPool.add("pre_one_bullet",1,0);
		MyPool.add("prefab/pre_one_num_dmg",5,5);
		MyPool.add("prefab/pre_one_num_dmg_baoji",5,5);
		MyPool.add("prefab/pre_one_xiao_destroy_anm",1,0);
		MyPool.add("prefab/pre_one_xiao_fly",1,0);
		MyPool.add("prefab/pre_one_xiao_lighting",1,0);
		MyPool.add("pre_one_xiao_fight", 42, 0);
		MyPool.add("prefab/pre_one_xiao_bomb",1,0);
		MyPool.add("prefab/pre_one_xiao_laser",1,0);
		MyPool.add("prefab/pre_one_skill_juqi",1,0);
		MyPool.add("prefab/pre_one_skill_anm",1,0);
	}
	/// <summary>
	/// init_zhenxing must run before init_drop_gold_arr, which divides by total_monster_num, and
	/// before init_pets, which reads zhenxings. A chap_id above 10000 sets fuben_mode to the
	/// excess, so 10003 gives 3, while 10000 or less gives 0.
	/// </summary>
	public static void init_fight_data(int battleid){
		fuhuo_time = 0;
		zhangai_type = 0;
		ice_block_mode = false;
		UserInfoManager.init_yuanfen_dict();
		auto_mode=false;
		get_drops_list=new List<NumGoods>();
		battleinfo=BattleInfo.getItem(battleid);
		fight_zhenxing_index=0;
		print(battleid+"---------------battleinfo.chap_id--");
		if(battleinfo.chap_id>10000){
			fuben_mode=battleinfo.chap_id-10000;
		}else{
			fuben_mode=0;
		}
		init_zhenxing();
		dead_monster_index=0;
		string[] strarr=battleinfo.drop01_id.Split(',');
		int len=strarr.Length;
		init_drop_gold_arr();
		init_pets();
		total_round=0;
		finished_fight=false;
		init_stone();
		init_ice();
		init_dang_map();
		// Only battle id 6520001 turns on world boss mode.
		if(battleinfo.id == 6520001){
			bool_world_boss=true;
		}else{
			bool_world_boss = false;
		}
	}
	
	/// <summary>
	/// The grid is rebuilt as all zeros for each battle before init_dang writes its entries, so no
	/// values carry over from an earlier battle.
	/// </summary>
	static void init_dang_map(){
		dang_map=new List<List<int>>();
		for(int i=0;i<14;i++){
			List<int> pf=new List<int>();
			for(int j=0;j<14;j++){
				pf.Add(0);
			}
			dang_map.Add(pf);
		}
		init_dang();
	}
	/// <summary>
	/// dang holds "row,col,value" entries separated by ';'; for example "2,3,5" sets dang_map[2][3]
	/// to 5. Strings of length 0 or 1 are skipped, and an index outside 0 to 13 throws.
	/// </summary>
	static void init_dang(){
		string dang=battleinfo.dang;
		print("init_dang="+dang);
		if(dang.Length>1){
			string[] pfarr=dang.Split(';');
			for(int i=0;i<pfarr.Length;i++){
				string[] onedange=pfarr[i].Split(',');
				dang_map[int.Parse(onedange[0])][int.Parse(onedange[1])]=int.Parse(onedange[2]);
			}
		}
	}
	
	/// <summary>
	/// Each ';'-separated entry of fb_zhangai holds three integers, passed in order to the Zhangai
	/// constructor; strings of length 0 or 1 leave the list empty.
	/// </summary>
	static void init_stone(){
		stone_arr=new List<Zhangai>();
		string fb_zhangai=battleinfo.fb_zhangai;
		print("++++++++++++init_stone="+fb_zhangai.Length+fb_zhangai);
		if(fb_zhangai.Length>1){
			string[] fbz=fb_zhangai.Split(';');
			for(int i=0;i<fbz.Length;i++){
				string[] fail=fbz[i].Split(',');
				stone_arr.Add(new Zhangai(int.Parse(fail[0]),int.Parse(fail[1]),int.Parse(fail[2])));
			}
		}
	}
	/// <summary>
	/// Same format as init_stone, but read from bossfb_zhangai into ice_arr.
	/// </summary>
	static void init_ice(){
		ice_arr=new List<Zhangai>();
		string fb_zhangai=battleinfo.bossfb_zhangai;
		if(fb_zhangai.Length>1){
			string[] fbz=fb_zhangai.Split(';');
			for(int i=0;i<fbz.Length;i++){
				string[] fail=fbz[i].Split(',');
				ice_arr.Add(new Zhangai(int.Parse(fail[0]),int.Parse(fail[1]),int.Parse(fail[2])));
			}
		}
	}
	/// <summary>
	/// Turns off ice_block_mode and tells EventPublisher listeners that the obstacle is gone.
	/// </summary>
	public static void clean_jiguan(){
		print("++++++++++++++++++++++++++++++clean_jiguan");
		ice_block_mode = false;
		EventPublisher.owner.publish(new EventData(boss_jiguan_cleaned,null));
	}
	public static void one_round_finishd(){
		fight.one_round_finishd();
	}
	
	
	public static void show_loading(){
		ModuleManager.loadModule("panel/Panel_loading_fight");
	}
	/// <summary>
	/// Panel_xiao's y offset depends on the aspect ratio. 1024x768 gives 1.33, which is at most
	/// 1.6, so it uses -480; 1136x640 gives 1.775, so it uses -568. btn_hand starts hidden to match
	/// auto_mode being false.
	/// </summary>
	public static void init(){
		TopuiManager.hide();
		UIManager.caijimode=false;
		Panel_fight=ModuleManager.loadModule("Panel_fight");
		fight = (Fight)Panel_fight.GetComponent("Fight");
		Panel_xiao=ModuleManager.loadModule("Panel_xiao");
		print ("Screen.height / Screen.width===="+(float)Screen.height/(float)Screen.width);
		if((float)Screen.height/(float)Screen.width<=1.6f){
			Panel_xiao.transform.localPosition=new Vector3(0,-480);
		}else{
			Panel_xiao.transform.localPosition=new Vector3(0,-568);
		}
		Panel_pets=ModuleManager.loadModule("Panel_pets");
		AnmCameraManager.enable(true);
		
		fp = (FightPets)Panel_pets.GetComponent("FightPets");
		
		
		SoundManager.playBGByID("snd/fight/bgm_game",true);
		UIEventListener.Get(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_close").gameObject).onClick=click_quit_alert;
		UIEventListener.Get(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_auto").gameObject).onClick=click_btn_auto;
		UIEventListener.Get(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_hand").gameObject).onClick=click_btn_hand;
		
		NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_hand").gameObject, false);
		
		TDGAMission.OnBegin(battleinfo.id + string.Empty); 
	}
	
	/// <summary>
	/// Removes itself on either event_quit_sure or event_quit_cancel, so it handles a single alert.
	/// Any other event name leaves it subscribed.
	/// </summary>
	public static void alert_result(EventBasic eb){
		EventData ed=eb as EventData;
		print ("+++++++++alert_result+++"+ed.eventname);
		if(ed.eventname== "event_quit_sure"){	
			OtherEvent.owner.OnPublish-=alert_result;
			click_btn_close();
		}else if(ed.eventname== "event_quit_cancel"){			
			OtherEvent.owner.OnPublish-=alert_result;
		}
	}
	
	/// <summary>
	/// Unsubscribing before subscribing keeps repeated clicks from stacking duplicate alert_result
	/// handlers.
	/// </summary>
	public static void click_quit_alert(GameObject go=null){
		OtherEvent.owner.OnPublish-=alert_result;	
		OtherEvent.owner.OnPublish+=alert_result;
		Alert.show_alert_quit(string.Empty,Error_tipInfo.getItem(1129).tips);
		
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	public static void init_drop_gold_arr(){
		// Splits 80% of money01, truncated, across all monsters. The first total_monster_num-1
		// amounts come from Random.Range(0, avg), whose integer maximum is exclusive. The last
		// amount comes from Range(tempsum, boss_money), capped at what is left. For example,
		// money01 1000 with 4 monsters gives boss_money 800 and avg 200; draws of 50, 120 and 30
		// sum to 200, so the last draw lies in [200, 800) and is capped at 600. The total never
		// exceeds boss_money. total_monster_num is at least 1 whenever zhenxing_id yields at least
		// one parsable id.
		drop_gold_arr=new List<int>();
		int tempsum=0;
		int boss_money=(int)(battleinfo.money01*0.8f);
		int averygg=(int)(boss_money/total_monster_num);
		for(int i=0;i<total_monster_num-1;i++){
			int one_money=UnityEngine.Random.Range (0,averygg);
			tempsum+=one_money;
			drop_gold_arr.Add(one_money);
			print("one_money="+one_money);
		}
		int lastmoney = boss_money - tempsum;
		int moneyrah = UnityEngine.Random.Range(tempsum, boss_money);
		if(moneyrah > lastmoney){
			moneyrah = lastmoney;
		}
		drop_gold_arr.Add(moneyrah);
		print(boss_money+"one_money last="+moneyrah);
	}
	
	
	
	/// <summary>
	/// Each enemy reports when its entry animation ends. Once every enemy of this wave has
	/// reported, the story panel is opened or event_juqing_finished is published straight away.
	/// </summary>
	public static void one_other_pet_walk_out_finished(){
		walk_out_pets_num++;
		print(this_round_pets_num+"one_other_pet_walk_out_finished++++++++++++++"+walk_out_pets_num);
		if(walk_out_pets_num==this_round_pets_num){
			print (need_show_juqing());
			if(need_show_juqing()){
				GameObject pa=ModuleManager.loadModule("panel/Panel_juqing");
				PanelJuQing pjq=(PanelJuQing)pa.GetComponent("PanelJuQing");
				pjq.init(battleinfo.story_id,false);
			}else{
				JuqingEvent.owner.publish(new EventData(event_juqing_finished,null));
			}
		}
	}
	
	public static bool have_juqing(){
		if(battleinfo.story_id>0){
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	/// True only when the battle has a story, this is the first wave, and SoManager holds 0 under
	/// the story id's key.
	/// </summary>
	public static bool need_show_juqing(){
		if(have_juqing()){
			if(fight_zhenxing_index==0&&SoManager.GetInt(battleinfo.story_id+string.Empty)==0){
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// 活着的
	/// </summary>
	/// <returns>The my next alive pet.</returns>
	/// <param name="type">Type.</param>
	public static int get_my_next_alive_pet_by_this_type(int type){
		// type is 1-based. The method returns the pet id that follows the last deployed index, or
		// 0 when none is left. For example, with index 1 and a list of 3 it returns element [2];
		// with index 2 it returns 0.
		int lastindex=fp.chuzhan_index_arr[type-1];
		print(lastindex+"+get_my_next_alive_pet_by_this_type+"+fp.all_my_fight_pets[type-1].Count);
		if(lastindex<fp.all_my_fight_pets[type-1].Count-1){
			return fp.all_my_fight_pets[type-1][lastindex+1];
		}else{
			return 0;
		}
	}
	
	public static void check_lose_battle(){
		fp.check_lose_battle();
	}
	public static void chuzhan_new_pet(int petid,int pos){
		fp.chuzhan_new_pet(petid,pos);
	}
	/// <summary>
	/// True while the current wave is below the last one.
	/// </summary>
	public static bool have_next_wave(){
		return fight_zhenxing_index < zhenxings.Count-1;
	}

	public static bool is_last_wave(){
		return fight_zhenxing_index == zhenxings.Count-1;
	}
	
	/// <summary>
	/// Advances to the next wave and reparses its enemies; on the last wave it does nothing.
	/// </summary>
	public static void init_next_wave(){
		if(have_next_wave()){
			fight_zhenxing_index++;
			init_pets();
		}
	}
	
	/// <summary>
	/// Parses the final wave the same way init_pets does, but into a new list, leaving the shared
	/// fields untouched.
	/// </summary>
	public static List<Pet_bfb> get_last_wave_pets(){
		ZhenxingInfo zhenxingLast = zhenxings[zhenxings.Count-1];
		List<Pet_bfb> this_other_battle_pets=new List<Pet_bfb>();
		string[] others=zhenxingLast.pet_id.Split(';');
		int otherslen=others.Length;
		for(int i=0;i<otherslen;i++){
			string[] others_one=others[i].Split(',');
			int id=int.Parse(others_one[0]);
			int lvl=int.Parse(others_one[1]);
			int lucky=1;
			if(others_one.Length>2)lucky=int.Parse(others_one[2]);
			this_other_battle_pets.Add(new Pet_bfb(id,lvl,lucky));
		}
		return this_other_battle_pets;
	}
	
	/// <summary>
	/// pet_id holds "id,lvl[,lucky]" entries separated by ';', and lucky defaults to 1. For
	/// example, "101,5;102,6,3" gives two enemies, the second with lucky 3. The wave counters are
	/// reset here. When pvp is set, the list is replaced by the player's own pet at the wave index.
	/// </summary>
	static void init_pets(){
        
		zhenxing=zhenxings[fight_zhenxing_index];
		other_battle_pets=new List<Pet_bfb> ();
		string[] others=zhenxing.pet_id.Split(';');
		int otherslen=others.Length;
		this_round_pets_num=otherslen;
		walk_out_pets_num=0;
		for(int i=0;i<otherslen;i++){
			string[] others_one=others[i].Split(',');
			int id=int.Parse(others_one[0]);
			int lvl=int.Parse(others_one[1]);
			int lucky=1;
			if(others_one.Length>2)lucky=int.Parse(others_one[2]);
			other_battle_pets.Add(new Pet_bfb(id,lvl,lucky));
		}
		if(pvp){
			other_battle_pets=new List<Pet_bfb> ();
			other_battle_pets.Add(new Pet_bfb(UserInfoManager.my_pets[fight_zhenxing_index].pet_id,UserInfoManager.my_pets[fight_zhenxing_index].data.pet_level,UserInfoManager.my_pets[fight_zhenxing_index].data.star));
		}
	}
	/// <summary>
	/// total_monster_num sums the enemy entries across all waves. For example, two waves with 3 and
	/// 2 entries give 5.
	/// </summary>
	static void init_zhenxing(){
		total_monster_num = 0;
		zhenxings=new List<ZhenxingInfo>();
		string[] zhenxingids=battleinfo.zhenxing_id.Split(',');
		for(int i=0;i<zhenxingids.Length;i++){
			ZhenxingInfo zxt=ZhenxingInfo.getItem(int.Parse(zhenxingids[i]));
			total_monster_num += zxt.pet_id.Split(';').Length;
			zhenxings.Add(zxt);
		}
	}
	
	/// <summary>
	/// numgoods
	/// </summary>
	/// <param name="one">One.</param>
	public static void get_one_drop(NumGoods one){
		// Drops are merged by item_id. A repeated id adds its count to the stored entry; a new id
		// stores the passed object itself, so later merges change that object.
		NumGoods numgod=get_one_drop_same(one.item_id);
		if(numgod!=null){
			numgod.item_num+=one.item_num;
		}else{
			get_drops_list.Add(one);
		}
	}
	public static NumGoods get_one_drop_same(int id){
		for(int i=0;i<get_drops_list.Count;i++){
			if(get_drops_list[i].item_id==id){
				return get_drops_list[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Flips auto_mode, shows only the button for the opposite state, then tells fight about the
	/// change.
	/// </summary>
	public static void click_btn_hand(GameObject go){
		auto_mode = !auto_mode;
		if(auto_mode){
			NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_auto").gameObject, false);
			NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_hand").gameObject, true);
		}else{
			NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_auto").gameObject, true);
			NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_hand").gameObject, false);			
		}
		fight.change_auto_mode();
	}
	/// <summary>
	/// Works only when SoManager holds 1 under "auto_lian". It flips the mode without changing
	/// which button is shown.
	/// </summary>
	public static void click_btn_auto_debug(GameObject go){
		if(SoManager.GetInt("auto_lian")==1){
			XinShouYinDaoManager.hide_yuan();
			auto_mode=!auto_mode;
			fight.change_auto_mode();
		}
	}
	
	/// <summary>
	/// Auto mode needs at least one star on this battle. Otherwise alert 1155 is shown and nothing
	/// changes.
	/// </summary>
	public static void click_btn_auto(GameObject go){
		XinShouYinDaoManager.hide_yuan();
		if(FubenManager.get_star_by_battleid(battleinfo.id) < 1){
			//弹框
			Alert.show(1155,"");
			return;
		}else{
			auto_mode = !auto_mode;
			if(auto_mode){
				NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_auto").gameObject, false);
				NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_hand").gameObject, true);
			}else{
				NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_auto").gameObject, true);
				NGUITools.SetActive(Panel_pets.transform.Find("mc_top").Find("toplan").Find("btn_hand").gameObject, false);			
			}
			fight.change_auto_mode();
		}
	}
	/// <summary>
	/// Unloads the panels, then returns to the chapter map when chap_id is below 10000, or to the
	/// main city otherwise (10000 itself also goes to the main city).
	/// </summary>
	public static void click_btn_close(GameObject go=null){
		MyPool.clearall();
		OtherEvent.owner.publish(new EventData("event_quit_fight",null));
		destroy();
		ModuleManager.unloadModule("Panel_fight");
		ModuleManager.unloadModule("Panel_xiao");
		ModuleManager.unloadModule("Panel_pets");
		Resources.UnloadUnusedAssets();
		if(battleinfo.chap_id < 10000){
			FubenManager.enter_fuben_map(battleinfo.chap_id,battleinfo.jingying);
		}else{
			TopuiManager.show();
			ZhuchengManager.init();
		}
	}
	
	/// <summary>
	/// Same teardown as click_btn_close, but it publishes no quit event and opens no next screen.
	/// </summary>
	public static void click_quit(GameObject go=null){
		MyPool.clearall();
		destroy();
		ModuleManager.unloadModule("Panel_fight");
		ModuleManager.unloadModule("Panel_xiao");
		ModuleManager.unloadModule("Panel_pets");
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Shows the top bar and main city, then unloads the empty loading panel.
	/// </summary>
	public static void show_home(){
		
		TopuiManager.show();
		ZhuchengManager.init();
		
		ModuleManager.unloadModule("Panel_loading_empty");
	}

	public static void destroy()
	{
	}
	
	public static Vector3 get_mc_step_bg_pos() {
		return fp.get_mc_step_bg_pos();
	}
	
	public static void OnClick(GameObject go) {
		fight.OnClick(go);
	}
	
	public static void OnRelease(GameObject go) {
		fight.OnRelease(go);
	}
	
	public static void OnDrag(GameObject go) {
		fight.OnDrag(go);
	}
	
	public static void hide_head_icon() {
		fp.hide_head_icon();
	}
	
	public static void hide_head_icon_one(int pos) {
		fp.hide_head_icon_one(pos);
	}
	
	public static void hide_kezhi() {
		fp.hide_kezhi();
	}
	
	public static void hide_combo() {
		fp.hide_combo();
	}
	
	public static void show_head_icon(I_J ij,int num){
		fp.show_head_icon(ij,num);
	}
	
	/// <summary>
	/// Ignored once finished_fight is set.
	/// </summary>
	public static void add_friut(I_J ij){
		if(finished_fight){
			return;
		}
		fp.add_friut(ij);
	}
	
	public static void update_hp(int dmg) {
		fp.update_hp(dmg);
	}
	
	public static void add_my_hp_by_skill(int bfb) {
		fp.add_my_hp_by_skill(bfb);
	}
	
	/// <summary>
	/// Counts the round and publishes round_lose to listeners.
	/// </summary>
	public static void make_a_round() {
		total_round++;
		EventPublisher.owner.publish(new EventData(round_lose,null));
	}
	
	public static void throw_friut(Vector3 start,int dmg,int type,int pos,int spd) {
		fp.throw_friut(start,dmg,type,pos,spd);
	}
	
	public static void pc_throw_friut(Vector3 start,int dmg,int type,int pos,int spd) {
		fp.pc_throw_friut(start,dmg,type,pos,spd);
	}
	
	/// <summary>
	/// Counts the death before forwarding it, so fp sees the updated dead_monster_index.
	/// </summary>
	public static void one_pet_dead() {
		dead_monster_index++;
		fp.one_pet_dead();
	}
	
	/// <summary>
	/// Subtracts damage from the boss and sends request 6002 only when hp crosses from above 0 to 0
	/// or less. For example, hp 50 hit for 80 goes to -30 and sends. Later hits only add to
	/// boss_get_dmg.
	/// </summary>
	public static void world_boss_be_attack(int dmg) {
		boss_get_dmg += dmg;
		int old=bossdata.hp;
		bossdata.hp -= dmg;
		if(old>0&&bossdata.hp<=0){
			PhpManager.request(new cmd_req_6002(LoginProcess.key_id, UserInfoManager.base_info.user_name, UserInfoManager.base_info.head, boss_get_dmg,fp.my_hp));
			boss_get_dmg = 0;
		}
		fp.update_boss_hp(bossdata);
	}
	
	/// <summary>
	/// In world boss mode, sends any damage gathered since the last request and then resets the
	/// total.
	/// </summary>
	public static void world_boss_be_attack_send_dmg() {
		if(bool_world_boss && boss_get_dmg > 0){
			PhpManager.request(new cmd_req_6002(LoginProcess.key_id, UserInfoManager.base_info.user_name, UserInfoManager.base_info.head, boss_get_dmg,fp.my_hp));
			boss_get_dmg = 0;
		}
	}
	
	public static void play_skill_anm(int skill_type) {
		if(finished_fight){
			return;
		}
		fp.play_skill_anm(skill_type);
	}
	
	public static void other_pets_gray(int type) {
		fp.other_pets_gray(type);
	}
	
	public static void fly_skill(Vector3 start,int index) {
		fp.fly_skill(start,index);
	}
	
	public static void fly_star(I_J ij,Vector3 start) {
		fp.fly_star(ij,start);
	}
	
	/// <summary>
	/// 获取
	/// </summary>
	/// <returns>The my pet.</returns>
	public static Transform get_my_pet(int pos_index) {
		return fp.get_my_pet(pos_index);
	}
	
	public static List<GameObject> get_all_alive_other_pet() {
		return fp.get_all_alive_other_pet();
	}
	
	public static List<GameObject>  get_all_alive_my_pet() {
		return fp.get_all_alive_my_pet();
	}
	
	/// <summary>
	/// Baozou mode sets hebing to 3 before forwarding to fp.
	/// </summary>
	public static void enter_baozou_mode() {
		baozou_mode = true;
		hebing = 3;
		fp.enter_baozou_mode();
	}
	
	/// <summary>
	/// Lowers the music and restores hebing to 6 before forwarding to fp.
	/// </summary>
	public static void stop_baozou() {
		SoundManager.lowMenuMusic();
		hebing = 6;
		baozou_mode = false;
		fp.stop_baozou();
	}
	/// <summary>
	/// Finds my pet by type.
	/// </summary>
	/// <returns>The my pet by type.</returns>
	/// <param name="type">Type 1-6.</param>
	public static Transform find_my_pet_by_type(int type) {		
		return fp.find_my_pet_by_type(type);
	}
}
