/*
 * Bridges to the Android activity through Unity's AndroidJavaClass: login, submitExtraData and
 * exitGame call methods of the same name on the current activity. login_succ and pay_succ take one
 * underscore-joined string that is split into positional parts.
 */
using UnityEngine;
using System;

public class GameSDK : MonoBehaviour {
	
	public GUISkin skin;
	
	public string a = string.Empty;
	
	void Start () {
		
	}
	public void test(string appid){
		a += appid + "\n";
	}
	
	public void login() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("login");

	}
	
	/// <summary>
	/// Only records a charge request in CNY with the analytics SDK and shows alert 1154; no Android
	/// method is called.
	/// </summary>
	public void pay(int buynum, int coinnum, int price, string ext, string ProductId, string ProductName, string ProductDesc, string RoleId, int RoleLevel, string RoleName, string ServerId, string ServerName, string Vip) {
		TDGAVirtualCurrency.OnChargeRequest (ext, ProductId, price, "CNY", coinnum, "try_pay");
		
		Alert.show (1154, string.Empty);
	}
	
	public void submitExtraData() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Sends the user name, id, level, server id and server name as strings, so
		// UserInfoManager.base_info and config.serverinfo must already be set.
		jo.Call("submitExtraData",UserInfoManager.base_info.user_name,
		        UserInfoManager.base_info.id+string.Empty,
		        UserInfoManager.base_info.user_level+string.Empty,
		        config.ip_serverId+string.Empty,
		        config.serverinfo.name);
	}
	
	public void exitGame(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("exitGame");
	}
	
	public void login_succ(string all_canshu){
		// At least six parts are required: 0 and 1 are passed on as given, 2 is the token, 3 the
		// uid, and 4 and 5 are passed on. For example, "a_b_tok_42_x_y" gives uid "42" and token
		// "tok".
		string[] canshu = all_canshu.Split('_');
		cmd_res_9005 cmdres = new cmd_res_9005();
		cmdres.cmdid = 9005;
		
		cmdres.uid = canshu[3];
		TDGAAccount account = TDGAAccount.SetAccount (cmdres.uid);
		account.SetAccountName (cmdres.uid);
		
		cmdres.token = canshu[2];
		
		PhpManager.request (new cmd_req_9003 (cmdres.uid, canshu[0], canshu[1], cmdres.token, cmdres.uid, canshu[4], canshu[5]));
	}

	public void pay_succ(string all_canshu){
		// Part 0 is passed to OnChargeSuccess and part 1 is parsed as an int, which throws unless
		// it is numeric; the finished event is published before either step.
		string[] canshu = all_canshu.Split('_');
		OtherEvent.owner.publish(new EventData( "event_chongzhi_finished", null));
		ChongzhiInfo info = ChongzhiInfo.getItem(int.Parse(canshu[1]));
		TDGAVirtualCurrency.OnChargeSuccess (canshu[0]);
	}
}
