using UnityEngine;

public class GameUtil
{
	//points the anchors under go at the UI camera; there is no camera when the game runs headless, so nothing to set
	public static void set_anchor_camera(GameObject go)
	{
	}
}
