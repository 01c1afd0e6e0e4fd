using UnityEngine;

public class BigSmallBig : MonoBehaviour {

	// Use this for initialization
	void Start () {
        iTween.PunchScale(gameObject, iTween.Hash("x", 1.5, "y", 1.5));
	}
}
