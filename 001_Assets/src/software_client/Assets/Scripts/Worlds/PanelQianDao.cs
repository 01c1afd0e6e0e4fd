/*
 * Shows the daily sign-in panel. Start requests the sign-in status (1026) while the panel scales
 * in. The tile grid is built only once both the reward table is loaded and the status has arrived,
 * whichever happens last. Clicking the OK button or any reward icon sends a sign-in request
 * (1025). Its result shows the reward, updates the bag, ticks the newest day and publishes
 * event_qiandao on RedEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelQianDao : MonoBehaviour {

	private Transform panel_reward;
	private Transform icons;

	private QianDaoData data;
	private List<QiandaoInfo> infos;
	private bool tween_finish_bool;
	private bool data_back_bool;


	void Start(){
		OtherEvent.owner.publish (new EventData ("event_hide_zhuye_pets"));
		panel_reward = transform.Find ("mc_bottom").Find ("Panel_reward");
		icons = panel_reward.Find ("icons");
		PhpManager.publisher.OnPublish += cmd_res;
		PhpManager.request (new cmd_req_1026 (LoginProcess.key_id));
		transform.Find ("mc_bottom").localScale = tweenManager.v3;
		iTween.ScaleTo (transform.Find ("mc_bottom").gameObject, iTween.Hash ("time", tweenManager.tweentime, "x", 1, "y", 1));
		init_now ();
	}

	void init_now(){
		tween_finish_bool = true;
		infos = QiandaoInfo.getItems ();
		init_btn ();
		// If the status response arrived first, its handler skipped building the grid, so it is
		// built here.
		if (data_back_bool) {
			init ();
		}
	}

	void OnDestroy(){
		PhpManager.publisher.OnPublish -= cmd_res;
	}

	void cmd_res(CMD_RES_BASIC cmd){
		print ("========ShopManager++++++cmd_res==="+cmd.cmdid);
		switch (cmd.cmdid) {
		case 1026:
			data_back_bool = true;
			cmd_res_1026 c = cmd as cmd_res_1026;
			data = c.data;
			// Builds now only if init_now has already loaded infos; otherwise init_now builds it.
			if (tween_finish_bool) {
				init ();
			}
			break;
		case 1025:
			cmd_res_1025 c1 = cmd as cmd_res_1025;
			data = c1.data;
			Alert.show_reward (string.Empty, c1.reward);
			BagManager.update_item_num (c1.reward.item_id,c1.reward.item_num);
			update_qiandao_info ();
			// A specific reward item triggers a guide step once, while that step is still pending.
			if (c1.reward.item_id == 2100510 && XinShouYinDaoManager.is_need_yindao_new (4005139)) {
			   	XinShouYinDaoManager.show(4005139);
                XinShouYinDaoManager.finish_yindao_new (4005139);
			}
			RedEvent.owner.publish (new EventData ("event_qiandao"));
			break;
		}
	}

	void init_btn(){
		UIEventListener.Get (transform.Find ("mc_bottom").Find ("btn_close").gameObject).onClick=click_close;
		UIEventListener.Get (transform.Find ("mc_bottom").Find ("btn_ok").gameObject).onClick=click_qiandao;
	}

	void click_close(GameObject go){
		OtherEvent.owner.publish (new EventData ("event_show_zhuye_pets"));
		Destroy(gameObject);	
	}

	void update_qiandao_info(){
		// qd_num counts days signed, so the newest day is tile qd_num - 1: qd_num 3 ticks
		// qiandao2. With 0, no tile matches and nothing changes.
		Transform t = icons.Find ("qiandao" + (data.qd_num - 1));
		if (t != null) {  
			NGUITools.SetActive (t.transform.Find ("mc_gou").gameObject, true);
		}
	}

	void init(){
		for (int i=0,k=infos.Count; i<k; i++) {
			QiandaoInfo qd=infos[i];
			int good_id=qd.huode;
			GameObject one=UIUtil.makeui("prefab/pre_one_qiandao");
			one.transform.parent=icons;
			one.transform.localScale=Vector3.one;
			one.name="qiandao"+i;
			if(qd.vip_jiangli!=0){
				//要显示vip双倍
				UIUtil.showTxt(one.transform.Find("txt_double").gameObject,"V"+qd.vip_jiangli+"双倍");
			}else{
				//隐藏双倍
				NGUITools.SetActive(one.transform.Find("txt_double").gameObject,false);
				NGUITools.SetActive(one.transform.Find("mc_double").gameObject,false);
			}
			GameObject obj= BagManager.make_quality_icon(good_id,one.transform,2);
			UIUtil.showTxt(obj.transform.Find("txt").gameObject,qd.nume);
			// Four columns 130 apart, centred on 0: i = 0 gives x = -195, and i = 5 gives x = -65
			// and y = -120.
			int _x=130*(i%4)-260+65;
			int _y=-120*(i/4);
			one.transform.localPosition=new Vector3(_x,_y,0);
			obj.AddComponent<UIDragScrollView>();
			obj.name=string.Empty+i;
			if(data!=null){
				// Tiles before qd_num keep their tick. Later tiles, or all tiles when no status
				// has arrived, have it hidden.
				if(i<data.qd_num){
					//显示签到过了
				}else{
					//显示没有签到
					NGUITools.SetActive(one.transform.Find("mc_gou").gameObject,false);
				}
			}else{
				NGUITools.SetActive(one.transform.Find("mc_gou").gameObject,false);
			}
			UIEventListener.Get(obj).onClick=click_qiandao;
		}
	}

	void click_qiandao(GameObject go){
		PhpManager.request(new cmd_req_1025(LoginProcess.key_id,0));
	}
}
