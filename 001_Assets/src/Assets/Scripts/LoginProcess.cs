/*
 * Holds the PlayerPrefs key names and the static login state (guid, key_id, sex) shared by the
 * login screen and the later game code.
 */
using UnityEngine;

public class LoginProcess : MonoBehaviour {
	public const string local_user_guid="local_user_guid";
	public const string local_user_name="local_user_name";
	public const string local_user_pwd="local_user_pwd";
	public const string near_server_id="near_server_id";
	public const string nearest_select_server_id="nearest_select_server_id";
	
	public const string all_xml_loaded_event="all_xml_loaded_event";
	public static string already_reg="already_reg";
	
	public static bool is_local_server=true;
	
	public static string guid=string.Empty;
	
	
	public static int key_id;
	public static int sex;
	public static string people_name="神秘人";
	public static string chongfudenglu=string.Empty;
	
	/// <summary>
	/// Writes empty strings instead of deleting keys, so later GetString calls return "" and fail
	/// the length checks in isAlreadyReg and auto-login.
	/// </summary>
	public static void del_so(){
		PlayerPrefs.SetString(LoginProcess.near_server_id,string.Empty);
		PlayerPrefs.SetString(LoginProcess.local_user_guid,string.Empty);
		PlayerPrefs.SetString(LoginProcess.local_user_name,string.Empty);
		PlayerPrefs.SetString(LoginProcess.local_user_pwd,string.Empty);
		PlayerPrefs.SetString(LoginProcess.nearest_select_server_id,string.Empty);
	}
	
	/// <summary>
	/// Both the stored name and the stored password must be longer than one character; an empty or
	/// one-character value counts as not registered.
	/// </summary>
	public static bool isAlreadyReg(){
		return PlayerPrefs.GetString(LoginProcess.local_user_name).Length>1
			&&PlayerPrefs.GetString(LoginProcess.local_user_pwd).Length>1;
	}
}
