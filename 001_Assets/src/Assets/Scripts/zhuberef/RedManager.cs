using UnityEngine;

//red dots: the mail list coming in (event_mail_chuli) becomes show/hide red of type_mail
public class RedManager
{
	static bool init_bool;

	public static void init()
	{
		MailManager.init();
		if (!init_bool) {
			init_bool = true;
			RedEvent.owner.OnPublish += get_red_event;
		}
	}

	static void get_red_event(EventBasic eb)
	{
		if (eb.eventname == RedEvent.event_mail_chuli) {
			bool have_mail = MailManager.maildatas != null && MailManager.maildatas.Count > 0;
			RedEvent.owner.publish(new EventData(have_mail ? RedEvent.event_show_red : RedEvent.event_hide_red, RedEvent.type_mail));
		}
	}
}
