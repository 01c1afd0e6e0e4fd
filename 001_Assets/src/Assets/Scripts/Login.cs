/*
 * Drives the login screen. Start caches the child panels, wires the NGUI click handlers,
 * subscribes to three publishers and asks xmlMng for the server list. When the list arrives, the
 * code builds the server picker, then either logs in automatically or slides in the quick-register
 * panel. Server replies come back through cmd_res, routed by command id. A successful register or
 * login stores the identity in LoginProcess and PlayerPrefs and shows the picker and enter button.
 * Enter loads the item XML, whose "all_xml_loaded_event" sends request 1006, and that reply starts
 * the game managers.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System.Collections.Generic;

public class Login : MonoBehaviour {

	/// <summary>
	/// Device id sent with requests 1001 and 1002, taken from PlayerPrefs or newly generated by
	/// make_guid; a new one is only saved once quick_login_succ stores the guid the server returns.
	/// </summary>
	private string guid;
	Transform mc_quick;
	Transform mc_reg_login;
	Transform btn_enter;
	Transform mc_area;
	Transform mc_loading;
	Transform mc_areas;
	/// <summary>
	/// Servers shown in the picker; the index in each row's name ("one_server"+i) is an index into
	/// this list, not into all_ip_list.
	/// </summary>
	List<Server_listInfo> ip_list;
	List<Server_listInfo> all_ip_list;
	/// <summary>
	/// Mirrors whether the mc_areas dropdown is shown; Start and click_area reset it to false
	/// together with hiding the dropdown.
	/// </summary>
	bool bool_show_area;
	/// <summary>
	/// Filled by res_1006 and handed to TopuiManager.init in finish_give_six_pets.
	/// </summary>
	UserData userdata;
	int test_click;
	
	void Start () {
		mc_reg_login=transform.Find("mc_reg_login");
		mc_quick=transform.Find("mc_quick");
		btn_enter=transform.Find("btn_enter");
		mc_area=transform.Find("mc_area");
		mc_loading=transform.Find("mc_loading");
		mc_areas=mc_area.Find("mc_areas");
		
		
		make_guid();
		UIEventListener.Get(mc_quick.Find("btn_reg_login").gameObject).onClick=click_reg_login;
		UIEventListener.Get(mc_quick.Find("btn_reg_quick").gameObject).onClick=click_reg_quick;
		UIEventListener.Get(transform.Find("btn_gonggao").gameObject).onClick=click_gonggao;
		
		UIEventListener.Get(mc_reg_login.Find("btn_login").gameObject).onClick=click_login;
		UIEventListener.Get(mc_reg_login.Find("btn_reg").gameObject).onClick=click_reg;
		UIEventListener.Get(mc_reg_login.Find("btn_back").gameObject).onClick=click_back;
		UIEventListener.Get(transform.Find("btn_reset").gameObject).onClick=click_reset;
		UIEventListener.Get(transform.Find("btn_test").gameObject).onClick=click_test;
		
		UIEventListener.Get(mc_area.Find("btn_change_area").gameObject).onClick=click_change_area;
		PhpManager.publisher.OnPublish += cmd_res;
		EventPublisher.owner.OnPublish+=getevent;
		bool_show_area=false;
		NGUITools.SetActive(mc_areas.gameObject,false);
		hide_loading();
		
		UIEventListener.Get(btn_enter.gameObject).onClick=click_enter;

		UIEventListener.Get(mc_reg_login.Find("txt_name").gameObject).onClick=click_name;
		UIEventListener.Get(mc_reg_login.Find("txt_pwd").gameObject).onClick=click_pwd;
		// Subscribed before load_server_list is called, so a loaded event raised during that call
		// still reaches the handler.
		OtherEvent.owner.OnPublish += getevent_server_list_loaded;
		xmlMng.init();
		xmlMng.load_server_list();		
		// The announcement button stays hidden until the announcement XML loads with its switch
		// on.
		NGUITools.SetActive(transform.Find("btn_gonggao").gameObject,false);
	}
	void OnDestroy(){
		PhpManager.publisher.OnPublish -= cmd_res;
		EventPublisher.owner.OnPublish-=getevent;
		OtherEvent.owner.OnPublish -= getevent_server_list_loaded;
	}
	
	/// <summary>
	/// Two-stage chain: the server-list event builds the picker, starts auto-login and then
	/// requests the announcement XML, whose own event is handled by the second branch.
	/// </summary>
	void getevent_server_list_loaded(EventBasic eb){
		EventData ed = eb as EventData;
		if(ed != null){
			if(ed.eventname=="event_server_list_xml_loaded"){
				print ("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++1+");
				all_ip_list=Server_listInfo.getItems();
				init_server_areas();
				auto_login_or_show_reg_panel();
				xmlMng.load_gonggao();
			}else if(ed.eventname=="event_gonggao_xml_loaded"){
				// Entry 301 carries the announcement; kaiguan 0 leaves the button hidden and skips
				// the popup.
				if(GonggaoInfo.getItem(301).kaiguan == 0){
					return;
				}
				NGUITools.SetActive(transform.Find("btn_gonggao").gameObject,true);
				int xuhao = SoManager.GetInt("gonggao_xuhao");
				
				// Pops the announcement only when its xuhao differs from the stored one and stores
				// the new value first, so each new number shows once per device; the button still
				// reopens it.
				if(xuhao != GonggaoInfo.getItem(301).xuhao){
					SoManager.SetInt("gonggao_xuhao",GonggaoInfo.getItem(301).xuhao);
					show_gonggao();
				}
			}
		}
	}
	
	void click_gonggao(GameObject go){
		show_gonggao();
	}
	
	void show_gonggao(){
		ModuleManager.loadModule("panel/Panel_gonggao");
	}
	
	void init_server_areas(){
		// With a channel set, only servers whose qudao matches are listed; an empty channel lists
		// every server.
		if(config.qudao_xiangxi != string.Empty){
			ip_list = new List<Server_listInfo>();
			for(int i=0;i<all_ip_list.Count;i++){
				if(all_ip_list[i].qudao == config.qudao_xiangxi){
					ip_list.Add(all_ip_list[i]);
				}
			}
		}else{
			ip_list = all_ip_list;
		}

		int nearst_serverId = PlayerPrefs.GetInt(LoginProcess.near_server_id);

		// A saved id is looked up with Server_listInfo.getItem, which does not apply the channel
		// filter; if nothing is found, the last filtered server is used instead.
		if(nearst_serverId != 0){
			config.ip_serverId = nearst_serverId;
			config.serverinfo = Server_listInfo.getItem(config.ip_serverId);
			if(config.serverinfo != null){
				config.ip = "http://" + config.serverinfo.ip;
			}else{
				config.serverinfo = ip_list[ip_list.Count - 1];
				config.ip_serverId = config.serverinfo.id;
				config.ip = "http://" + config.serverinfo.ip;
			}
		}else{
			// With no saved id, the last entry is the default, e.g. three servers give index 2.
			if(ip_list.Count > 0){
				config.serverinfo = ip_list[ip_list.Count - 1];
				config.ip_serverId = config.serverinfo.id;
				config.ip = "http://" + config.serverinfo.ip;
			}else{
				// With no server, an alert is shown and no rows are built, leaving
				// config.serverinfo unset.
				Alert.show_content("没有服务器可选",string.Empty);
				return;
			}
		}

		for(int i=0;i<ip_list.Count;i++){
			GameObject go = UIUtil.makeui("prefab/pre_one_server_area");
			go.name = "one_server"+i;
			go.transform.parent = mc_areas;
			go.transform.localScale = Vector3.one;
			// Rows stack upward 50 local units apart: row 0 at y 0, row 3 at y 150.
			go.transform.localPosition = new Vector3(0,i*50,0);
			UIUtil.showTxt(go.transform.Find("Label").gameObject,ip_list[i].name);
			UIEventListener.Get(go).onClick = click_area;
		}
	}

	void click_name(GameObject go){
		iTween.MoveTo(mc_reg_login.gameObject,iTween.Hash("y",150,"time",1,"islocal",true));
	}

	void click_pwd(GameObject go){
		iTween.MoveTo(mc_reg_login.gameObject,iTween.Hash("y",150,"time",1,"islocal",true));
	}

	void click_area(GameObject go){
		// "one_server" is 10 characters, so Substring(10) yields the row index, e.g. "one_server3"
		// gives 3.
		int area = int.Parse(go.name.Substring(10));
		config.ip = "http://" + ip_list[area].ip;
		config.ip_serverId = ip_list[area].id;
		config.serverinfo = ip_list[area];
		bool_show_area = false;
		NGUITools.SetActive(mc_areas.gameObject,false);
		UIUtil.showTxt(mc_area.Find("txt_current_server").gameObject,ip_list[area].name);
		// Saved so the next launch preselects this server through init_server_areas.
		PlayerPrefs.SetInt(LoginProcess.near_server_id,config.ip_serverId);

	}
	void auto_login_or_show_reg_panel(){
		// Checks run in order: a stored name and password send request 1003, otherwise a stored
		// guid longer than one character sends 1005, otherwise the quick panel slides in. Values
		// cleared by del_so are empty strings, so they fail every check.
		if(LoginProcess.isAlreadyReg()){
			print("----------------本地保存了账号和密码,开始自动登录");
			PhpManager.request(new cmd_req_1003(PlayerPrefs.GetString(LoginProcess.local_user_name),
			                                    PlayerPrefs.GetString(LoginProcess.local_user_pwd)));
		}else if(PlayerPrefs.GetString(LoginProcess.local_user_guid).Length > 1){
			LoginProcess.guid = PlayerPrefs.GetString(LoginProcess.local_user_guid);
			print("----------------本地保存了guid,开始自动登录" + LoginProcess.guid);
			PhpManager.request(new cmd_req_1005(LoginProcess.guid));
		}else{
			print("----------------本地无账号,初始登录界面");
			show_quick_panel();
		}
	}


	void show_area_and_enter(){
		NGUITools.SetActive(mc_area.gameObject,true);
		NGUITools.SetActive(btn_enter.gameObject,true);
		// Both login paths end here, so the current server id is saved on every successful login.
		PlayerPrefs.SetInt(LoginProcess.near_server_id,config.ip_serverId);
		print("config.ip="+config.ip);
		UIUtil.showTxt(mc_area.Find("txt_current_server").gameObject,config.serverinfo.name);

		// The picker and the enter button slide into place over one second.
		iTween.MoveTo(mc_area.gameObject,iTween.Hash("y",-263,"time",1,"islocal",true));
		iTween.MoveTo(btn_enter.gameObject,iTween.Hash("y",-407,"time",1,"islocal",true));
	}
	void hide_area_and_enter(){
		NGUITools.SetActive(mc_area.gameObject,false);
		NGUITools.SetActive(btn_enter.gameObject,false);
	}
	void make_guid(){
		guid = PlayerPrefs.GetString(LoginProcess.local_user_guid);
		
		// An empty result covers both a missing key and one cleared by del_so.
		if(guid == string.Empty){
			guid = System.Guid.NewGuid().ToString();
			print("=========guid==========" + guid);
		}
	}
	void hide_loading(){
		// The loading panel is parked off-screen at local y -740 rather than deactivated.
		mc_loading.transform.localPosition = new Vector3(0,-740,0);
	}
	void getevent(EventBasic ev){
		switch(ev.eventname){
		case "all_xml_loaded_event":
			print("-------all_xml_loaded_event----- xml");
			// key_id was set by the earlier login reply; the 1006 reply continues in res_1006.
			PhpManager.request(new cmd_req_1006(LoginProcess.key_id));
			break;
		}
	}

	void click_change_area(GameObject go){
		bool_show_area = !bool_show_area;
		NGUITools.SetActive(mc_area.Find("mc_areas").gameObject,bool_show_area);
	}

	void click_test(GameObject go){
	}
	void click_reset(GameObject go){
		// Reset works only when the channel is "XIN": it clears saved prefs, makes a new guid and
		// returns to the quick panel.
		if(config.qudao_xiangxi == "XIN"){
			LoginProcess.del_so();
			make_guid();
			show_quick_panel();
			hide_area_and_enter();
		}
	}

	void click_enter(GameObject go){
		GameObject loading = ModuleManager.loadModule("panel/Panel_loading_empty");
		UIUtil.changeColor(loading.transform.Find("pre_loading").Find("bg").gameObject,new Color(1,1,1,1));
		hide_area_and_enter();
		// The flow resumes when "all_xml_loaded_event" reaches getevent.
		xmlMng.load_items_xml();
	}


	void click_reg_login(GameObject go){
		print("++");
		iTween.MoveTo(mc_quick.gameObject,iTween.Hash("y",-800,"time",1,"islocal",true));
		iTween.MoveTo(mc_reg_login.gameObject,iTween.Hash("y",-156,"time",1,"islocal",true));
	}

	void click_reg_quick(GameObject go){
		print("================click_reg_quick==="+guid);
		ModuleManager.show_loading();
		PhpManager.request(new cmd_req_1002(guid));
		// The pressed button is hidden so the request cannot be sent twice while waiting.
		NGUITools.SetActive(go,false);
	}
	void cmd_res(CMD_RES_BASIC cmd){
		// Every PhpManager reply reaches this handler; ids not listed are ignored.
		switch(cmd.cmdid){
		case 1001:
			res_1001(cmd);
			break;
		case 1002:
			res_1002(cmd);
			break;
		case 1003:
			res_1003(cmd);
			break;
		case 1005:
			res_1005(cmd);
			break;
		case 1006:
			res_1006(cmd);
			break;
		case 1008:
			res_1008(cmd);
			break;
		}
	}

	
	void res_1001(CMD_RES_BASIC cmd){//reg
		ModuleManager.hide_loading();
		cmd_res_1001 cmdres = cmd as cmd_res_1001;
		UserBaseData data = cmdres.data;

		slow_login_succ(data);
	}
	/// <summary>
	/// Stores the reply's name and password so the next launch takes the 1003 path in
	/// auto_login_or_show_reg_panel.
	/// </summary>
	void slow_login_succ(UserBaseData data){
		LoginProcess.key_id = data.id;
		LoginProcess.guid = data.guid;
		PlayerPrefs.SetString(LoginProcess.local_user_name,data.name);
		PlayerPrefs.SetString(LoginProcess.local_user_pwd,data.pwd);
		LoginProcess.sex = data.sex;
		show_area_and_enter();
		
		hide_reg_panel();
	}
	void res_1002(CMD_RES_BASIC cmd){//quick reg
		cmd_res_1002 cmdres = cmd as cmd_res_1002;
		UserBaseData data = cmdres.data;
		
		quick_login_succ(data);
	}
	
	void res_1003(CMD_RES_BASIC cmd){//login
		cmd_res_1003 cmdres = cmd as cmd_res_1003;
		UserBaseData data = cmdres.data;
		
		slow_login_succ(data);
	}
	void res_1005(CMD_RES_BASIC cmd){//quick login
		cmd_res_1005 cmdres = cmd as cmd_res_1005;
		UserBaseData data = cmdres.data;
		
		quick_login_succ(data);

	}
	/// <summary>
	/// Saves the returned guid so the next launch takes the 1005 path; the guid from the reply
	/// replaces the local one.
	/// </summary>
	public void quick_login_succ(UserBaseData data){
		PlayerPrefs.SetString(LoginProcess.local_user_guid,data.guid);
		LoginProcess.guid = data.guid;
		LoginProcess.sex = data.sex;
		LoginProcess.key_id = data.id;
		
		ModuleManager.hide_loading();
		show_area_and_enter();
		hide_quick_panel();
		
	}
	
	void res_1006(CMD_RES_BASIC cmd){
		cmd_res_1006 cmdres = cmd as cmd_res_1006;
		userdata = cmdres.userdata;
		finish_give_six_pets();
	}
	void res_1008(CMD_RES_BASIC cmd){//give six pets
		finish_give_six_pets();
	}
	void finish_give_six_pets(){
		// Integer division: 74 battle entries give (74-14)/15 = 4, and 80 entries also give 4.
		config.normal_fuben_max = (BattleInfo.getItems().Count-14)/15;
		print(BattleInfo.getItems().Count + "config.normal_fuben_max=================" + config.normal_fuben_max);
		TimeManager.init();
		PhpManager.request(new cmd_req_1009(LoginProcess.key_id));
		MyPool.init();
		ModuleManager.loadModule("panel/Panel_yindao");
		ZhuchengManager.init();
		BagManager.init();
		
		TopuiManager.init(userdata);
		StartCoroutine(init_gongneng());
		PayManager.init();
		// The component is found by GameObject name. submitExtraData reads config.serverinfo,
		// which is set during server selection.
		GameSDK gsdk=(GameSDK)GameObject.Find("longtusdk").GetComponent("GameSDK");
		gsdk.submitExtraData();

	}

	/// <summary>
	/// StartCoroutine runs init_gongneng at once up to the yield, so the call happens before
	/// PayManager.init; the yield only ends the coroutine on the next frame.
	/// </summary>
	IEnumerator init_gongneng(){
		TopuiManager.init_gongneng();
		yield return 0;
	}

	/// <summary>
	/// Panels slide between local y -156 (on screen) and -800 (off screen) over one second.
	/// </summary>
	void show_quick_panel(){
		iTween.MoveTo(mc_quick.gameObject,iTween.Hash("y",-156,"time",1,"islocal",true));
	}
	void hide_quick_panel(){
		iTween.MoveTo(mc_quick.gameObject,iTween.Hash("y",-800,"time",1,"islocal",true));
	}
	void show_reg_panel(){
		iTween.MoveTo(mc_reg_login.gameObject,iTween.Hash("y",-156,"time",1,"islocal",true));
	}
	void hide_reg_panel(){
		iTween.MoveTo(mc_reg_login.gameObject,iTween.Hash("y",-800,"time",1,"islocal",true));
	}
	void destroy_this(){
		Destroy(gameObject);
	}
	void click_reg(GameObject go){
		print ("注册新用户");
		Transform panel=transform.Find("mc_reg_login");
		string txt_username=UIUtil.getTxt(panel.Find("txt_name").Find("Label").gameObject);
		string txt_password=UIUtil.getTxt(panel.Find("txt_pwd").Find("Label").gameObject);
		// The password is sent as its MD5 hash; request 1001 also carries the device guid, and the
		// reply goes to res_1001.
		string pwd=MD5.Md5Sum(txt_password);
		
		PhpManager.request(new cmd_req_1001(guid,txt_username,pwd));

	}
	void click_login(GameObject go = null){
		print("DateTime.Now.Millisecond;==="+System.DateTime.Now.Millisecond);
		// Hides the pressed login button while request 1003 is pending; the reply is handled in
		// res_1003.
		NGUITools.SetActive(go,false);
		
		Debug.Log("click_login");
		Transform panel=transform.Find("mc_reg_login");
		string txt_username=UIUtil.getTxt(panel.Find("txt_name").Find("Label").gameObject);
		string txt_password=UIUtil.getTxt(panel.Find("txt_pwd").Find("Label").gameObject);
		string pwd=MD5.Md5Sum(txt_password);
		
		PhpManager.request(new cmd_req_1003(txt_username,pwd));
		
	}
	
	/// <summary>
	/// Reverses click_reg_login: the quick panel comes back and the register/login panel slides
	/// away.
	/// </summary>
	void click_back(GameObject go){
		print ("click_login guid"+guid );
		iTween.MoveTo(transform.Find("mc_quick").gameObject,iTween.Hash("y",-156,"time",1,"islocal",true));
		iTween.MoveTo(transform.Find("mc_reg_login").gameObject,iTween.Hash("y",-800,"time",1,"islocal",true));
   	}
   
}
