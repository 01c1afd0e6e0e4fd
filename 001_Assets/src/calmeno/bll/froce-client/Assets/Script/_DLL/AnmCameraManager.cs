using UnityEngine;

//the camera that draws the fight's animations; headless there is none, it only keeps its state
public class AnmCameraManager
{
	public static bool enabled = false;

	public static void enable(bool b)
	{
		enabled = b;
	}
}
