/*
 * Queues floating text entries and spawns one prefab for each, 0.7 seconds apart. add appends an
 * entry and starts playback when idle. show_one reschedules itself until the list runs out, then
 * clears the list and goes idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyTxtManager : MonoBehaviour {

	public List<OneFlyAddShuxing> arr = new List<OneFlyAddShuxing>();
	public int index;
	public bool is_playing;
	public Transform mc_parent;

	public FlyTxtManager()
	{
	}

	public void add(OneFlyAddShuxing one,Transform parent)
	{
		arr.Add (one);
		// Every spawn uses the parent from the latest add, including entries queued earlier.
		mc_parent = parent;
		if (!is_playing) {
			is_playing = true;
			index = 0;
			show_one ();
		}
	}

	private void show_one()
	{
		// Count is read on each call, so entries added during playback are still shown. Three
		// entries added at once appear at 0, 0.7 and 1.4 seconds.
		if (index<arr.Count) {
			GameObject flyone = UIUtil.makeui ("prefab/pre_one_fly_add_shuxing");
			flyone.transform.parent = mc_parent;
			flyone.transform.localPosition = arr [index].start;
			flyone.transform.localScale = Vector3.one;
			FlyAddShuXing fs = flyone.GetComponent ("FlyAddShuXing") as FlyAddShuXing;
			fs.init (arr [index]);
			index++;
			Invoke ("show_one", 0.7f);
		} else {
			is_playing = false;
			arr = new List<OneFlyAddShuxing> ();
		}
	}
}

public class OneFlyAddShuxing
{
	public string txt;
	public Vector3 start;
	public Vector3 end;

	public OneFlyAddShuxing(string _txt,Vector3 _start,Vector3 _end)
	{
		txt = _txt;
		start = _start;
		end = _end;
	}
}
