/*
 * Keeps UI modules as children of MM.Panel_ui, each found by its name. loadModule reuses a child
 * that already exists and otherwise instantiates the prefab from Resources. The other calls look
 * up, destroy, hide or show a child by that short name. A child is named after the path segment
 * that follows the first slash, so the loading wrappers load "prefab/pre_loading" but unload
 * "pre_loading".
 */
using UnityEngine;

public class ModuleManager : MonoBehaviour {

	public ModuleManager() {
	}

	private static Vector3 v111 = new Vector3(1f,1f,1f);
	public static GameObject loadModule(string ui_name){
		// IndexOf must be above 0, so a leading slash does not count. For "prefab/pre_loading" the
		// split gives "pre_loading"; for "a/b/c" it gives "b".
		bool has_sperate = ui_name.IndexOf("/")>0;
		string module_name;
		if(has_sperate){
			module_name = ui_name.Split(new string[]{"/"}, System.StringSplitOptions.None)[1];
		}else{
			module_name = ui_name;
		}
		print("no loadModule" + module_name);
		// Calling it twice with the same name returns the existing object instead of making a
		// second copy.
		if(!MM.Panel_ui.transform.Find(module_name)){
			print("no panel" + module_name);
			GameObject go = (GameObject)Instantiate(Resources.Load(ui_name));
			go.transform.parent = MM.Panel_ui.transform;
			go.name=module_name;
			go.transform.localScale=v111;
			go.transform.localPosition = Vector3.zero;
			return go;
		}else{
			return MM.Panel_ui.transform.Find(module_name).gameObject;
		}
	}
	public static void show_loading(){
		loadModule("prefab/pre_loading");
	}
	public static void hide_loading(){
		print ("----hide_loading------hide_loading------hide_loading------hide_loading------hide_loading------hide_loading------hide_loading--");
		unloadModule("pre_loading");
	}
	public static void show_loading_no_bg(){
		loadModule("prefab/pre_loading_no_bg");
	}
	public static void hide_loading_no_bg(){
		unloadModule("pre_loading_no_bg");
	}
	public static void unloadModule(string ui_name){
		Transform t = MM.Panel_ui.transform.Find(ui_name);
		if(t!=null){
			// Destroy is deferred to the end of the frame, so a getModule or loadModule in the
			// same frame still finds this object; unloadModuleFast uses DestroyImmediate to avoid
			// that.
			Destroy(t.gameObject);
		}
	}

	public static void unloadModuleFast(string ui_name){
		Transform t = MM.Panel_ui.transform.Find(ui_name);
		if(t!=null){
			DestroyImmediate(t.gameObject);
		}
	}

	public static GameObject getModule(string ui_name){
		Transform t = (Transform)MM.Panel_ui.transform.Find(ui_name);
		if(t!=null){
			return t.gameObject;
		}else{
			return null;
		}
	}

	/// <summary>
	/// A name with no matching child is ignored.
	/// </summary>
	public static void hidemodule(string ui_name){
		GameObject t = getModule(ui_name);
		if(t!=null){
			NGUITools.SetActive(t,false);
		}
	}
	public static void showmodule(string ui_name){
		GameObject t = getModule(ui_name);
		if(t!=null){
			NGUITools.SetActive(t,true);
		}
	}
}
