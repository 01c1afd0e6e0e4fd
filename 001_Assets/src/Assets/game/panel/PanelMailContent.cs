using UnityEngine;

//one mail opened (panel/Panel_mail_content): its text and attachments. Opening an unread mail marks it read (1022);
//btn_ok claims the attachments (1023, MailManager adds them and takes the mail off the list) or, without any, closes.
public class PanelMailContent : MonoBehaviour
{
	MailData data;

	public void init(MailData _data)
	{
		data = _data;
		UIUtil.showTxt(transform.Find("txt_title").gameObject, data.title);
		UIUtil.showTxt(transform.Find("txt_sender").gameObject, data.sender);
		UIUtil.showTxt(transform.Find("txt_content").gameObject, data.content);
		bool have_reward = !string.IsNullOrEmpty(data.reward);
		if (have_reward) {
			string[] arr = data.reward.Split(new char[] { ';' });
			Transform tt = transform.Find("icons");
			for (int i = 0; i < arr.Length; i++) {
				string[] t = arr[i].Split(new char[] { ',' });
				GameObject iconobj = BagManager.make_quality_icon(int.Parse(t[0]), tt, 2, false, false);
				UIUtil.showTxt(iconobj.transform.Find("txt").gameObject, t[1]);
				iconobj.transform.localPosition = new Vector3(i * 106, 0, 0);
			}
		}
		UIUtil.showTxt(transform.Find("btn_ok").Find("Label").gameObject, have_reward ? "领取" : "确定");
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
		UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;
		if (data.is_open == 0) {
			data.is_open = 1;
			PhpManager.request(new cmd_req_1022(LoginProcess.key_id, data.id));
		}
	}

	void click_ok(GameObject go)
	{
		SoundManager.playclickbtn();
		if (!string.IsNullOrEmpty(data.reward)) {
			PhpManager.request(new cmd_req_1023(LoginProcess.key_id, data.id));
		}
		Destroy(gameObject);
	}

	void click_close(GameObject go)
	{
		SoundManager.playclickback();
		Destroy(gameObject);
	}
}
