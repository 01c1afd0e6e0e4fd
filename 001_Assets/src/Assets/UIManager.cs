/*
 * Routes touch events (click, release, drag) to CaijiManager or FightManager depending on the
 * static caijimode flag. It also swaps the Panel_zhu screen for a caiji or fight panel built from
 * a Resources prefab, keeping that panel's component in a static field. init has to run first,
 * because makeui parents every new panel under the Panel_ui it finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	
	public static Vector3 hide_v3 = new Vector3(0,5000,0);
	public static Vector3 show_v3 = new Vector3(0,0,0);
	public static Vector3 v111 = new Vector3(1,1,1);
	public static Vector3 v000 = new Vector3(0,0,0);

	/// <summary>
	/// Picks which manager receives click, OnRelease and OnDrag; click_build does not change it.
	/// </summary>
	public static bool caijimode = true;
	public static Fight fight;
	public static Caiji caiji;

	public static string local_version="1.0.0";

	public static string local_version_so="local_version_so";
	public static int screen_height;

	public int question_id;

	public void init(){
		// PlayerPrefs.GetString returns an empty string when the key was never saved, which
		// replaces the "1.0.0" default.
		local_version=PlayerPrefs.GetString(local_version_so);
		
		Panel_ui = GameObject.Find("Panel_ui");

		print("config.iphonetype="+config.iphonetype);

		Application.targetFrameRate=30;
		FruitBullet.step=2;
		screen_height=Screen.height;
	}
	public void back_zhu(){
		Panel_zhu = makeui("Panel_zhu");
	}

	private bool moving;
	public void click(GameObject go){
		if(caijimode){
			CaijiManager.OnClick(go);
		}else{
			FightManager.OnClick(go);
		}
	}

	/// <summary>
	/// Only the two names below act; any other name leaves Panel_zhu in place.
	/// </summary>
	public void click_build(GameObject go){
		switch(go.name){
		case "mc_caiji":
			Destroy(Panel_zhu);
			Panel_caiji = makeui("Panel_caiji");
			caiji = (Caiji)Panel_caiji.GetComponent("Caiji");
			break;
		case "mc_zhucheng":
			Destroy(Panel_zhu);
			Panel_fight = makeui("Panel_fight");
			fight = (Fight)Panel_fight.GetComponent("Fight");
			break;
		}
	}

	public void OnRelease(GameObject go){
		if(caijimode){
			CaijiManager.OnRelease(go);
		}else{
			FightManager.OnRelease(go);
		}
	}

	public void OnDrag(GameObject go){
		if(caijimode){
			CaijiManager.OnDrag(go);
		}else{
			FightManager.OnDrag(go);
		}
	}

	GameObject Panel_ui;
	GameObject Panel_caiji;
	GameObject Panel_fight;
	GameObject Panel_zhu;

	private GameObject makeui(string ui_name){
		GameObject NewObj = (GameObject)Instantiate(Resources.Load(ui_name));
		NewObj.transform.parent = Panel_ui.transform;
		// Renaming drops the "(Clone)" suffix that Instantiate adds.
		NewObj.name=ui_name;
		NewObj.transform.localScale=v111;
		NewObj.transform.localPosition = v111;
		return NewObj;
	}

	private static Dictionary<string, int> eg;
}
