using UnityEngine;

//a frame animation whose sprites start with prefix (e.g. "TX_jq02_", the skill's gathering on prefab/pre_one_skill_juqi's
//child mc_juqi): played once, then the effect it belongs to goes
public class XiaoChuAnm : MonoBehaviour
{
	string prefix;
	UISpriteAnimation usa;

	public void init(string _prefix)
	{
		prefix = _prefix;
		usa = (UISpriteAnimation)GetComponent("UISpriteAnimation");
		usa.namePrefix = prefix;
		usa.Reset();
	}

	void Update()
	{
		if (usa != null && !usa.isPlaying) {
			Destroy(transform.parent.gameObject);
		}
	}
}
