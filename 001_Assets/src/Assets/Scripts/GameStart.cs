using UnityEngine;

/// <summary>
/// The game scene's start script: builds what the scene held, then shows the login panel.
/// </summary>
public class GameStart : MonoBehaviour {

	void Start () {
		MM.Panel_ui = new GameObject("Panel_ui");
		make_scene_object("mc_xml","xmlLoader");
		make_scene_object("longtusdk","GameSDK");
		make_scene_object("server_timer","ServerTime");
		make_scene_object("c_music","c_music").AddComponent<AudioSource>();
		make_scene_object("c_snd","c_snd").AddComponent<AudioSource>();
		MM.uim = (UIManager)make_scene_object("UIManager","UIManager").GetComponent("UIManager");
		MM.uim.init();
		Alert.init();
		UserInfoManager.init();
		ModuleManager.loadModule("Panel_login");
	}

	GameObject make_scene_object(string go_name,string script_name){
		GameObject go = new GameObject(go_name);
		go.AddComponent(script_name);
		return go;
	}

	public void relogin(){
		config.setnull();
		TopuiManager.setnull();
		PayManager.setnull();
		ShopManager.setnull();
		FubenManager.setnull();
		MailManager.setnull();
		TaskManager.setnull();
		FightManager.setnull();
		CaijiManager.destroy();
		foreach(Transform t in MM.Panel_ui.transform){
			Destroy(t.gameObject);
		}
		Invoke("load_login",0);
	}

	void load_login(){
		UserInfoManager.init();
		ModuleManager.loadModule("Panel_login");
	}
}
