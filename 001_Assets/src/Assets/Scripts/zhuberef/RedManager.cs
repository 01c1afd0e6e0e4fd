using UnityEngine;

//red dots: the mail button's (Panel_gongneng/mail/red) shows while unread or unclaimed mail is waiting. The mail list
//comes at start, at ServerTime's hours and after a recharge (event_mail_chuli); reading or claiming one counts again.
public class RedManager
{
	static bool init_bool;

	public static void init()
	{
		MailManager.init();
		if (!init_bool) {
			init_bool = true;
			RedEvent.owner.OnPublish += get_red_event;
			OtherEvent.owner.OnPublish += get_red_event;
		}
		MailManager.req_mail();
	}

	static void get_red_event(EventBasic eb)
	{
		if (eb.eventname == RedEvent.event_mail_chuli || eb.eventname == "event_mail_reward_recived") {
			show_mail_red(have_waiting_mail());
		} else if (eb.eventname == RedEvent.event_hide_red && (eb as EventData).data as string == RedEvent.type_mail) {
			show_mail_red(false);
		}
	}

	static bool have_waiting_mail()
	{
		if (MailManager.maildatas != null) {
			foreach (MailData one in MailManager.maildatas) {
				if (one.is_open == 0 || !string.IsNullOrEmpty(one.reward)) {
					return true;
				}
			}
		}
		return false;
	}

	static void show_mail_red(bool show)
	{
		GameObject gongneng = ModuleManager.getModule("Panel_gongneng");
		if (gongneng != null) {
			NGUITools.SetActive(gongneng.transform.Find("mail").Find("red").gameObject, show);
		}
	}
}
