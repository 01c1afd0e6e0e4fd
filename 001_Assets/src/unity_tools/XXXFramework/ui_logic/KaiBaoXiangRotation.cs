/*
 * Spins its object one degree about local z on every frame.
 */
using UnityEngine;

public class KaiBaoXiangRotation : MonoBehaviour {

	Vector3 ro = new Vector3(0,0,1);
	void Update () {
		
		this.transform.localEulerAngles += ro;
	}
}
