/*
 * Defines action name strings in PeopleAction and a People component whose change_action has an
 * empty body.
 */
using UnityEngine;

public static class PeopleAction{
	public static string stand = "stand";
	public static string run = "run";
	public static string hit = "hit";
	public static string win = "win";
	public static string attack01 = "attack01";
}



public class People : MonoBehaviour {

	public void change_action(string action)
	{
	}
}
