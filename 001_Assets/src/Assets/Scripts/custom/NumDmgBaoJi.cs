using UnityEngine;

//a critical damage number (pooled prefab/pre_one_num_dmg_baoji): rises, then goes back to the pool
public class NumDmgBaoJi : MonoBehaviour
{
	bool baoji;

	public void init(bool _baoji)
	{
		baoji = _baoji;
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y + 50, "islocal", true, "time", 0.6f, "oncomplete", "back_to_pool", "oncompletetarget", gameObject));
	}

	void back_to_pool()
	{
		MyPool.Despawn("prefab/pre_one_num_dmg_baoji", transform);
	}
}
