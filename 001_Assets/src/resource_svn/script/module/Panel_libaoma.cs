/*
 * Code entry panel. An 8-character entry is sent as request 7007, and any other length shows
 * message 1166; the 7007 response shows message 1167 and closes the panel. The response handler is
 * added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class PanelLiBaoMa : MonoBehaviour
{
	void Start() {
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
		UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;
		PhpManager.publisher.OnPublish += new Publisher.PublishEventHander(cmd_res);
	}
	void click_close(GameObject go) {
		Destroy(gameObject);
	}

	void OnDestroy() {
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
	}
	void cmd_res(CMD_RES_BASIC cmd){
		int cmdid = cmd.cmdid;
		switch(cmdid){
		case 7007 :
			Alert.show(1167,string.Empty);
			Destroy(gameObject);
			break;
		}
	}
	void click_ok(GameObject go) {
		string ma_id = UIUtil.getTxt(transform.Find("txt_name").Find("Label").gameObject);
		if(ma_id.Length == 8)
		{
			// This one entry also sets the stored flag auto_lian to 1, then is sent like any
			// other.
			if(ma_id == "autolian")
			{
				SoManager.SetInt("auto_lian",1);
			}
			PhpManager.request(new cmd_req_7007(LoginProcess.key_id,ma_id));	
		}
		else
		{
			Alert.show(1166,string.Empty);
		}
	}
}
