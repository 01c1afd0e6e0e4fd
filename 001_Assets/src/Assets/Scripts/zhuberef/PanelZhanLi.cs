using UnityEngine;

//the power display beside the top bar (panel/Panel_zhanli): the player's zhanli, again on each event_zhanli_updated
public class PanelZhanLi : MonoBehaviour
{
	void Start()
	{
		show_zhanli(UserInfoManager.base_info.zhanli);
		OtherEvent.owner.OnPublish += get_other_event;
	}

	void OnDestroy()
	{
		OtherEvent.owner.OnPublish -= get_other_event;
	}

	void get_other_event(EventBasic eb)
	{
		if (eb.eventname == OtherEvent.event_zhanli_updated) {
			show_zhanli((int)((EventData)eb).data);
		}
	}

	void show_zhanli(int zhanli)
	{
		UIUtil.showTxt(transform.Find("txt_zhanli").gameObject, zhanli);
	}
}
