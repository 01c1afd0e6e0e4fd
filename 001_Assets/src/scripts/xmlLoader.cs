/*
 * Downloads the game's XML and text data and hands each result to the matching info class. Each
 * public entry point starts a coroutine on this component that fetches one URL with Unity's WWW,
 * waits for it, and on success either fills a static field or calls that info class's init. Each
 * loader except the filter-list loader then publishes a named event, which is how the rest of the
 * game learns the data is ready. Failed downloads are only printed, or silently dropped, and
 * publish no event.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

public class xmlLoader : MonoBehaviour
{
	/// <summary>
	/// Text of items.xml from the last successful load_items_xml; it stays null until then.
	/// </summary>
	public static string all_xml;
	public xmlLoader ()
	{
	}
	
	/// <summary>
	/// Path segment placed between the server id and the file name in every per-server URL below.
	/// </summary>
	private static string game_Domain = "/xml/chongwu_xml/";
	
	private static string[] xml_url = new string[] {
		"battle",
		"drop",
		"item_goods",
		"pet_base",
		"pet_skill",
		"zhenxing",
		"fight",
		"error_tip",
		"pet_skill_art",
		"pet_yuanfen",
		"caiji_tools",
		"caiji_shengji",
		"caiji_season",
		"caiji_base",
		"pet_exp",
		"role_exp",
		"juqing"
	};
	
	private static int index = 0;
	
	/// <summary>
	/// Filter-list text from load_pingbizi_xml; it starts empty, so the first load_pingbizi call
	/// always downloads it.
	/// </summary>
	public static string pingbizi=string.Empty;
	
	/// <summary>
	/// When VersionControl.xml_version equals this value, items.xml is read from the app package
	/// instead of the server.
	/// </summary>
	public static int now_xml_version = 2;
	
	/// <summary>
	/// Starts the items download and the shop download together; neither waits for the other, so
	/// their events can arrive in either order.
	/// </summary>
	public void init ()
	{
		StartCoroutine (load_items_xml ());
		load_shop ();
	}
	
	
	
	
	
	private void load_shop ()
	{
		StartCoroutine (load_shop_xml ());
	}
	
	public void load_chongzhi ()
	{
		StartCoroutine (load_chongzhi_xml ());
	
	}
	
	public void load_server_list ()
	{
		StartCoroutine (load_server_list_xml ());
	
	}
	
	public void load_gonggao ()
	{
		StartCoroutine (load_gonggao_xml ());
	
	}


	public void load_pingbizi ()
	{
		// Once a text of 10 or more characters has been loaded, later calls do nothing.
		if (pingbizi.Length<10) {
			StartCoroutine (load_pingbizi_xml ());
		}
	}
	
	public IEnumerator load_pingbizi_xml ()
	{
		string url = config.ip_login + "/chongwu_web/pingbizi.csv";
		
		print ("************load_items_xml*****************url=" + url);
		
		WWW www = new WWW (url);
		yield return www;
		
		if (www.error != null) {
			print (www.error + "******************************error" + url);
		} else {
			pingbizi = www.text;
			// This only prints when the text contains a fixed marker; the stored text is the same
			// either way.
			if(pingbizi.IndexOf("六四以后")>=0){
				print("屏蔽");
			}
			
		}
	}
	public IEnumerator load_server_list_xml ()
	{
		// The random ver value, 0 to 99,999,999, makes each request URL differ, so a cached copy
		// is not reused.
		string url = config.ip_login+"/chongwu_web/server_list.xml?ver=" + Random.Range (0, 100000000);
		print ("load_server_list_xml***********************"+url);
		
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
		
		
		} else {
			print ("****************load_server_list_xml**************" + www.text);
			// Server_listInfo is filled before init_bool is set and the event is published, so
			// listeners see the parsed list.
			Server_listInfo.init (www.text);
			Server_listInfo.init_bool = true;
			OtherEvent.owner.publish (new EventData ("event_server_list_xml_loaded"));	
		}
	}
	public IEnumerator load_gonggao_xml ()
	{
		string url = config.ip+"/chongwu_web/"+config.ip_serverId+game_Domain+"gonggao.xml?ver="
			+ Random.Range (0, 100000000);
		print ("load_gonggao_xml***********************"+url);
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
			print ("****************load_gonggao_xml**************error");
			
		
		} else {
			string txt=www.text;
			print("****************load_gonggaotxt="+txt);
			GonggaoInfo.init (txt);
			GonggaoInfo.init_bool = true;//加载完成
			OtherEvent.owner.publish (new EventData ("event_gonggao_xml_loaded"));	
		}
	}
	
	public IEnumerator load_chongzhi_xml ()
	{
		string url = config.ip+"/chongwu_web/"+config.ip_serverId+game_Domain+"chongzhi.xml?ver="
			+ Random.Range (0, 100000000);
		print ("load_chongzhi_xml***********************"+url);
		
		
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
			print ("****************load_chongzhi_xml**************error");
		
		} else {
			// Here init_bool is set before ChongzhiInfo.init runs, while gonggao and server list
			// set it after.
			ChongzhiInfo.init_bool = true;
		
			ChongzhiInfo.init (www.text);
			OtherEvent.owner.publish (new EventData ("event_chongzhi_xml_loaded"));	
		
		}
	}
	
	public IEnumerator load_shop_xml ()
	{
		string url=config.ip+"/chongwu_web/"+config.ip_serverId+ game_Domain+"shangdian.xml?ver="
			+Random.Range(0,100000000);
		print("load_shop_xml***********************"+url);
		
		
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
			print("****************load_shop_xml**************error");
		}
		else {
			
			ShangdianInfo.init_bool=true;
			
			ShangdianInfo.init (www.text);
			OtherEvent.owner.publish (new EventData ("event_shop_xml_loaded"));	
		}
	}

	public IEnumerator load_items_xml ()
	{
		
		string url=string.Empty;
		
		
		
		
		
		// Example: with xml_version 2 the file comes from the app package; with 3 it comes from
		// the server with ver=3, so the server copy is cached per version.
		if (VersionControl.xml_version == now_xml_version) {
			
			print("读取本地xml(非so)");
			url ="jar:file://" + Application.dataPath + "!/assets/items.xml";
			
		} else {
			
			url = config.ip+"/chongwu_web/"+config.ip_serverId+game_Domain+"items.xml?ver="+ VersionControl.xml_version;
		}
		
		WWW www=new WWW(url);
        yield return www;
		
		
		
		print("*************load_items_xml****************url="+url);
		
		
		if (www.error != null) {
		} else {
			// Records which version was stored and keeps the text under local_items_xml, so a
			// later run can compare versions.
			PlayerPrefs.SetInt(VersionControl.so_local_xml_version,VersionControl.xml_version);
		
			all_xml= www.text;
			PlayerPrefs.SetString("local_items_xml",all_xml);
			EventPublisher.owner.publish (new EventData ("all_xml_loaded_event"));
		}
		
	}




	public static void show_init_bool ()
	{
	}
}
