/*
 * Shows frame 00 of the sprite set named by the low_high prefix. One second later it shows the
 * sibling xiao_bg with frame 04 of the same set, shows mc_ro, and destroys itself.
 */
using UnityEngine;

public class KaiBaoXiangAnm : MonoBehaviour
{
	private int total_frames;
	private int index;
	private bool _active = false;
	private UISpriteAnimation usa;
	string low_high = "high";
	public void init(string _low_high = "low") {
		low_high = _low_high;
		UIUtil.changeSprite(transform.Find("Sprite").gameObject,low_high+"_baoxiang00");
		// The one-second timer starts only from init; destroy then needs the parent to have
		// children xiao_bg and mc_ro.
		Invoke("destroy",1f);
	}
	
	public void destroy() {
		NGUITools.SetActive(transform.parent.Find("xiao_bg").gameObject,true);
		UIUtil.changeSprite(transform.parent.Find("xiao_bg").gameObject,low_high+"_baoxiang04");
		NGUITools.SetActive(transform.parent.Find("mc_ro").gameObject,true);
		Destroy(gameObject);
	}
}
