/*
 * Plays an endless random animation loop on the child People model named mc_people. Each action
 * switches the animation and uses Invoke to schedule next_action after a few seconds, and
 * next_action picks the next one.
 */
using UnityEngine;

public class PeopleFight : MonoBehaviour
{
	private People pp;
	
	/**
	 * 动作状态列表
	 * stand --站立
	 * attack01 --攻击1
	 * attack02 --攻击2
	 * hit --受伤
	 * win --胜利
	 */
	
	// Use this for initialization
	void Start ()
	{
		pp = transform.Find ("mc_people").GetComponent ("People") as People;
		action_stand ();
	}
	
	void action_hit ()
	{
		pp.change_action (PeopleAction.hit);
		Invoke ("next_action", 3);
	}
	
	void action_fight ()
	{
		pp.change_action (PeopleAction.attack01);
		Invoke ("next_action", 3);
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
		// Range is 0 to 99: 0-29 attack, 31-49 win, 81-99 hit; 30 and 50-80 stand.
		int num = Random.Range (0, 100);
		if (num < 30) {
			action_fight ();
		}else if (num >80) {
			action_hit ();
		}else if (num >30 && num<50) {
			action_win ();
		} else {
			action_stand ();
		}
	}
}
