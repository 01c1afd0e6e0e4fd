using UnityEngine;

public class DestroyAtStart : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        Destroy(gameObject);
	}
	
}
