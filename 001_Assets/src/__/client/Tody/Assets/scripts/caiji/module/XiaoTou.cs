/*
 * After three collection steps calls CaijiManager.laoshu_eat with its IJ, unsubscribes and removes
 * only this component; it shows no countdown.
 */
using UnityEngine;

public class XiaoTou : MonoBehaviour {

	int step=3;
	void Start () {
		
		print("++++laoshu_start");
		OtherEvent.owner.OnPublish+=get_other_event;
	}
	
	void get_other_event(EventBasic eb){
		EventData e = eb as EventData;
		if(e.eventname=="event_caiji_one_step"){
			print(transform.name+"xiaotou____step"+step);
			step--;
			if(step==0){
				CaijiManager.laoshu_eat(GetComponent("IJ") as IJ);
				
				OtherEvent.owner.OnPublish-=get_other_event;
				Destroy(GetComponent("XiaoTou"));
			}
		}
	}
	
	void OnDestroy(){
		OtherEvent.owner.OnPublish-=get_other_event;
	}
}
