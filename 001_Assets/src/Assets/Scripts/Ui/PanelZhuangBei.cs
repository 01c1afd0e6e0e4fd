/*
 * Shows an equipment item's detail panel. Depending on the mode index given to init, its main
 * button closes the panel, equips the item on the shown pet, or opens a lower section that walks
 * through the item's combine recipe or the dungeons that drop it. init resolves the child
 * transforms, fills the top section through showinfo and subscribes to two static publishers;
 * OnDestroy unsubscribes them. Opening a recipe ingredient pushes its id onto head_icon_id_list, a
 * breadcrumb with up to five highlighted slots, and clicking an earlier icon pops every entry
 * after it. When the current item itself is combined, the panel switches to equip mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelZhuangBei:MonoBehaviour{
	int item_id;
	int will_buy_id;
	Item_goodsInfo info;
	int show_type;
	int pos;
	Transform mc_first;
	Transform mc_second;
	Transform mc_third;
	Transform mc_next;
	Transform head_icon;
	GameObject btn_ok;
	GameObject btn_zhuangbeihecheng;
	List<GameObject> icon_bg_show_hide=new List<GameObject>();
	GameObject mc_zi_move_bg;
	/// <summary>
	/// Gold thresholds indexed by the item's scale minus one, clamped to the list range; for
	/// example scale 3 uses 2000 and scale 9 uses 4000.
	/// </summary>
	List<int> combine_need_gold = new List<int>(){500,1000,2000,3000,4000};
    /// <summary>
    /// Label for btn_ok indexed by show_type, so show_type must be 0 to 5; click_ok dispatches on
    /// the same indices.
    /// </summary>
    List<string> btn_names = new List<string>() { "确定", "装备", "获得途径", "确定", "合成", "合成公式" };
	/// <summary>
	/// Breadcrumb of item ids whose icons sit under head_icon, named "head"+id; the last entry is
	/// the item the lower section currently shows.
	/// </summary>
	List<int> head_icon_id_list=new List<int>();
	int chat_id;
	/// <summary>
	/// Set by show_huodetujin, and true only when at least one listed dungeon is playable.
	/// </summary>
	bool can_buy;

	GameObject yindao_fuben;
	/// <summary>
	/// Makes yindao_fuben hold the first dungeon button created by this panel instance, not the
	/// first one of each listing.
	/// </summary>
	bool bool_once=false;
	/// <summary>
	/// Must run before any click handler, because it resolves every transform the other methods
	/// use. Each handler is removed before it is added, so calling init again leaves a single
	/// subscription. The guide circle is placed over btn_ok when tutorial step 4005111 is pending
	/// or the go-to-dungeon guide flag is set.
	/// </summary>
	public void init(int id,int _show_type,int _pos){
		item_id=id;
		pos=_pos;
		show_type=_show_type;
		info=Item_goodsInfo.getItem(id);
		mc_first=transform.Find("mc_first");
		mc_next=transform.Find("mc_next");
		mc_second=mc_next.Find("mc_second");
		mc_third=mc_next.Find("mc_third");
		mc_zi_move_bg=mc_next.Find("mc_zi_move_bg").gameObject;
		GameObject mc_zi0=mc_next.Find("mc_zi0").gameObject;
		GameObject mc_zi1=mc_next.Find("mc_zi1").gameObject;
		GameObject mc_zi2=mc_next.Find("mc_zi2").gameObject;
		GameObject mc_zi3=mc_next.Find("mc_zi3").gameObject;
		GameObject mc_zi4=mc_next.Find("mc_zi4").gameObject;
		icon_bg_show_hide.Add(mc_zi0);
		icon_bg_show_hide.Add(mc_zi1);
		icon_bg_show_hide.Add(mc_zi2);
		icon_bg_show_hide.Add(mc_zi3);
		icon_bg_show_hide.Add(mc_zi4);
		head_icon=mc_next.Find("head_icon");
		btn_ok=mc_first.Find("btn_ok").gameObject;
		btn_zhuangbeihecheng=mc_second.Find("btn_zhuangbeihecheng").gameObject;
		UIUtil.showTxt(btn_ok.transform.Find("txt").gameObject,btn_names[show_type]);

		showinfo();

		EventPublisher.owner.OnPublish-=getevent;
		EventPublisher.owner.OnPublish+=getevent;
		XinShouEvent.owner.OnPublish-=getevent_xinshou;
		XinShouEvent.owner.OnPublish+=getevent_xinshou;
		
		if(XinShouYinDaoManager.is_need_yindao_new(4005111)){
			XinShouYinDaoManager.hide_yuan();
			XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(btn_ok.transform.position),true,100,100);

		}else if(XinShouYinDaoManager.bool_yingdao_goto_fuben){
			XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(btn_ok.transform.position),true,100,100);
		}

	}
	
	/// <summary>
	/// Closes the panel when the tutorial publisher sends the direct return to the main page.
	/// </summary>
	public void getevent_xinshou(EventBasic eb){

		if(eb.eventname=="event_show_zhuye_direct"){
			destroy();
			
		}
		
	}
	
	/// <summary>
	/// Detaches both handlers so the static publishers stop calling into a destroyed panel.
	/// </summary>
	void OnDestroy(){
		EventPublisher.owner.OnPublish-=getevent;
		XinShouEvent.owner.OnPublish-=getevent_xinshou;
		
	}
	/// <summary>
	/// If the combined id is this item, it slides the lower section away (y -800), restores the top
	/// section and turns btn_ok into the equip button (show_type 1). Otherwise it steps the
	/// breadcrumb back one level through click_back.
	/// </summary>
	void getevent(EventBasic eb){
		EventData ed = eb as EventData;
		if(ed!=null){
			if(ed.eventname=="event_combine_one_item"){
				print ("----------------合成了这个装备="+ed.data);
				if((int)ed.data==item_id){
					iTween.MoveTo(mc_next.gameObject,iTween.Hash("y",-800,"islocal",true));
					iTween.MoveTo(mc_first.gameObject,iTween.Hash("y",-78,"islocal",true));
					tweenManager.small_to_big(btn_ok);
					show_type=1;
					UIUtil.showTxt(btn_ok.transform.Find("txt").gameObject,btn_names[show_type]);
				}else{
					click_back();
				}
			}
		}
		
		
	}
	void showinfo(){
		BagManager.make_quality_icon(item_id,mc_first.Find("icon"),2,false,false);
		UIUtil.showTxt(mc_first.Find("txt_name").gameObject,info.name);
		UIUtil.showTxt(mc_first.Find("txt_info").gameObject,BagManager.get_final_tips(info));
		UIUtil.showTxt(mc_first.Find("txt_need_pet_lv").gameObject,"lv."+info.level_limit);

		UIEventListener.Get(btn_ok).onClick=click_ok;
		UIEventListener.Get(btn_zhuangbeihecheng).onClick=click_second_hecheng;
		Item_goodsInfo tmp_info=Item_goodsInfo.getItem(item_id);
		// Uses the same clamped scale lookup as click_second_hecheng and shows the result as the
		// cost text.
		int tmp_index=Mathf.Clamp(tmp_info.scale-1,0,combine_need_gold.Count-1);
		UIUtil.showTxt(mc_second.Find("txt_hecheng").gameObject,Error_tipInfo.getItem(1151).tips);
		UIUtil.showTxt(mc_second.Find("txt_tips").gameObject,combine_need_gold[tmp_index]);

		UIEventListener.Get(mc_third.Find("btn_back").gameObject).onClick=click_back;
		UIEventListener.Get(mc_third.Find("btn_buy").gameObject).onClick=click_buy;

		UIEventListener.Get(mc_first.Find("btn_close").gameObject).onClick=click_close;
	}
	/// <summary>
	/// Modes 0 and 3 close the panel, 1 equips (finishing tutorial step 4005111 first if it is
	/// pending), 2 lists drop sources, and 4 and 5 show the recipe.
	/// </summary>
	void click_ok(GameObject btn){
		XinShouYinDaoManager.hide_yuan();
		if(show_type==0){
			click_close();
		}else if(show_type==1){
        if (XinShouYinDaoManager.is_need_yindao_new(4005111))
{
	          XinShouYinDaoManager.finish_yindao_new(4005111);
			XinShouYinDaoManager.hide_yuan();
}
			click_zhuangbei();
		}else if(show_type==2){
			click_huodetujin();
		}else if(show_type==3){
			click_close();
		}else if(show_type==4){
			click_hecheng();
		}else if(show_type==5){
			click_gongshi();
		}
	}
	
	void click_close(GameObject btn=null){
		destroy();
	}
	void destroy(){
		Destroy(this.gameObject);
	}

	/// <summary>
	/// The root item joins the breadcrumb only once. The lower section then slides into view (y
	/// -96) and the top section moves up (y 252).
	/// </summary>
	void click_gongshi(){
		if(head_icon_id_list.IndexOf(item_id)<0){
			show_gongshi(item_id);
			show_gongshi_head_icon(item_id);
		}

		iTween.MoveTo(mc_next.gameObject,iTween.Hash("y",-96,"islocal",true));
		iTween.MoveTo(mc_first.gameObject,iTween.Hash("y",252,"islocal",true));
	}
	/// <summary>
	/// Same slide as click_gongshi, but the root item's drop list is shown instead of its recipe.
	/// </summary>
	void click_huodetujin(){
		if(head_icon_id_list.IndexOf(item_id)<0){
			show_huodetujin(item_id);
			show_gongshi_head_icon(item_id);
		}
		iTween.MoveTo(mc_next.gameObject,iTween.Hash("y",-96,"islocal",true));
		iTween.MoveTo(mc_first.gameObject,iTween.Hash("y",252,"islocal",true));
	}
	void click_hecheng(){
		if(head_icon_id_list.IndexOf(item_id)<0){
			show_gongshi(item_id);
			show_gongshi_head_icon(item_id);
		}

		iTween.MoveTo(mc_next.gameObject,iTween.Hash("y",-96,"islocal",true));
		iTween.MoveTo(mc_first.gameObject,iTween.Hash("y",252,"islocal",true));
	}

	/// <summary>
	/// Sends request 4001 with the login key, the pet key, the item id and the slot pos, then
	/// closes. It does nothing if no pet is shown or the panel is not in equip mode.
	/// </summary>
	void click_zhuangbei(){//装备
		if(PetManager.current_show_pet_key_id>0 && show_type==1){
			cmd_req_4001 tmpcmd=new cmd_req_4001(LoginProcess.key_id,PetManager.current_show_pet_key_id,item_id,pos);
			PhpManager.request(tmpcmd);
			destroy();
		}
	}
	/// <summary>
	/// Opens the buy dialog for will_buy_id, the item last shown by show_huodetujin. Alert 1160
	/// appears when none of its dungeons was playable.
	/// </summary>
	void click_buy(GameObject btn=null){
		if(can_buy){
			GameObject buyitem_alert=ModuleManager.loadModule("panel/Panel_alert_buy_item");
			PanelBuyItem buy_item_info=buyitem_alert.GetComponent<PanelBuyItem>();
			buy_item_info.init(will_buy_id);
		}else{
			Alert.show(1160,string.Empty);
		}
	}
	/// <summary>
	/// Needs at least two breadcrumb entries. Clicking the second-to-last icon pops the last entry
	/// and redraws the item before it.
	/// </summary>
	void click_back(GameObject btn=null){
		if(head_icon_id_list.Count>1){
			click_head_icon(head_icon.Find("head"+head_icon_id_list[head_icon_id_list.Count-2]).gameObject);
			show_head_icon_bg();
		}

	}

	/// <summary>
	/// Places the new icon below the existing ones at y = -(childCount-1)*100, so the first icon
	/// sits at 0 and the second at -100. It then appends the id and refreshes the slots.
	/// </summary>
	void show_gongshi_head_icon(int tmp_item_id){
		GameObject go_tmp=BagManager.make_quality_icon(tmp_item_id,head_icon,1,false,false);
		go_tmp.name="head"+tmp_item_id;
		go_tmp.transform.localPosition=new Vector3(0,-(head_icon.childCount-1)*100,0);
		UIEventListener.Get(go_tmp).onClick=click_head_icon;
		
		head_icon_id_list.Add(tmp_item_id);
		
		show_head_icon_bg();
	}
	
	/// <summary>
	/// Enables one background slot for each breadcrumb entry, up to five, and moves the selection
	/// marker onto the last enabled slot. Entries beyond five get no slot.
	/// </summary>
	void show_head_icon_bg(){
		for(int i=0;i<5;i++){
			if( i<head_icon_id_list.Count){
				print (i+"head_icon_id_list.Count"+head_icon_id_list.Count);
				NGUITools.SetActive(icon_bg_show_hide[i],true);
				mc_zi_move_bg.transform.localPosition=icon_bg_show_hide[i].transform.localPosition;
			}else{
				
				NGUITools.SetActive(icon_bg_show_hide[i],false);
			}
		}
		
		
	}
	/// <summary>
	/// Reads the id after the four-character "head" prefix. Clicking the last entry does nothing.
	/// Otherwise every later entry is destroyed and removed: with [10,20,30], clicking 20 gives
	/// tmpindex 2 and pops 30. The item then shows its drop list if its compose string is empty, or
	/// its recipe if not.
	/// </summary>
	void click_head_icon(GameObject one){
		int tmp_id=int.Parse(one.name.Substring(4));
		if(tmp_id!=head_icon_id_list[head_icon_id_list.Count-1]){
			
			int tmpindex=head_icon_id_list.IndexOf(tmp_id)+1;
			while(head_icon_id_list.Count>tmpindex){
				Destroy(head_icon.Find("head"+head_icon_id_list[head_icon_id_list.Count-1]).gameObject);
				head_icon_id_list.RemoveAt(head_icon_id_list.Count-1);
			}
		}else{
			return;
		}
		
		Item_goodsInfo tmp_info=Item_goodsInfo.getItem(tmp_id);
		if(tmp_info.compose==string.Empty){
			show_huodetujin(tmp_id);
		}else{
			show_gongshi(tmp_id);
		}
		
		show_head_icon_bg();
	}
	/// <summary>
	/// The compose string is "id,count;id,count...". Each ingredient gets an icon at x 0 and an
	/// arrow at x 60, both named "small_"+id, in rows 100 apart, with the count text green when the
	/// bag holds enough. The container is shifted by -50 per ingredient to centre it: three
	/// ingredients give rows at 0, 100 and 200 and a container at -150.
	/// </summary>
	void show_gongshi(int tmp_item_id){
		NGUITools.SetActive(mc_second.gameObject,true);
		NGUITools.SetActive(mc_third.gameObject,false);
		Transform small_icon=mc_second.Find("small_icon");
		Transform tmpicon=mc_second.Find("icon");
		UIUtil.destroyChildren(tmpicon);
		BagManager.make_quality_icon(tmp_item_id,tmpicon,2,false,false);
		Item_goodsInfo tmp_info=Item_goodsInfo.getItem(tmp_item_id);
		UIUtil.showTxt(mc_second.Find("txt_name").gameObject,tmp_info.name);
		string[] tmp_compose=tmp_info.compose.Split(new char[]{';'});
		print (tmp_info.compose+"-------v---show_gongshi-"+tmp_compose.Length);
		int tmpjiange=100;
		UIUtil.destroyChildren(small_icon);
		UIUtil.changeSprite(mc_second.Find("mc123").gameObject,"xiantiao"+tmp_compose.Length);
		for(int i=0;i<tmp_compose.Length;i++){
			string[] jiantou_string=tmp_compose[i].Split(new char[]{','});
			int sm_id=int.Parse(jiantou_string[0]);
			int sm_num=int.Parse(jiantou_string[1]);
			print (sm_id+"_"+sm_num);
			GameObject go_tmp=BagManager.make_quality_icon(sm_id,small_icon,1,false,false);
			GameObject jiantou=UIUtil.makeui("prefab/pre_one_huodetujin_jiantou");
			jiantou.name="small_"+sm_id;
			jiantou.transform.parent=small_icon;
			jiantou.transform.localPosition=new Vector3(60,i*tmpjiange,0);
			jiantou.transform.localScale=Vector3.one;
			UIEventListener.Get(jiantou).onClick=click_small_icon;
			
			
			go_tmp.name="small_"+sm_id;
			OneIcon tmpone=go_tmp.GetComponent<OneIcon>();
			int bag_num=BagManager.get_item_num(sm_id);
			tmpone.id=sm_id;
			tmpone.hecheng_need_num=sm_num;
				if(bag_num>=sm_num){
					tmpone.show_txt(bag_num+"/"+sm_num,Color.green);
				}else{
					tmpone.show_txt(bag_num+"/"+sm_num,Color.red);
				}
			
			UIEventListener.Get(go_tmp).onClick=click_small_icon;
			go_tmp.transform.localPosition=new Vector3(0,i*tmpjiange,0);
		}
		small_icon.localPosition=new Vector3(small_icon.localPosition.x,-tmpjiange/2*tmp_compose.Length,0);
		
	}
	
	/// <summary>
	/// Reads the id after the six-character "small_" prefix, shows that item's drop list or recipe,
	/// then pushes the id onto the breadcrumb.
	/// </summary>
	void click_small_icon(GameObject one){//比如 小的771 显示合成
		int tmp_id=int.Parse(one.name.Substring(6));
		Item_goodsInfo tmpinfo=Item_goodsInfo.getItem(tmp_id);
		print ("+click_small_icon++++"+tmp_id);
		if(tmpinfo.compose==string.Empty){//合成工式为空的话显示获得途径
			show_huodetujin(tmp_id);
			show_gongshi_head_icon(tmp_id);
		}else{
			print ("+====++++"+tmp_id);
			show_gongshi(tmp_id);
			show_gongshi_head_icon(tmp_id);
			
		}
	}
	/// <summary>
	/// Swaps the recipe section for the drop section at the same position. The buy button appears
	/// only when buy_cishu is above 0, and the back button then moves left to make room.
	/// </summary>
	void show_huodetujin(int tmp_id){
		can_buy=false;
		print ("显示获得途径--------------哪些副本d掉落:"+tmp_id);
		NGUITools.SetActive(mc_second.gameObject,false);
		NGUITools.SetActive(mc_third.gameObject,true);
		Item_goodsInfo itemInfo = Item_goodsInfo.getItem(tmp_id);
		if(itemInfo.buy_cishu>0){
			NGUITools.SetActive(mc_third.transform.Find("btn_buy").gameObject,true);
			mc_third.transform.Find("btn_back").localPosition=new Vector3(-50,-310);

		}else{
			NGUITools.SetActive(mc_third.transform.Find("btn_buy").gameObject,false);
			mc_third.transform.Find("btn_back").localPosition=new Vector3(50,-310);


		}
		mc_third.localPosition=mc_second.localPosition;
		// Tells FubenManager which item the player is looking for before the dungeon list is
		// built.
		FubenManager.which_battleid_drop_item_id=tmp_id;//去副本掉落的
		will_buy_id=tmp_id;
		UIUtil.showTxt(mc_third.Find("txt_name").gameObject,Item_goodsInfo.getItem(tmp_id).name);
		List<BattleInfo> battle_list=BattleInfo.getItems();
		int battle_num=battle_list.Count;
		int index=0;
		UIUtil.destroyChildren(mc_third.Find("fubens"));
		for(int i=0;i<battle_num;i++){
			int haveid=FubenManager.is_drop_this_item(battle_list[i],tmp_id);
			if(haveid>0 ){
				BattleInfo chapter_info=battle_list[i];

				GameObject tmp_btn=UIUtil.makeui("prefab/pre_one_huodetujin");
				tmp_btn.name=chapter_info.chap_id+"_"+chapter_info.id;
				if(FubenManager.can_play_this_battle(chapter_info.chap_id,chapter_info.id)){

					NGUITools.SetActive(tmp_btn.transform.Find("lock").gameObject,false);
					can_buy=true;//至少有一个副本可以去打 就可以购买啊
				}
				tmp_btn.transform.parent=mc_third.Find("fubens");
				tmp_btn.transform.localScale=Vector3.one;
				// Each matching dungeon is listed 85 units below the previous one, and the lock is
				// hidden for playable ones. After the third match the listing stops and the guide
				// is scheduled one second later; with fewer than three matches no guide is
				// scheduled.
				tmp_btn.transform.localPosition=new Vector3(0,-index*85-10);
				
				string tmp_name=chapter_info.fb_name;
				UIUtil.showTxt(tmp_btn.transform.Find("txt_big").gameObject,tmp_name);
				UIEventListener.Get(tmp_btn).onClick=click_one_fuben;
				if(bool_once==false){
					print ("+++++bool_once+++");
					bool_once=true;
					yindao_fuben=tmp_btn;
				}
				index++;
				if(index==3){
					Invoke("show_yindao_goto_fuben",1);
					return;
				}
			}
		}

	}

	/// <summary>
	/// Shows the guide circle over the first dungeon button and clears the global flag, so the
	/// guide appears only once.
	/// </summary>
	void show_yindao_goto_fuben(){
		if(yindao_fuben!=null&&XinShouYinDaoManager.bool_yingdao_goto_fuben){
			XinShouYinDaoManager.bool_yingdao_goto_fuben=false;
			XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(yindao_fuben.transform.position),true,100,100);
		}
	}
	/// <summary>
	/// The button name encodes "chapter_battle". It cancels the pending guide. An unplayable battle
	/// clears the drop target and shows alert 1113. Otherwise three panels are hidden and the
	/// chapter map is entered with the battle's jingying value.
	/// </summary>
	void click_one_fuben(GameObject go){
		XinShouYinDaoManager.bool_yingdao_goto_fuben=false;
		CancelInvoke("show_yindao_goto_fuben");
		XinShouYinDaoManager.hide_yuan();
		print ("====click_one_fuben=");
		chat_id=int.Parse(go.name.Split(new char[]{'_'})[0]);
		int battle_id=int.Parse(go.name.Split(new char[]{'_'})[1]);

		if(FubenManager.can_play_this_battle(chat_id,battle_id)==false){
			FubenManager.which_battleid_drop_item_id=0;
			Alert.show(1113,string.Empty);
			return;
		}
		ModuleManager.hidemodule("Panel_pet_info");
		ModuleManager.hidemodule("Panel_petlist");
		ModuleManager.hidemodule("Panel_zhuangbei");
		FubenManager.init(1);
		BattleInfo battleInfo=BattleInfo.getItem(battle_id);
		FubenManager.which_battleid_drop_item=battleInfo.id;
		FubenManager.enter_fuben_map(chat_id,battleInfo.jingying);

	}
	/// <summary>
	/// Enters the map of the chat_id stored by click_one_fuben, passing 0 as the second argument.
	/// </summary>
	void mask_small(EventBasic eb){
		FubenManager.init(1);
		FubenManager.enter_fuben_map(chat_id,0);
	}

	/// <summary>
	/// Combines the last breadcrumb item. This needs a combinable count above zero and gold
	/// strictly above the clamped threshold; scale 2, for example, needs more than 1000. Otherwise
	/// it shows an alert.
	/// </summary>
	void click_second_hecheng(GameObject go){
		int need_id=head_icon_id_list[head_icon_id_list.Count-1];
		if(BagManager.get_can_combine_num(need_id)>0){
			Item_goodsInfo tmp_info=Item_goodsInfo.getItem(need_id);
			int tmp_index=tmp_info.scale-1;
			if(tmp_index<0){
				tmp_index=0;
			}else if(tmp_index>=combine_need_gold.Count){
				tmp_index=combine_need_gold.Count-1;
			}
			if(	UserInfoManager.base_info.gold>combine_need_gold[tmp_index]){
				PhpManager.request(new cmd_req_4002(LoginProcess.key_id,need_id));
				
			}else{
				Alert.show_alert_use_zhaocaimao(string.Empty,Error_tipInfo.getItem(1150).tips);
			}
			
		}else{
			Alert.show(1001,"没有足够的材料来合成该物品");
		}

	}
	
}
