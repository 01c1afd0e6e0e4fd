/*
 * Floats a symbol with random scale, spin and sprite upward, and destroys it above local y 600.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class BaoZouFuHao : MonoBehaviour
{
	Vector3 v3;
	Vector3 r3;
	
	void Start()
	{
		// The integer Range excludes its maximum, so spin is -3 to 3 degrees per frame and sprites
		// run fuhao1 to fuhao8.
		r3 = new Vector3(0,0,UnityEngine.Random.Range(-3,4));
		v3 = new Vector3(0,UnityEngine.Random.Range(200,500),0);
		float scl = UnityEngine.Random.Range(.6f,1f);
		transform.localScale = new Vector3(scl,scl,1);
		
		UIUtil.changeSprite(transform.Find("item").gameObject,"fuhao"+UnityEngine.Random.Range(1,9));
	}
	
	void Update()
	{
		transform.localPosition += v3*Time.deltaTime;
		transform.localEulerAngles += r3;
		
		if(transform.localPosition.y>600)
		{
			Destroy(gameObject);
		}
	}
}
