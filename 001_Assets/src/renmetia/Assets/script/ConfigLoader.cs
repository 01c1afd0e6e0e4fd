/*
 * On Start, runs a coroutine that requests a text file from config.ip_login plus a fixed path with
 * Unity's WWW, printing the URL and any request error.
 */
using UnityEngine;
using System.Collections;

public class LoadPingBiZi : MonoBehaviour {


	void Start () {
		StartCoroutine(load_pingbizi_xml());
	}
	
	
	public IEnumerator load_pingbizi_xml()
	{
		string url = config.ip_login+"/chongwu_web/pingbizi.txt";
		print("************load_items_xml*****************url=" + url);
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			print(www.error+"******************************error"+url);
		}else
		{
			string pingbizi = www.text;
		}
	}
	
}
