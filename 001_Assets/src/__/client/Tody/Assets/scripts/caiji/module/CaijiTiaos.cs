/*
 * Builds the collection screen's bottom row of five resource bars and the top tool drawer, and
 * reacts to events while a round is played. init_tiaos must be called first. It finds the UI
 * nodes, fills OneTiaoDatas from bag counts and CaijiData, creates the bars, and subscribes to
 * four event publishers, which OnDestroy unsubscribes. fly_star sends an icon toward a bar, and
 * each fly_finished event credits that bar through CaijiTiao.get_one and advances the tutorial
 * counter. Tool icons are built the first time the drawer opens; clicking one checks the bag,
 * applies the tool through CaijiManager and reports it with cmd_req_2007.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class CaijiTiaos : MonoBehaviour {

	CaijiData caijidata;

	Transform mc_bottom;
	Transform mc_top;
	Transform hecheng;
	Transform all_goods;
	Transform Panel_goods;
	
	/// <summary>
	/// Five entries, one per bar, in bar order; init_tiao reads them by position 0 to 4.
	/// </summary>
	public List<CaijiOneTiaoData> OneTiaoDatas=new List<CaijiOneTiaoData>();
	List<GameObject> tiaos = new List<GameObject>();
	
	/// <summary>
	/// Bar components in the same order as tiaos; getevent indexes this list with the flown item
	/// type minus 2.
	/// </summary>
	List<CaijiTiao> caijitiao_arr=new List<CaijiTiao>();
	
	GameObject txt_step;
	
	bool show_gongju=false;
	bool init_gongju_once=false;
	
	bool bool_yindao=false;
	/// <summary>
	/// Number of fly_finished events received; the third and the thirtieth trigger tutorial steps.
	/// </summary>
	int shouji_num=0;
	
	/// <summary>
	/// Maps a tool item id to the count passed to the purchase prompt, filled from the tool cost
	/// config in show_goods.
	/// </summary>
	Dictionary<int,int> item_need_good_arr = new Dictionary<int, int>();
	
	bool bool_yindao_tools=false;
	
	public void init_tiaos(CaijiData _caijidata){
		
		ModuleManager.hide_loading();
		
		caijidata=_caijidata;
		
		mc_bottom=transform.Find ("mc_bottom");
		mc_top=transform.Find("mc_top");
		Panel_goods = mc_top.Find("Panel_goods");
		all_goods=mc_top.Find("Panel_goods").Find("all_goods");
		hecheng=mc_bottom.Find("hecheng");
		txt_step=transform.Find("mc_top").Find("toplan").Find("txt_step").gameObject;
		
		// Must be filled before init_tiao, which passes OneTiaoDatas[i] to bar i; ids 2100002 to
		// 2100006 line up with bars tiao2 to tiao6 and with wupin02 to wupin06.
		OneTiaoDatas.Add(new CaijiOneTiaoData(0,BagManager.get_goods_num_by_id(2100002),caijidata.food1_level,caijidata.food1_step));
		OneTiaoDatas.Add(new CaijiOneTiaoData(1,BagManager.get_goods_num_by_id(2100003),caijidata.food2_level,caijidata.food2_step));
		OneTiaoDatas.Add(new CaijiOneTiaoData(2,BagManager.get_goods_num_by_id(2100004),caijidata.food3_level,caijidata.food3_step));
		OneTiaoDatas.Add(new CaijiOneTiaoData(3,BagManager.get_goods_num_by_id(2100005),caijidata.wood_level,caijidata.wood_step));
		OneTiaoDatas.Add(new CaijiOneTiaoData(4,BagManager.get_goods_num_by_id(2100006),caijidata.egg_level,caijidata.egg_step));
		
		init_tiao();

		EventPublisher.owner.OnPublish += getevent;	
		
		NGUITools.SetActive(mc_top.Find ("mc_di").gameObject,false);
		// Buttons stay masked until half a second after the screen opens.
		Invoke("hide_mask_btn",0.5f);
		
		GameObject btn_gongju=transform.Find("mc_top").Find("toplan").Find("gongju").gameObject;
		GameObject btn_help=transform.Find("mc_top").Find("toplan").Find("btn_help").gameObject;
		UIEventListener.Get(btn_gongju).onClick=click_gongju;
		UIEventListener.Get(btn_help).onClick=click_help;
		
		PayEvent.owner.OnPublish+=get_pay_event;
		
		NGUITools.SetActive(hecheng.Find ("yindao").gameObject,false);
		XinShouEvent.owner.OnPublish+=getevent_xinshou;
		OtherEvent.owner.OnPublish+=get_other_event;
		
		if(config.iphonetype==1){
			hecheng.localPosition=new Vector3(0,709,0);
		}
	}
	
	void click_help(GameObject go){
		ModuleManager.loadModule("panel/Panel_help_caiji");
	}
	/// <summary>
	/// Removes the four handlers added in init_tiaos so the shared publishers stop calling this
	/// component once it is destroyed.
	/// </summary>
	void OnDestroy(){
		EventPublisher.owner.OnPublish -= getevent;
		PayEvent.owner.OnPublish-=get_pay_event;
		XinShouEvent.owner.OnPublish-=getevent_xinshou;
		OtherEvent.owner.OnPublish-=get_other_event;
	}
	
	void get_other_event(EventBasic eb){
		EventData e = eb as EventData;
		// Any collection step hides and stops the tutorial hand started in getevent_xinshou.
		if(e.eventname=="event_caiji_one_step"){
			NGUITools.SetActive(hecheng.Find ("yindao").gameObject,false);
			iTween.Stop(hecheng.Find ("yindao").gameObject);
		}
	}
	
	public void getevent_xinshou(EventBasic eb){
		if(eb.eventname=="event_xinshou_finished"){
			EventData e=eb as EventData;
			int finished_id=(int)e.data;
			if(finished_id==4005118){
				bool_yindao=true;
				// The hand starts at x -103 and ping-pongs to -83 and back every 0.5 seconds;
				// bool_yindao arms the check on the thirtieth collection in getevent.
				hecheng.Find ("yindao").localPosition=new Vector3(-103,57,0);
				NGUITools.SetActive(hecheng.Find ("yindao").gameObject,true);
				iTween.MoveTo(hecheng.Find ("yindao").gameObject,iTween.Hash(
				"easetype",iTween.EaseType.linear
				,"time",0.5f
				,"x",hecheng.Find ("yindao").localPosition.x+20
				,"looptype",iTween.LoopType.pingPong
				));
			}else if(finished_id==4005119){
				Transform temp=transform.Find("mc_top").Find("toplan").Find("gongju");
				XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(temp.position),true);
				// Arms the tool tutorial: the next drawer opening circles tool 2110004, and the
				// next tool click completes it.
				bool_yindao_tools=true;
			}
		}
	}

	public void get_pay_event(EventBasic ev){
		if(ev.eventname=="event_pay_caiji_tools_succ"){
			EventData e=ev as EventData;
			NumGoods ng=e.data as NumGoods;
			
			// After a purchase the label shows the count carried by the event; after a use it
			// rereads the bag count instead.
			Transform temp=all_goods.Find("goods"+ng.item_id);
			UIUtil.showTxt(temp.Find("txt").gameObject,ng.item_num);
		}else if(ev.eventname=="event_user_caiji_tools_succ"){
			EventData e=ev as EventData;
			NumGoods ng=e.data as NumGoods;
			int num=BagManager.get_item_num(ng.item_id);
			
			Transform temp=all_goods.Find("goods"+ng.item_id);
			UIUtil.showTxt(temp.Find("txt").gameObject,num);
		}
	}
	
	void click_gongju(GameObject go=null){
		// Toggles the drawer; show_goods runs only on the first opening, so icons are not built
		// twice.
		if(!show_gongju){
			show_gongju=true;
			if(!init_gongju_once){
				init_gongju_once=true;
				show_goods();
			}
			if(bool_yindao_tools){
				Transform temp=all_goods.Find("goods"+2110004);
				XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(temp.position),true);
			}
			
			mc_top.Find ("mc_di").localPosition=new Vector3(0,-130,0);
			NGUITools.SetActive(Panel_goods.gameObject,true);
			NGUITools.SetActive(mc_top.Find ("mc_di").gameObject,true);
			
		}else{
			show_gongju=false;
			NGUITools.SetActive(Panel_goods.gameObject,false);
			NGUITools.SetActive(mc_top.Find ("mc_di").gameObject,false);
		}
	}
	
	void show_goods(){
		// The config string is a list of "id,count" entries separated by semicolons; each entry
		// becomes one icon and one item_need_good_arr entry.
		string[] temp = XiaohaoInfo.getItem(5006).xiaohao_cishu.Split(';');
		int len = temp.Length;
		int chang =5;
		int kuan=115;
		
		print("+++"+len);
		
		for(int i=0;i < len;i ++){
			string[] item_num = temp[i].Split(',');
			int item_id = System.Convert.ToInt32(item_num[0]);
			
			item_need_good_arr[item_id]=System.Convert.ToInt32(item_num[1]);
			
			int num=BagManager.get_goods_num_by_id(item_id);
			GameObject goods = BagManager.make_quality_icon(item_id,all_goods,2);
			// Icons step 115 units from x -230, so the first sits at -230 and the third at 0.
			goods.transform.localPosition = new Vector3(i * kuan-230 ,-120 , 0f);
			
			UIUtil.showTxt(goods.transform.Find ("txt").gameObject,num);
			
			UIEventListener.Get(goods).onClick = click_goods;
			// The name carries the item id; click_goods recovers it by dropping the five-letter
			// "goods" prefix, so "goods2110004" gives 2110004.
			goods.name="goods"+item_id;
			goods.AddComponent<UIDragScrollView>();
		}
	}
	
	void show_jiantou(){
		XinShouYinDaoManager.show(4005133);
		XinShouYinDaoManager.finish_yindao_new(4005133);
	}
	
	void click_goods(GameObject go){
		// During the tool tutorial the first click finishes it, schedules show_jiantou after 2.5
		// seconds and closes the drawer; the click is then still handled normally.
		if(bool_yindao_tools){
			bool_yindao_tools=false;
			XinShouYinDaoManager.hide_yuan();
			XinShouYinDaoManager.finish_yindao_new(4005119);
			Invoke("show_jiantou",2.5f);
			click_gongju();
		}
		int item_id = int.Parse(go.name.Substring(5));
		int num=BagManager.get_goods_num_by_id(item_id);
		
		print(num);

		// With none in the bag, opens the purchase prompt with the count configured for this tool
		// and stops.
		if(num<=0){
			PayManager.show_alert_money(7005,item_need_good_arr[item_id],item_id,3);
			return;
		}
		
		bool success=false;
		// The first two ids are checked with can_use_tools and open the tool animation panel with
		// type 9 or 10, which CaijiTool publishes when it finishes; the others are applied with
		// use_tools 1 to 6. An id not listed leaves success false and shows the alert.
		switch(item_id){
		case 2110001:	
			success=CaijiManager.can_use_tools(9);
			if(success){
			GameObject obj =ModuleManager.loadModule("panel/Panel_caiji_tool");
			CaijiTool chui =obj.GetComponent("CaijiTool") as CaijiTool;
			chui.init(9);
			}
			break;
		case 2110002:	
			success=CaijiManager.can_use_tools(10);
			if(success){
			GameObject obj =ModuleManager.loadModule("panel/Panel_caiji_tool");
			CaijiTool chui =obj.GetComponent("CaijiTool") as CaijiTool;
			chui.init(10);
			}
			break;	
		case 2110003:
			success=CaijiManager.use_tools(1);
			break;
		case 2110004:	
			success=CaijiManager.use_tools(2);
			break;
		case 2110005:	
			success=CaijiManager.use_tools(3);;
			break;
		case 2110006:	
			success=CaijiManager.use_tools(4);;
			break;	
		case 2110007:	
			success=CaijiManager.use_tools(5);;
			break;	
		case 2110008:	
			success=CaijiManager.use_tools(6);;
			break;		
		}
		if(success){
			// Only a successful use is reported to the server.
			PhpManager.request(new cmd_req_2007(LoginProcess.key_id,item_id));
		}else{
			Alert.show (1111,string.Empty);
		}
	}
	
	void hide_mask_btn(){
		XinShouYinDaoManager.show_hide_btn_mask(false);
	}
	
	void init_tiao(){

		// Bar i is named tiao(i+2) so fly_star can find it by item type, and it is paired with
		// hecheng's wupin0(i+2); bars step 122 units from x -245, so the third bar sits at -1.
		for(int i=0;i<5;i++){
			
			GameObject tiao = UIUtil.makeui("prefab/pre_one_caiji_tiao");
			tiao.transform.parent =mc_bottom;
			tiao.name = "tiao" + (i+2);
			tiaos.Add(tiao);
			tiao.transform.localScale=Vector3.one;
			
			if(config.iphonetype==1){
				tiao.transform.localPosition=new Vector3(-245+i*122,780,0);
			}else{
				tiao.transform.localPosition=new Vector3(-245+i*122,832,0);
			}
			
			CaijiTiao ct=tiao.GetComponent("CaijiTiao") as CaijiTiao;
			ct.init(OneTiaoDatas[i],hecheng.Find("wupin0"+(i+2)).gameObject);
			caijitiao_arr.Add(ct);
			
		}
		
	}
	
	public void showStep(int step){
		UIUtil.showTxt(txt_step,step);
		// Pops the label to 1.3 over 0.3 seconds, then the delayed second tween returns it to 1.
		iTween.ScaleTo(txt_step,iTween.Hash("x",1.3f,"y",1.3f,"time",0.3f,"islocal",true,"easeType",iTween.EaseType.easeOutCubic));
		iTween.ScaleTo(txt_step,iTween.Hash("x",1,"y",1,"time",0.3f,"islocal",true,"delay",0.3f,"easeType",iTween.EaseType.easeInCubic));
	}
	
	public void fly_star(IJ ij,Vector3 start){
		
		// Only types 2 to 8 fly; type 3 targets the bar named tiao3.
		if(ij.type>1 && ij.type <9){
			GameObject end = mc_bottom.Find("tiao"+ij.type).gameObject;
			
			GameObject fly = UIUtil.makeui("prefab/pre_one_fly_caiji");
			fly.transform.parent = CaijiManager.Panel_caiji_fly.transform.Find("mc_bottom");
			// Subtracting mc_bottom's local position turns start into coordinates under the fly
			// panel's own mc_bottom.
			fly.transform.localPosition =start-mc_bottom.transform.localPosition;
			fly.transform.localScale = Vector3.one;
			fly.transform.localEulerAngles=new Vector3(0,0,(float)MathUtil.randomInt(90,270));
			FlyStarCaiji fsj = fly.GetComponent("FlyStarCaiji") as FlyStarCaiji;
			fsj.init(end.transform.localPosition,ij.type,10,MathUtil.randomInt(400,700),true);
			fly.transform.Find("mc_star").localEulerAngles=new Vector3(0,0,180);
			// The star sprite is picked by type, so type 3 shows UI_item_1003.
			UIUtil.changeSprite(fly.transform.Find("mc_star").gameObject,"UI_item_100"+ij.type);
		}
	}
	
	//事件
	public void getevent(EventBasic ev){
		if(ev.eventname=="fly_finished"){
			shouji_num++;
			EventData e=ev as EventData;
			// The event data is the item type, so type 2 credits bar 0.
			caijitiao_arr[(int)e.data-2].get_one();
			// The third collection shows tutorial 4005118 after a 0.5 second button mask; the
			// thirtieth may show 4005119, but only once that first tutorial has finished.
			if(shouji_num==3){
				if(XinShouYinDaoManager.is_need_yindao_new(4005118)){
					XinShouYinDaoManager.show_hide_btn_mask(true);
					Invoke("yindao_4005118",0.5f);
				}				
			}else if(shouji_num==30&&bool_yindao){
				bool_yindao=false;
				if(UserInfoManager.base_info.user_level==3 && XinShouYinDaoManager.is_need_yindao_new(4005119)){
					//在某一级才触发
					XinShouYinDaoManager.show(4005119);
				}
			}
		}
	}
	
	void yindao_4005118(){
		XinShouYinDaoManager.show_hide_btn_mask(false);
		XinShouYinDaoManager.show(4005118);
		XinShouYinDaoManager.finish_yindao_new(4005118);
	}
}
