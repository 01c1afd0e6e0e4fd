/*
 * Floating text that fades to transparent white while it moves from its start to its end position
 * over 1.5 seconds, then destroys itself.
 */
using UnityEngine;

public class FlyAddShuXing : MonoBehaviour {
	public FlyAddShuXing()
	{

	}

	public void init(OneFlyAddShuxing one)
	{
		transform.localPosition = one.start;
		TweenColor.Begin (gameObject, 1.5f, new Color (1, 1, 1, 0));
		// Only the x and y of the end point are used.
		iTween.MoveTo (gameObject, iTween.Hash ("time",1.5f,"x",one.end.x,"y",one.end.y,"oncomplete","destroy","oncompletetarget",this.gameObject));

		UIUtil.showTxt (transform.Find ("txt").gameObject, one.txt);
	}

	private void destroy()
	{
		Destroy (this.gameObject);
	}
}
