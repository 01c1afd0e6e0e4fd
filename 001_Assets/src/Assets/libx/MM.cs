using UnityEngine;

//the scene's shared objects: the UI root every panel hangs under and the UIManager
public class MM
{
	public class GameInfo
	{
		public int dmg;
	}

	public static GameObject Panel_ui;
	public static UIManager uim;
	public static GameInfo gameinfo = new GameInfo();

	public static void shakescreen(float sec)
	{
		if (Panel_ui != null) {
			iTween.ShakePosition(Panel_ui, iTween.Hash("x", 10, "y", 10, "islocal", true, "time", sec));
		}
	}
}
