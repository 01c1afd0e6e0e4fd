using UnityEngine;

//one mail opened (panel/Panel_mail_content); its page comes with the mail issue
public class PanelMailContent : MonoBehaviour
{
	MailData data;

	public void init(MailData _data)
	{
		data = _data;
	}
}
