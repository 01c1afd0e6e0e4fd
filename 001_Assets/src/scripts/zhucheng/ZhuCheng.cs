/*
 * Sets up the main city screen. Start finds the build child and its building objects, then
 * init_zhucheng gives mc_caiji and mc_fuben click handlers through UIEventListener. The gathering
 * button opens a panel module, and the dungeon button sends the player into a dungeon map.
 */
using UnityEngine;

public class ZhuCheng : MonoBehaviour
{
	
	/**
	 * 带 mc_表示按钮，否则表示只是装饰
	 * 
	 * ------------- mc_每日素材 build/mc_caiji
	 * mc_宠物岛 build/mc_fuben
	 * mc_符华城 build/mc_fuhua
	 * mc_召唤屋 build/mc_zhaohuan
	 * */
	
	Transform build;
	
	GameObject mc_fuben;
	GameObject mc_fuhua;
	GameObject mc_zhaohuan;
	GameObject mc_caiji;
	
	
	// Use this for initialization
	void Start ()
	{
		// Each building is looked up by path under build, so renaming one in the scene would make
		// Find return null here.
		build = transform.Find ("build");	
		
		mc_fuben = build.Find ("mc_fuben").gameObject;
		mc_fuhua = build.Find ("mc_fuhua").gameObject;
		mc_zhaohuan = build.Find ("mc_zhaohuan").gameObject;
		mc_caiji = build.Find ("mc_caiji").gameObject;
		
		
		init_zhucheng ();
	}
	
	void click_zhucheng (GameObject btn)
	{
		print ("click_zhucheng:" + btn);
		MM.uim.click_build (btn);
		
		
	}
	
	void init_zhucheng ()
	{
		print ("-init_zhucheng---" + mc_caiji);
		UIEventListener.Get (mc_caiji).onClick = click_caiji;
		UIEventListener.Get (mc_fuben).onClick = click_fuben;
	}
	
	
	
	void click_caiji (GameObject go)
	{
		print ("click_caiji");
		ModuleManager.loadModule ("panel/Panel_caiji_start");
		
		
		
	}
	
	void click_fuben (GameObject go)
	{
		print ("click_fuben");
		
		#region
		// FubenManager.init runs before get_last_chap_id, and both calls pass 0 as their argument.
		FubenManager.init (0);
		FubenManager.enter_fuben_map (FubenManager.get_last_chap_id (0), 0);

		#endregion
	}
	
	void OnDestroy ()
	{
	}
	
}
