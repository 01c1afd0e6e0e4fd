/*
 * Announcement panel that shows the body of announcement entry 301 in scrollable text and destroys
 * itself when OK is pressed.
 */
using UnityEngine;


public class PanelGongGao : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		GonggaoInfo gon = GonggaoInfo.getItem(301);
		string content = gon.zhengwen;
		UIUtil.showTxt(transform.Find("Panel").Find("txt_content").gameObject,content);
		// Dragging the text then scrolls its enclosing scroll view.
		transform.Find("Panel").Find("txt_content").gameObject.AddComponent<UIDragScrollView>();
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
	}
	
	void click_ok(GameObject go){
		Destroy(gameObject);
	}
}
