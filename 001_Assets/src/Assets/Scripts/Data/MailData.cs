/*
 * Plain holder of one mail: ids, time, is_open, four texts starting empty, mail_type.
 */
using UnityEngine;

public class MailData
{
	public int id;
	public int mail_id;
	public int mail_time;
	public int is_open;
	public string title = string.Empty;
	public string sender = string.Empty;
	public string content = string.Empty;
	public string reward = string.Empty;
	public int mail_type;
}
