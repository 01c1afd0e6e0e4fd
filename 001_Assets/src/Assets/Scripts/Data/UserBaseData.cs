using UnityEngine;

// The account from the server (cmd_res_1001/1002/1003/1005 data).
public class UserBaseData
{
	public int id;
	public string guid = string.Empty;
	public string name = string.Empty;
	public string pwd = string.Empty;
	public int sex;
}
