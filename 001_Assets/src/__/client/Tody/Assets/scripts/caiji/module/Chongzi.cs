/*
 * Counts down collection steps for a creature on the board. Each event_caiji_one_step lowers step
 * and updates the num sprite; at zero it calls CaijiManager.chongzi_eat with its IJ, unsubscribes
 * and removes only this component. A finished tool of type 9 plays an enlarge-then-fade effect on
 * its kill node.
 */
using UnityEngine;

public class Chongzi : MonoBehaviour {

	/// <summary>
	/// Steps left; starting at 4, the sprite shows txt_daoju4.
	/// </summary>
	int step=4;
	void Start () {
		print("++++laoshu_start");
		OtherEvent.owner.OnPublish+=get_other_event;
		
		UIUtil.changeSprite(transform.Find("xiao").Find ("chongzi").Find("num").gameObject,"txt_daoju"+step);
	}
	
	void get_other_event(EventBasic eb){
		EventData e = eb as EventData;
		if(e.eventname=="event_caiji_one_step"){
			print(transform.name+"laoshu___step"+step);
			step--;
			UIUtil.changeSprite(transform.Find("xiao").Find ("chongzi").Find("num").gameObject,"txt_daoju"+step);
			if(step==0){
				CaijiManager.chongzi_eat(GetComponent("IJ") as IJ);
				
				OtherEvent.owner.OnPublish-=get_other_event;
				Destroy(GetComponent("Chongzi"));
			}
		}else if(e.eventname=="event_caiji_tool_finished"){
			int type=(int)e.data;
			if(type==9){
				Transform temp = transform.Find("xiao").Find ("chongzi").Find ("kill");
				iTween.ScaleTo(temp.gameObject,iTween.Hash("x",1.7f,"y",1.7f,"islocal",true,"time",0.5f,"oncomplete","big_finished","oncompletetarget",gameObject));
			}
		}
	}
	
	void big_finished(){
		Transform temp = transform.Find("xiao").Find ("chongzi").Find ("kill");
		iTween.ScaleTo(temp.gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f));
		TweenColor.Begin(temp.gameObject,0.5f, new Color(1,1,1,0));
	}
	
	void OnDestroy(){
		OtherEvent.owner.OnPublish-=get_other_event;
	}
}
