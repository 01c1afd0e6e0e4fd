/*
 * Start makes an empty Panel_ui root and the named scene objects, each given a component by name,
 * stores the UIManager component in MM.uim, then initialises UIManager and Alert before
 * load_login. load_login builds the DebugGM tree under Panel_ui, calls UserInfoManager.init and
 * loads Panel_login. relogin resets the static managers, destroys every child of Panel_ui and runs
 * load_login again through Invoke with zero delay.
 */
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
		load_login();
	}

	GameObject make_scene_object(string go_name,string script_name){
		GameObject go = new GameObject(go_name);
		// AddComponent by string finds the component type by name, so script_name must match a
		// component class.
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
		make_debug_gm();
		UserInfoManager.init();
		ModuleManager.loadModule("Panel_login");
	}

	//the GM panel the scene held under Panel_ui, with the children DebugGM finds (input labels as "label")
	void make_debug_gm(){
		GameObject gm = make_ui_child(MM.Panel_ui,"DebugGM");
		GameObject mc_cmd = make_ui_child(gm,"mc_cmd");
		make_ui_child(gm,"btn_cmd_dir");
		foreach(string btn in new string[]{"btn_do","btn_add_item","btn_add_pet"}){
			make_ui_child(mc_cmd,btn);
		}
		foreach(string txt in new string[]{"txt_item_add","txt_item_num","txt_pet_add","txt_cmd"}){
			make_ui_child(make_ui_child(mc_cmd,txt),"label").AddComponent<UILabel>();
		}
		// DebugGM goes on last, after its children exist, so they are there when it looks them up.
		gm.AddComponent("DebugGM");
	}

	GameObject make_ui_child(GameObject parent,string go_name){
		GameObject go = new GameObject(go_name);
		go.transform.parent = parent.transform;
		return go;
	}
}
