/*
 * Debug copy of the sex-selection panel. Boy and girl clicks only move the marker to x -143 or
 * 143, and sex keeps its default "1". OK just closes the panel. Reset first clears the saved login
 * prefs through LoginProcess.del_so, then closes it.
 */
using UnityEngine;

public class SelectServerAndRegDebug : MonoBehaviour {
	public static string select_sex_succ="select_sex_succ";
	
	public  string[] random_names;
	public  string sex="1";
  
	void Start () {
		UIEventListener.Get(transform.Find("mc_boy").gameObject).onClick=clickboy;
		UIEventListener.Get(transform.Find("mc_girl").gameObject).onClick=clickgirl;
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick=click_ok;	
		UIEventListener.Get(transform.Find("btn_reset").gameObject).onClick=click_reset;
		
		// On start the panel slides to local y 0.
		iTween.MoveTo(gameObject,iTween.Hash("y",0,"islocal",true));
	}
	
	void clickboy(GameObject go){
		transform.Find("mc_select").localPosition=new Vector3(-143,0,0);
	}
	
	void clickgirl(GameObject go){
		transform.Find("mc_select").localPosition=new Vector3(143,0,0);
	}
	
	void click_ok(GameObject go){
		destroy_this();
	}
	void click_reset(GameObject go){
		LoginProcess.del_so();
		destroy_this();
	}
	
	void destroy_this(){
		Destroy(gameObject);
	}
	
}
