/*
 * Returns its object to MyPool under pre_name once the xiao_bg sprite animation stops. init must
 * run after each spawn, because Update does nothing while usa is null.
 */
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class AnmEndtoPool : MonoBehaviour
{
	public string pre_name;
	
	UISpriteAnimation usa;
	public void init()
	{
		usa = (UISpriteAnimation)transform.Find("xiao_bg").gameObject.GetComponent("UISpriteAnimation");
		usa.Reset();
	}

	void replay()
	{
		usa = (UISpriteAnimation)transform.Find("xiao_bg").gameObject.GetComponent("UISpriteAnimation");
		usa.Reset();
	}

	void Update()
	{
		if(usa!=null)if(!usa.isPlaying)
		{
			MyPool.Despawn(pre_name, transform);
		}
	}
}
