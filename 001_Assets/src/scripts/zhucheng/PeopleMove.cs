/*
 * Makes a People model wander left and right. Moves go through iTween, and the next step is chosen
 * by move_complete when the tween ends, while the other actions use Invoke delays.
 */
using UnityEngine;
using System.Collections;

public class PeopleMove : MonoBehaviour
{
	private People pp;
	private float scaleX;
	private float run_speed;
	
	// Use this for initialization
	void Start ()
	{
		pp = transform.Find ("mc_people").GetComponent ("People") as People;
		Invoke ("next_action", 3);
		// Stored once so the facing flip below keeps the original size and only changes the sign.
		scaleX = transform.localScale.x;
		run_speed=0.3f;
	}
	
	void action_move_to_x ()
	{
		Hashtable ht = new Hashtable ();
		// Target x is picked in local space, -1.7 to 1.7; a negative x scale mirrors the model to
		// face left.
		float xa=Random.Range (-1.7f, 1.7f);
		if (xa>transform.localPosition.x) {
			transform.localScale=new Vector3(scaleX,scaleX,scaleX);
		}else {
			transform.localScale=new Vector3(-scaleX,scaleX,scaleX);
		}
		ht.Add ("x", xa);
		ht.Add ("islocal", true);
		ht.Add ("speed",run_speed);
		ht.Add ("easetype", iTween.EaseType.linear);//出入动画
		ht.Add ("oncomplete", "move_complete");//动画结束之后回调函数名
		ht.Add ("oncompletetarget", gameObject);//回调函数所在的物体
		// No Invoke here; the loop resumes only when iTween calls move_complete on this object.
		iTween.MoveTo (gameObject, ht);
		
		pp.change_action (PeopleAction.run);
	}
	
	void action_win ()
	{
		pp.change_action (PeopleAction.win);
		Invoke ("next_action", 2);
	}
	
	void action_stand ()
	{
		pp.change_action (PeopleAction.stand);
		Invoke ("next_action", 4);
	}
	
	void next_action ()
	{
		// 0-49 move, 81-99 win, 50-80 stand.
		int num = Random.Range (0, 100);
		if (num < 50) {
			action_move_to_x ();
		}else if (num >80) {
			action_win ();
		} else {
			action_stand ();
		}
	}
	
	void move_complete ()
	{
		pp.change_action (PeopleAction.stand);
		Invoke ("next_action", 3);
	}
}
