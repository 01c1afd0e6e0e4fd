/*
 * Caches the xiao_bg sprite animation at start and polls it each frame, but takes no action when
 * it stops.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class AnmXiao : MonoBehaviour
{

	UISpriteAnimation usa ;

	void Start()
	{
		usa = (UISpriteAnimation)transform.Find("xiao_bg").gameObject.GetComponent("UISpriteAnimation");
	}

	void Update()
	{
		if(!usa.isPlaying)
		{

		}
	}
}
