using UnityEngine;
 
public class FPS : MonoBehaviour {
	
 UILabel uilable;
 float updateInterval  = 0.5f;
 float accum=0;
 int frames=0;
 float timeleft;

 // Use this for initialization
 void  Start (){

	uilable = (UILabel)gameObject.GetComponent("UILabel");
	timeleft = updateInterval;
 }

 // Update is called once per frame
 void  Update (){
	timeleft -= Time.deltaTime;
	accum += Time.timeScale/Time.deltaTime;
	++frames;
	// Interval ended - update GUI text and start new interval
	if( timeleft <= 0.0 )
	{
		uilable.text = ""+(accum/frames).ToString("f2");
		timeleft = updateInterval;
		accum = 0.0f;
		frames = 0;
	}
 }
}
