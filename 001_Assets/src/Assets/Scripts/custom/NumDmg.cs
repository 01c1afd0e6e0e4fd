using UnityEngine;

//a damage number (pooled prefab/pre_one_num_dmg): rises, then goes back to the pool
public class NumDmg : MonoBehaviour
{
	public void init()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y + 50, "islocal", true, "time", 0.6f, "oncomplete", "back_to_pool", "oncompletetarget", gameObject));
	}

	void back_to_pool()
	{
		MyPool.Despawn("prefab/pre_one_num_dmg", transform);
	}
}
