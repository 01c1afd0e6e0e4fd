/*
 * Plays a one-second tool animation whose icon depends on the type (10 picks one icon, any other
 * value the other), then publishes event_caiji_tool_finished with that type and destroys itself.
 */
using UnityEngine;

public class CaijiTool : MonoBehaviour {
	
	int type=0;
	
	public void init(int _type=0){
		type=_type;
		if(type==10){
			UIUtil.load_icon(transform.Find ("nongchang_jimao").Find("mc").Find ("mc").gameObject,"resource_svn/res/other/ui_daojumao",1000);
		}else{
			UIUtil.load_icon(transform.Find ("nongchang_jimao").Find("mc").Find ("mc").gameObject,"resource_svn/res/other/ui_daojuji",1000);
		}
		Invoke ("destroy",1);
	}
	
	void destroy(){
		OtherEvent.owner.publish(new EventData("event_caiji_tool_finished",type));
		Destroy(gameObject);
	}
}
