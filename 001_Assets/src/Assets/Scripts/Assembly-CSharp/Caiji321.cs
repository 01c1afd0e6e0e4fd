/*
 * Pops its object from half size up to 1.8x in 0.9 seconds, then shrinks it to 0.1x in 0.3 seconds
 * and destroys it; iTween calls each next stage by its oncomplete method name.
 */
using UnityEngine;

public class Caiji321 : MonoBehaviour
{
	public void Start()
	{
		transform.localScale = new Vector3(0.5f, 0.5f, 1);
		iTween.ScaleTo(gameObject, iTween.Hash("time", 0.9,"x", 1.8, "y",1.8,"easetype",iTween.EaseType.easeOutBack, "oncomplete", "tweenfinish","oncompletetarget", gameObject));
	}

	void tweenfinish()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3, "x", 0.1, "y", 0.1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "destroy", "oncompletetarget", gameObject));
	}

	void destroy()
	{
        Object.Destroy(gameObject);
	}
}
