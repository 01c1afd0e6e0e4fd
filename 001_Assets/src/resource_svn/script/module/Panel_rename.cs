/*
 * Rename panel: shows the current user name, keeps it to five characters, and sends request 7005
 * with the new name; the 7005 response closes the panel. While the guide check for 4005107 is
 * pending, cancel and the cost text are hidden and request 7004 is sent, and mc_loading spins
 * until the 7004 reply fills in a name. btn_touzi sends 7004 again, and the filter word list loads
 * 0.3 s after Start through Invoke.
 */
using UnityEngine;

public class PanelRename : MonoBehaviour
{
	Transform mc_bottom;
	Transform mc_top;
	Transform icons;
	Transform touxiang;
	void Start() {
		PhpManager.publisher.OnPublish += new Publisher.PublishEventHander(cmd_res);
		init();
		Invoke("load_pingbizi",0.3f);
	}

	void load_pingbizi() {
		xmlMng.load_pingbizi();
	}
	Vector3 ro_spd = new Vector3(0,0,5);
	Transform mc_loading ;

	void init() {
		mc_loading = transform.Find("mc_loading");
		// The 7004 reply re-enables btn_touzi and hides mc_loading, so in this branch both stay
		// hidden until it arrives.
		if(XinShouYinDaoManager.is_need_yindao_new(4005107)) {
			NGUITools.SetActive(transform.Find("btn_cancel").gameObject,false);
			NGUITools.SetActive(transform.Find("txt_need_money").gameObject,false);
			transform.Find("btn_ok").localPosition = new Vector3(0,60,0);			
			PhpManager.request(new cmd_req_7004(LoginProcess.key_id));
			NGUITools.SetActive(transform.Find("btn_touzi").gameObject,false);
		} else {
			NGUITools.SetActive(mc_loading.gameObject,false);
		}
		UIUtil.showTxt(transform.Find("txt_name").Find("Label").gameObject,UserInfoManager.base_info.user_name);
		UIEventListener.Get(transform.Find("btn_cancel").gameObject).onClick = click_close;
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
		UIEventListener.Get(transform.Find("btn_touzi").gameObject).onClick = click_touzi;
		
	}
	
	void OnDestroy() {
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
	}
	void cmd_res(CMD_RES_BASIC cmd){
		int cmdid = cmd.cmdid;
		switch(cmdid){
		case 7004 :
			cmd_res_7004 cs = cmd as cmd_res_7004;
			UIUtil.showTxt(transform.Find("txt_name").Find("Label").gameObject,cs.user_name);
			NGUITools.SetActive(transform.Find("btn_touzi").gameObject,true);
			NGUITools.SetActive(mc_loading.gameObject,false);
			break;
		case 7005 :
			Destroy(gameObject);
			break;
		}
	}
	void Update() {
		// Runs every frame: turns the spinner 5 degrees about z and trims a longer name, so
		// "abcdefg" becomes "abcde".
		mc_loading.localEulerAngles+= ro_spd;
		string _name = UIUtil.getTxt(transform.Find("txt_name").Find("Label").gameObject);
		if(_name.Length > 5)
			UIUtil.showTxt(transform.Find("txt_name").Find("Label").gameObject,_name.Substring(0,5));
	}
	void click_close(GameObject go) {
		Destroy(gameObject);
	}
	
	void click_ok(GameObject go) {
		string _name = UIUtil.getTxt(transform.Find("txt_name").Find("Label").gameObject);
		// The guide case skips the 100-diamond check; otherwise fewer than 100 diamonds shows the
		// top-up alert and nothing is sent.
		if(UserInfoManager.base_info.diamond >= 100 || XinShouYinDaoManager.is_need_yindao_new(4005107))
		{
			// A name caught by the word filter shows message 1170 instead of being sent.
			if(PingBiManager.is_bad_world(_name))
			{
				Alert.show(1170,string.Empty);
			} 
			else
			{
				PhpManager.request(new cmd_req_7005(LoginProcess.key_id,_name));
			}			
		}
		else
		{
			Alert.show_alert_chongzhi(string.Empty,Error_tipInfo.getItem(1087).tips);
			/// not enough money
		}
	}
	void not_in_filter_lib(GameObject go)
	{
		
	}
	void click_touzi(GameObject go) {
		PhpManager.request(new cmd_req_7004(LoginProcess.key_id));
	}
}
