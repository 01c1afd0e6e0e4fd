/*
 * Builds the chapter map for normal (jingying 0) or elite (jingying 1) mode: a background, one
 * node per battle from FubenManager, a star chest in normal mode, and a bobbing marker. The number
 * of starred battles sets how far the map is open: nodes up to stars+1 are active and later ones
 * are grayed. The left and right buttons ask FubenManager for a neighbouring chapter, and
 * update_data rebuilds the nodes and slides the new background in from that side. init subscribes
 * to tutorial events; show_baoxiang subscribes to chest-claim events while the chest is unclaimed.
 * OnDestroy removes both subscriptions, and back navigation destroys the view and reopens either
 * the pet panels or the main town.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fuben:MonoBehaviour
{
	private int chap_id;//副本大章节id
	private int jingying;//是否精英
	private List<BattleInfo> info_list;//legend info 数据
	private int total_star;
	private int unlock_id;
	/// <summary>
	/// Id of the last open battle; it is filled while init_fuben builds the nodes and bounds which
	/// nodes can be clicked.
	/// </summary>
	private int next_will_fight;//下一个要打开的小副本
	private int last_id;
	
	//走来走去的动画
	private Transform walk_pet;
	private Transform mc_here;
	
	private Transform map_png; 
	private Transform mc_top;
	private Transform mc_hard_or_easy;
	private int win_fight_id;
	
	//能不能进入下一个大副本
	private bool can_goto_next_big_fuben;
	
	Transform mc_fuben;//小副本容器
	Transform mc_qizi;
	
	//用于控制bgmove
	private int left_right=0;
	
	private OneFubenStar current_fuben_star;
	
	
	private Vector3 v111=new Vector3(1f,1f,1f);
	
	//小旗子
	private GameObject qi_fight_to_star;
	
	
	private GameObject mc_baoxiang;
	
	private bool hardmode=false;
	private bool only_once_change_mode=false;
	private bool not_show_qizhi_anm=false;
	
	/// <summary>
	/// Starred-battle records in list order; their count sets how many nodes are open.
	/// </summary>
	private List<OneFubenStar>fubenStars;
	
	private FubenData fubendata;
	/// <summary>
	/// Order matters: fubenStars must be set before init_map, because init_fuben reads its count,
	/// and init_gameobject must run first so that mc_fuben and mc_here exist. The marker code
	/// further down relies on next_will_fight, which init_fuben fills.
	/// </summary>
	public void init(int _chap_id,int _jingying){
		
		chap_id=_chap_id;
		jingying=_jingying;
		hardmode=jingying==1;
		
		
		
		print("============init================================================="+FubenManager.fuben_jingying);
		
		left_right=0;
		
		fubendata=FubenManager.get_fuben_data_by_chap_id(chap_id,jingying);
		fubenStars=FubenManager.getFubenStars( chap_id, jingying);
		
		only_once_change_mode=false;
		init_gameobject();
		
		init_map();
		
		
		show_hard_or_easy();
		
		if(ShopManager.show_tuzi){
			ShopManager.show_tuzi=false;

			ModuleManager.loadModule("panel/Panel_tuzi");
			
		}
		
		ModuleManager.hide_loading();
		
		XinShouYinDaoManager.show_hide_btn_mask(true);
		
		// Input is masked for half a second after the map is built.
		Invoke("hide_mask_btn",0.5f);
		
		//		如果今日掉落物品点进来的，要显示该物品在哪儿打能掉
		if(FubenManager.which_battleid_drop_item!=0&&FubenManager.which_battleid_drop_item_id!=0){
			// Nodes are named by their battle id, so Find locates the battle that drops the chosen
			// item; the marker then shows that item's icon 80 units above and bobs 20 units up and
			// down.
			Transform mc_battleid=mc_fuben.transform.Find (""+FubenManager.which_battleid_drop_item);	
			if(mc_battleid!=null){
				mc_here.localPosition=mc_battleid.localPosition;
				GameObject game1=BagManager.make_quality_icon(FubenManager.which_battleid_drop_item_id,mc_here,1,true,false);
				game1.transform.localPosition=new Vector3(0f,80f,0f);
				
				
				iTween.MoveTo(mc_here.gameObject,iTween.Hash("easetype",iTween.EaseType.linear,"time",0.5f,"y",mc_here.localPosition.y+20,"looptype",iTween.LoopType.pingPong));
			}
		
		}else{
			
			//这里写死了15
			int jingyingnum=15;
			//如果全打完了，碟子则消失
			if(next_will_fight>0&&fubenStars.Count!=jingyingnum){
				
				Transform mc_battleid=mc_fuben.transform.Find (""+next_will_fight);	
				if(mc_battleid!=null){
					mc_here.localPosition=mc_battleid.localPosition;
					UIUtil.changeSprite(mc_here.Find("mc_here").gameObject,"ui_lanjiantou"); 
					
					iTween.MoveTo(mc_here.gameObject,iTween.Hash("easetype",iTween.EaseType.linear,"time",0.5f,"y",mc_here.localPosition.y+20,"looptype",iTween.LoopType.pingPong));
				}
				
				
			}else{
				//隐藏蓝色引导
				NGUITools.SetActive(mc_here.gameObject,false);
				
			}
			
		}
		
		//接受新手引导事件
		XinShouEvent.owner.OnPublish +=new XinShouEvent.PublishEventHander(getevent_xinshou);
		//主城主宠的消失
		OtherEvent.owner.publish(new EventData("event_hide_zhuye"));
		
	}
	
	public void OnDestroy(){
		
		//取消新手引导事件
		XinShouEvent.owner.OnPublish -=new XinShouEvent.PublishEventHander(getevent_xinshou);
		

		// Removing a handler that show_baoxiang never added does nothing, so this is harmless when
		// the chest was already claimed.
		OtherEvent.owner.OnPublish-=new OtherEvent.PublishEventHander(get_otherevent);


	}
	
	
	
	public void getevent_zhuye(EventBasic eb){
		
		
		
	
		
		
	}
	
	public void getevent_xinshou(EventBasic eb){
		// A direct-to-main event leaves the map through click_back; a finished tutorial step
		// 4005122 draws the guide circle over the mode toggle.
		if(eb.eventname=="event_show_zhuye_direct"){
			click_back();
			
		}else if(eb.eventname=="event_xinshou_finished"){
			
			EventData ed=eb as EventData;
			int yindaoid=(int)ed.data;
			switch(yindaoid){
			case 4005122:
				Vector3 gp=MathUtil.global_positon_to_yindao_localpostion(mc_hard_or_easy.position);
				XinShouYinDaoManager.show_yuan(gp,true,100,100);
				break;
				
			}
		}else{
			
		}
		
	}
	
	public void hide_mask_btn(){ 
		
		// Lifts the input mask set in init; it is reached through the delayed Invoke.
		XinShouYinDaoManager.show_hide_btn_mask(false);
		
		
	}
	
	
	//显示精英局
	public void show_hard_or_easy(){
		
		print("============================================================="+hardmode);
		
		// Exactly one of the "hard" and "easy" children is shown, matching hardmode.
		if(hardmode){
			
			NGUITools.SetActive(mc_hard_or_easy.Find ("hard").gameObject,true);
			NGUITools.SetActive(mc_hard_or_easy.Find ("easy").gameObject,false);
		}else{
			
			NGUITools.SetActive(mc_hard_or_easy.Find ("hard").gameObject,false);
			NGUITools.SetActive(mc_hard_or_easy.Find ("easy").gameObject,true);
			
		}
		
		
		
		
	}
	
	
	//初始化物件
	public void init_gameobject(){
		
		map_png=base.transform.Find("map_png"); 
		
		mc_here=map_png.Find("mc_here"); 
		// Parks the marker 5000 units up until init moves it onto a node.
		mc_here.localPosition=new Vector3(0f,5000f,0f);
		mc_top=base.transform.Find("mc_top");
		
		// The title colour differs between elite and normal mode.
		if(hardmode){
			//			变颜色
			UIUtil.changeColor(mc_top.Find("title").gameObject,new Color(175f/255f,25f/255f,240f/255f));
			
			
		}else{
			
			UIUtil.changeColor(mc_top.Find("title").gameObject,new Color(240f/255f,60f/255f,25f/255f));
			
		}
		
		
		mc_hard_or_easy=mc_top.Find("mc_hard_or_easy");
		
		//小旗子
		mc_qizi=UIUtil.makeEmptyIcon(map_png,"mc_qizi").transform;
		mc_fuben=UIUtil.makeEmptyIcon(map_png,"mc_fuben").transform;
		
		mc_qizi.localPosition=Vector3.zero;
		mc_fuben.localPosition=Vector3.zero;
		
		//返回按钮
		UIEventListener.Get(mc_top.Find("btn_back").gameObject).onClick=click_back;	
		
		
		//点击切换难度	
		UIEventListener.Get(mc_top.Find("btn_left").gameObject).onClick=click_left;
		UIEventListener.Get(mc_top.Find("btn_right").gameObject).onClick=click_right;
		
		UIEventListener.Get(mc_hard_or_easy.gameObject).onClick=click_hard_easy;	
		
		
		// These read FubenManager.fuben_chap_id, not chap_id. Chapter 1 hides the left button and
		// chapter normal_fuben_max hides the right one; because of the else-if, only the left
		// button is hidden when both limits are the same chapter.
		if(FubenManager.fuben_chap_id==1){
			
			NGUITools.SetActive(mc_top.Find ("btn_left").gameObject,false);
			
		}else if(FubenManager.fuben_chap_id==config.normal_fuben_max){
			
			
			NGUITools.SetActive(mc_top.Find ("btn_right").gameObject,false);
			
		}
		
	}
	
	
	public void click_hard_easy(GameObject go){
		//点击的时候影藏引导
		XinShouYinDaoManager.hide_yuan();
		
		// Mode switching is refused below user level 10, and also in normal chapter 1 until at
		// least 15 battles there carry stars.
		if(UserInfoManager.base_info.user_level<10){
			Alert.show(1123,"");
			
		}else if(chap_id==1&&jingying==0&&FubenManager.getFubenStars(chap_id, jingying).Count<15){
			Alert.show(1062,"");
		}
		else {
			// The mask stays up while change_bg_by_mode starts loading the other mode's map.
			XinShouYinDaoManager.show_hide_btn_mask(true);
			change_bg_by_mode();
		}
		
	}
	//初始化地图
	public void init_map(){
		
		//载入副本数据
		init_fuben_datas();
		
		// Node building relies on info_list loaded just before it and on fubenStars set in init.
		init_fuben();
		
		
		
		//		弱引导
		if(FubenManager.fuben_jingying==1){
			
		}
		
		
		//移动地图的引导
		init_bg();
		
		
		// Only on a map with no stars, and only while tutorial step 4005130 is still pending, a
		// guide circle is shown over node 6500001 after one second.
		if(fubenStars.Count==0&&XinShouYinDaoManager.is_need_yindao_new(4005130)){

			//显示移动副本图层的引导
			Invoke("show_yuan_4005130",1f);

			return;
			
		}
	
	}
	
	//4005130引导
	public void show_yuan_4005130(){
		print(UIManager.screen_height);
		
		
		Vector3 gp=new Vector3(-0.5f,-0.9f,0);
		
		// Guide positions are converted from world space with MathUtil; this one assumes a node
		// named 6500001 exists under mc_fuben.
		Vector3 ui_point=MathUtil.global_positon_to_yindao_localpostion(mc_fuben.Find(""+6500001).position);
		
		
		print("gp"+gp);
		print("v3"+ui_point);
		XinShouYinDaoManager.show_yuan(ui_point,true,100,100);
		
	}
	//4005130引导
	public void show_yuan_back(){
		
		Vector3 ui_point=MathUtil.global_positon_to_yindao_localpostion(mc_top.Find("btn_back").position);
		
		XinShouYinDaoManager.show_yuan(ui_point,true,100,100);
	}
	
	//指引
	public void show_yuan(){
		Vector3 ui_point=MathUtil.global_positon_to_yindao_localpostion(mc_hard_or_easy.position);
		XinShouYinDaoManager.show_yuan(ui_point,true,100,100);
	}
	
	
	//点击关卡后的父节点
	public void update_data(int _left_right){
		// Rebuild used after a chapter change: the flags and nodes are cleared, the data is
		// reloaded, the nodes are rebuilt, and the background slides in. It then turns off the
		// mask collider that click_left and click_right turned on, which lets input through again.
		left_right=_left_right;
		//小旗子垃圾回收
		clean_qizi();
		clean_small_fuben();
		
		init_fuben_datas();
		
		init_fuben();
		
		
		init_bg();
		
		//关闭遮罩的碰撞
		BoxCollider mask_box=(BoxCollider)base.transform.Find("bg_alpha_mask").GetComponent("BoxCollider");
		mask_box.enabled=false;
		
		
	}
	private void clean_qizi(){
		UIUtil.destroyChildren(mc_qizi); 
	}
	
	
	private void clean_small_fuben(){
		
		UIUtil.destroyChildren(mc_fuben);
		
	}
	
	
	public void init_gray_fuben(){
		
		
	}
	
	
	public void click_left(GameObject go){
		if(FubenManager.fuben_chap_id>1){
			// The selected id is reset to -1 before FubenManager switches to the previous chapter,
			// and the mask collider blocks input until update_data turns it off.
			FubenManager.current_select_id=-1;//切换副本时必须将选中的ID数清零
			
			//打开遮罩的碰撞
			BoxCollider mask_box=(BoxCollider)base.transform.Find("bg_alpha_mask").GetComponent("BoxCollider");
			mask_box.enabled=true;
			
			FubenManager.prev_big(FubenManager.fuben_chap_id-1);
		}
		
		
		
	}
	public void click_right(GameObject go=null){
		//为了新手引导加的能否进入下一个副本的标识
		
		
		bool temp=FubenManager.can_goto_next_chap(FubenManager.fuben_chap_id,FubenManager.fuben_jingying);
		
		//前一个副本没有打完的话就不能去下一个副本 
		if(temp==false){
			Alert.show(1128,"");
		
			
			
		}else{
		
		//前一个副本通关了，负责去下一个副本   
			if(FubenManager.fuben_chap_id<config.normal_fuben_max){
			FubenManager.current_select_id=-1;//切换副本时必须将选中的ID数清零
			
			//打开遮罩的碰撞
			BoxCollider mask_box=(BoxCollider)base.transform.Find("bg_alpha_mask").GetComponent("BoxCollider");
			mask_box.enabled=true;
			
			FubenManager.next_big(FubenManager.fuben_chap_id+1);
		}
		}
		
	}
	
	//载入数据
	private void init_fuben_datas(){
		
		
		// The list comes from FubenManager's current chapter and mode, not from the chap_id and
		// jingying fields.
		info_list=FubenManager.get_big_fuben_datas(FubenManager.fuben_chap_id,FubenManager.fuben_jingying);
		
	}
	
	
	
	//难度改变
	private void change_bg_by_mode(){ 
		BattleInfo info=info_list[0];
		
		int next_chap_id=1;
		
		// The loading screen shown here is hidden again by init once the new map is built.
		ModuleManager.show_loading();
		
		//切换到精英模式
		if(hardmode==false){
			
			//获得当前精英解锁副本
			next_chap_id=FubenManager.get_last_chap_id(1);//获取当前精英副本总数量
			
			FubenManager.enter_fuben_map(next_chap_id,1);
			
			//切换到普通模式
		}else{
			
			
			//获得当前普通解锁副本
			next_chap_id=FubenManager.get_last_chap_id(0);//获取当前普通副本总数量
			
			
			FubenManager.enter_fuben_map(next_chap_id,0);
			
		}
	}
	
	
	
	
	
	//初始化背景图片
	private void init_bg(){
		
		// info_list[0] provides the chapter name and map image, so the list must not be empty.
		BattleInfo info=info_list[0];
		
		//设置Xml文件里面的章节名称
		UIUtil.showTxt(mc_top.Find("txt_title").gameObject,info.chap_name);
		
		
		// With left_right = 1, the new background starts at x=640 and tweens to 0 while the old
		// texture tweens to -640. When the tween completes, bg_move_finished destroys the old
		// texture and calls init_fuben.
		if(left_right!=0){
			
			
			//背景图片
			Transform map_texture=map_png.Find("bg").Find ("Texture");
			
			//载入地图的背景图片
			Transform new_bg=UIUtil.load_bg(map_png.Find ("bg").gameObject,"resource_svn/res/fuben/map/"+info.map_id,-1);
			
			
			UITexture new_bg_texture=(UITexture)new_bg.GetComponent("UITexture");
			
			new_bg_texture.SetDimensions(640,1138);
			
			
			new_bg.gameObject.AddComponent<BoxCollider>();
			
			new_bg.transform.localPosition=new Vector3(left_right*640,568f,0);
			
			
			
			//移动地图    
			iTween.MoveTo(map_texture.gameObject,iTween.Hash("x",left_right*-1*640,"islocal",true,"oncomplete","bg_move_finished","oncompletetarget",this.gameObject,"oncompleteparams",map_texture.gameObject));
			iTween.MoveTo(new_bg.gameObject,iTween.Hash("x",0,"islocal",true));
			
			//调整碰撞体积
			BoxCollider box=(BoxCollider)new_bg.gameObject.GetComponent("BoxCollider");
			
			box.size=new Vector3(640f,1140f,0);
			
		}else{
			
			//载入地图的背景图片
			Transform new_bg=UIUtil.load_bg(map_png.Find ("bg").gameObject,"resource_svn/res/fuben/map/"+info.map_id,-1);
			
			
			UITexture new_bg_texture=(UITexture)new_bg.GetComponent("UITexture");
			// A plain rebuild places a 640x1140 background at x=0 with no tween.
			new_bg_texture.SetDimensions(640,1140);
			new_bg.localScale=Vector3.one;
			
			
			new_bg.gameObject.AddComponent<BoxCollider>();
			
			new_bg.transform.localPosition=new Vector3(left_right*640,568f,0);
			
			//调整碰撞体积
			BoxCollider box=(BoxCollider)new_bg.gameObject.GetComponent("BoxCollider");
			
			box.size=new Vector3(640f,1140f,0);
			
		}
		
		
		
		
	}
	
	
	
	//地图交换成功
	private void bg_move_finished(GameObject go){
		
		
		
		// go is the old background texture passed as oncompleteparams.
		Destroy(go);
		init_fuben();
		
	}
	
	
	
	//画成灰的底盘
	private void make_all_hui_di(){
		
		
		// Builds gray non-boss nodes for the normal-mode list of the current chapter, with no
		// click handlers or star display.
		List<BattleInfo> temp_info_list=FubenManager.get_big_fuben_datas(FubenManager.fuben_chap_id,0);
		
		int tempnum=temp_info_list.Count;
		
		for (int i=0;i<tempnum;i++){
			//解锁条件数据格式 0级（0,10）  1级 （10，100）
			
			//大关卡最后一个是boss, 不一样
			BattleInfo info=temp_info_list[i];
			
			if(info.boss_fb==0){
				string res="fuben/pre_fuben_small_level";
				
				GameObject fuben=UIUtil.makeui(res);
				fuben.transform.parent=mc_fuben.transform;
				
				string[] temp=info.axis.Split(","[0]);
				
				//添加id号  
				fuben.name=""+info.id;
				
				
				UIUtil.showTxt(fuben.transform.Find("Label").gameObject,(FubenManager.fuben_chap_id-1)*15+i+1);
				
				
				
				
				//放好座位
				fuben.transform.localPosition =new Vector3(int.Parse(temp[0]),int.Parse(temp[1]),0);
				
				fuben.transform.localScale=v111;
			}
			
			
			
		}
		
	} 
	
	
	
	//初始化地图上的小点
	private void init_fuben(){
		
		
		// canfight_size = starred count + 1, capped at the number of battles. With 15 battles and
		// 6 starred, nodes 0 to 6 are open, node 6 becomes next_will_fight and nodes 7 to 14 are
		// gray. With all 15 starred the cap keeps it at 15, and next_will_fight is the last
		// battle.
		int num=info_list.Count;
		
		//有多少个副本是打开的 ，从 0 开始后，
		int star_size=fubenStars.Count;
		
		//0 -14，代表能打的小的副本
		int canfight_size=star_size+1;
		if(canfight_size>num){
			canfight_size=num;
		}
		
		print(star_size+"yuan_di_num+="+canfight_size);
		
		for (int i=0;i<num;i++){
			
			//解锁条件数据格式 0级（0,10）  1级 （10，100）
			
			//大关卡最后一个是boss, 不一样
			
			print("init_fuben===="+i);
			BattleInfo info=info_list[i];
			last_id=info.id;
			string res="fuben/pre_fuben_small_level";
			
			
			//boss需要个性化
			if(info.boss_fb>0){
				res="fuben/pre_fuben_big_level";
				
			}
			
			
			
			
			GameObject fuben=UIUtil.makeui(res);
			fuben.transform.parent=mc_fuben.transform;
			
			
			// Labels count 15 per chapter: chapter 3 at index 0 shows 31.
			UIUtil.showTxt(fuben.transform.Find("Label").gameObject,(FubenManager.fuben_chap_id-1)*15+i+1);
			
			// axis is read as "x,y" in integer map coordinates.
			string[] temp=info.axis.Split(","[0]);
			
			//添加id号  
			fuben.name=""+info.id;
			
			
			
			//放好座位
			fuben.transform.localPosition =new Vector3(int.Parse(temp[0]),int.Parse(temp[1]),0);
			
			fuben.transform.localScale=Vector3.one;
			// Boss battles (boss_fb > 0) use the big prefab at 1.2 scale and a boss icon, which is
			// grayed when locked, instead of the light or gray base.
			if(info.boss_fb>0){
				fuben.transform.localScale=1.2f*Vector3.one;
				
			}
			
			
			UIEventListener.Get(fuben).onClick=click_one_fuben;
			
			
			//灰色底座处理
			bool is_gray=false;
			
			if(i>=canfight_size){
				is_gray=true;
			}
			
			if(i==canfight_size-1){
				next_will_fight=info.id;
			}
			
			if(info.boss_fb>0){
				
				UIUtil.load_icon(fuben,"resource_svn/res/fuben/icon/"+info_list[i].bossres_id,4,1f,is_gray);
				
			}else if(is_gray){
				
				//隐藏黄色底盘
				NGUITools.SetActive(fuben.transform.Find ("di_light").gameObject,false);
				
			}else{
				
				//隐藏灰色底盘
				NGUITools.SetActive(fuben.transform.Find ("di_gray").gameObject,false);
			}
			
			//显示星星	
			//如果 starsize大于所有遍历到的副本id  就显示小星星
			if(i<fubenStars.Count){
				
				
				// Stars above the battle's star count are hidden, so 2 stars hides star3 only;
				// values of 3 or more hide nothing.
				for (int j=fubenStars[i].star+1;j<4;j++){
					
					NGUITools.SetActive(fuben.transform.Find ("star"+j).gameObject,false);
					
					
					
					
				}
				
				
				
			}else{
				
				//				看不见的拿错星星和底图
				
				for (int j=1;j<4;j++){
					
					
					NGUITools.SetActive(fuben.transform.Find ("star"+j).gameObject,false);
					
					
				}
				// Battles without a star record lose their stars, base and label, including the
				// open next battle.
				NGUITools.SetActive(fuben.transform.Find ("di").gameObject,false);
				UIUtil.showTxt(fuben.transform.Find ("Label").gameObject,"");
				
			}
			
			
			
		}
		
		//贴宝箱
		show_baoxiang();
		
	}
	
	
	private void show_baoxiang(){
		
		//精英模式不要宝箱
		if(jingying==0){
			
			// The chest exists only in normal mode and only when row 10000+chap_id is present.
			BaoxiangInfo info=BaoxiangInfo.getItem(10000+chap_id);
			
			if(info!=null){
				
				string res="prefab/pre_one_fuben_baoxiang";
				
				GameObject baoxiang_object=UIUtil.makeui(res);
				mc_baoxiang=baoxiang_object;
				baoxiang_object.transform.parent=mc_fuben;//放到父路径下
				
				
				string[] temp=info.axis.Split(","[0]);
				int x=int.Parse(temp[0]);
				// The chest sits 20 units below its configured axis.
				int y=int.Parse(temp[1])-20;
				
				//增添id号码本章节
				baoxiang_object.name="baoxiang";
				
				
				baoxiang_object.transform.localPosition =new Vector3(x,y,0);
				
				
				//缩放
				baoxiang_object.transform.localScale=v111;
				
				
				
				UIEventListener.Get(baoxiang_object).onClick=click_baoxiang;
				
				//判断该宝箱的贴图
				GameObject baoxiang_icon=baoxiang_object.transform.Find("qi_anm").Find ("baoxiang").gameObject;
				
				//如果领取了，则显示领取
				if(fubendata.baoxiang==1){
					
					Animator ani=(Animator)baoxiang_object.transform.Find("qi_anm").GetComponent("Animator");
					UIUtil.changeSprite(baoxiang_icon,"baoxiang3");
					GameObject.Destroy(ani);
					
					//如果没有领取
				}else{
					
					// total_star is filled only here, and click_baoxiang passes it to the chest
					// popup.
					total_star=FubenManager.get_total_stars_in_chap(chap_id,jingying);
					
					
					if(total_star>=info.star_lingqu){
						
						UIUtil.changeSprite(baoxiang_icon,"baoxiang2");
					}else{
						
						UIUtil.changeSprite(baoxiang_icon,"baoxiang1");
						
					}
					
					//如果没有领取,不满足，发通知，接受宝箱成功提示
					
					OtherEvent.owner.OnPublish +=new OtherEvent.PublishEventHander(get_otherevent);
					
					
					
				}
				
				
			}
			
		}
		
	}
	
	
	//接受其他事件
	public void get_otherevent(EventBasic eb){
		
		EventData ed=eb as EventData;
		print("+++1"+ed.eventname);
		
		if(ed.eventname=="event_fuben_get_baoxiang_rewards"){
			print("+++1");
			// The sprite is swapped to the claimed look, and the handler removes itself so later
			// events are ignored.
			if(mc_baoxiang!=null){
				print("+++1");
				UIUtil.changeSprite(mc_baoxiang.transform.Find("qi_anm").Find("baoxiang").gameObject,"baoxiang3");
				OtherEvent.owner.OnPublish -=new OtherEvent.PublishEventHander(get_otherevent);
			}
			
			
		}
		
		
		
		
	}
	
	//点击宝箱
	private void click_baoxiang(GameObject go){
		
		
		// Once the chapter record is marked claimed, a click shows alert 1135 instead of the
		// popup.
		if(fubendata.baoxiang!=1){
			GameObject gameobject=ModuleManager.loadModule("panel/Panel_baoxiang");
			FubenBaoxiang lm=(FubenBaoxiang)gameobject.GetComponent("FubenBaoxiang");
			lm.init(total_star,chap_id);
			
		}else{
			
			
			Alert.show(1135,"");
		}
		
		
	}
	
	
	
	//点击小的  大的  弹出详细信息
	private void click_one_fuben(GameObject go){
		
		//判断 该副本是否开启
		int id=int.Parse(go.name);
		//约束不要点击未开启副本
		if(id<=next_will_fight){
			
			
			near_one(go);
		}
		
	}
	
	//点击上去
	private void near_one(GameObject go){
		XinShouYinDaoManager.hide_yuan();
		GameObject gameobject=ModuleManager.loadModule("Panel_fuben_next");
		
		FubenNext lm=(FubenNext)gameobject.GetComponent("FubenNext");
		
		// The node's name is its battle id, which the detail panel receives.
		lm.init(int.Parse(go.name));
		
		
	}
	
	
	
	//回到
	private void click_back(GameObject go=null){
		
		// The selected id is reset, the main-town and pet display events are published, and then
		// mask_small destroys the view.
		FubenManager.current_select_id=-1;//切换副本时必须将选中的ID数清零
		
		
		//关闭的时候影藏引导
		XinShouYinDaoManager.hide_yuan();
		SoundManager.playclickback();
		
		
		
		//主城主宠显示
		OtherEvent.owner.publish(new EventData("event_show_zhuye"));
		
		//宠物动画显示
		OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));
		
		//删除界面
		mask_small();
		
		
	}
	
	
	
	//tip满满消失
	private void mask_small(){
		
		print("+++");
		
		
		Destroy(base.gameObject);
		
		// With come_from 1 the three pet and equipment panels are shown again; any other value
		// rebuilds the main town through ZhuchengManager.init.
		if(FubenManager.come_from==1){
			//宠物信息模块
			ModuleManager.showmodule("Panel_pet_info");
			//宠物列表模块
			ModuleManager.showmodule("Panel_petlist");
			//装备
			ModuleManager.showmodule("Panel_zhuangbei");
		}else{
			
			print("+++++click_back  to home");
			ZhuchengManager.init();
		}
		
	}
	//进入前副本的场景
	private void load_map(){
		
	}
	
	
	
	
	
}
