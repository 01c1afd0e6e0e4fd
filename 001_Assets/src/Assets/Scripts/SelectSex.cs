/*
 * Lets the player pick a sex and a name. Boy and girl clicks set sex to "1" or "2" and move the
 * marker to x -143 or 143, and the random button fills the name from a fixed list. OK sends
 * request 1004 with key_id, sex and the typed name. The panel closes only when EventPublisher
 * raises select_sex_succ, and OnDestroy removes that subscription.
 */
using UnityEngine;

public class SelectSex : MonoBehaviour {
	public static string select_sex_succ="select_sex_succ";
	
	public  string[] random_names;
	public  string sex="1";
	
	void Start () {
		random_names=new string[]{"dashu","xp","xiaozhu","aaaaa","bbbbb","ccccc","ddddd"};
		UIEventListener.Get(transform.Find("mc_boy").gameObject).onClick=clickboy;
		UIEventListener.Get(transform.Find("mc_girl").gameObject).onClick=clickgirl;		
		UIEventListener.Get(transform.Find("btn_random_name").gameObject).onClick=click_random_name;
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick=click_ok;
		
		EventPublisher.owner.OnPublish+=getevent;
	}
	private void OnDestroy() {
		EventPublisher.owner.OnPublish-=getevent;
	}
	void clickboy(GameObject go){
		sex="1";
		transform.Find("mc_select").localPosition=new Vector3(-143,0,0);
	}
	
	void clickgirl(GameObject go){
		sex="2";
		transform.Find("mc_select").localPosition=new Vector3(143,0,0);
	}
	void click_ok(GameObject go){
		
		// key_id must already hold the id from a login reply.
		PhpManager.request(new cmd_req_1004(LoginProcess.key_id,sex,
		                    UIUtil.getTxt(transform.Find("txt_name").Find("Label").gameObject)));

	}
	void click_random_name(GameObject go){
		// The upper bound of the int overload is exclusive, so the seven names give indices 0 to
		// 6.
		int rand=Random.Range(0,random_names.Length);
		UIUtil.showTxt(transform.Find("txt_name").Find("Label").gameObject,random_names[rand]);

	}
	
	private void getevent(EventBasic ev){
		if(ev.eventname==select_sex_succ){
			destroy_this();
		}
	}
	
	void destroy_this(){
		Destroy(gameObject);
	}	
}
