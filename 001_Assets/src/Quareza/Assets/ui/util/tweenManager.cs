/*
 * Static iTween shortcuts for local scale and position; v3 is the shared start scale for
 * tweenPanel.
 */
using UnityEngine;

public class tweenManager {

	public static float tweentime=0.3f;
	
	public static Vector3 v3=new Vector3(0.8f,0.8f,1);
	
	public static void small_to_big(GameObject go)
	{
		// Grows by 20% from the current scale, e.g. 0.5 to 0.6, so repeated calls compound.
		iTween.ScaleTo (go,iTween.Hash ("x",go.transform.localScale.x*1.2f,"y",go.transform.localScale.y*1.2f,"islocal",true));
	}
	
	public static void tweenPanel(GameObject go)
	{
		// Snaps to v3 before tweening back to scale 1, so the panel pops in from smaller.
		go.transform.localScale = v3;
		iTween.ScaleTo(go, iTween.Hash("x",1,"y",1,"islocal",true));
	}
	
	public static void MoveToX(GameObject go,float _x,float time=1.0f)
	{
		iTween.MoveTo(go, iTween.Hash("x",_x,"islocal",true,"time",time));
	}
	
	public static void MoveToY(GameObject go,float _y,float time=1.0f)
	{
		iTween.MoveTo(go, iTween.Hash("y",_y,"islocal",true,"time",time));
	}
	public static void MoveTo(GameObject go,float _x,float _y,float time=1.0f)
	{
		iTween.MoveTo(go, iTween.Hash("x",_x,"y",_y,"islocal",true,"time",time));
	}
	
	
	
}
