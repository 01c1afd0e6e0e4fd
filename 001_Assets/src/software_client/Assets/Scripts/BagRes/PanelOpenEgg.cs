/*
 * Plays a chest-opening sequence for a reward list. The chest scales in, and clicks one to four
 * each replay a short sprite loop. The fifth click plays the opening frames, removes the chest and
 * starts the light spinning. Rewards then fly in one every half second to a five-column grid.
 * After the last one, the bag is told to redraw and the OK button appears, which closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelOpenEgg : MonoBehaviour
{
	private List<NumGoods> get_goods_list;
	private Transform icons;
	private int fly_index;
	private bool rotate_bool;
	private Transform bg_light;

	private Vector3 ro = new Vector3 (0, 0, 1);
	List<int> arr = new List<int> ();
	int cishu;
	int index;

	public void init (List<NumGoods> _rewards)
	{
		get_goods_list = _rewards;
		icons = transform.Find ("icons");
		fly_index = 0;
		CancelInvoke ("fly_one_goods");
		arr.Add (0);
		arr.Add (1);
		arr.Add (2);
		transform.Find ("baoxiang").localScale = new Vector3 (0.1f, 0.1f, 1);
		iTween.ScaleTo (transform.Find ("baoxiang").gameObject, iTween.Hash ("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
		NGUITools.SetActive (transform.Find ("btn_ok").gameObject, false);
		bg_light = transform.Find ("light");
		UIEventListener.Get (transform.Find ("baoxiang").Find ("Sprite").gameObject).onClick = click_egg;
	}

	void click_egg (GameObject go)
	{
		// Each click restarts the frame counter that Update steps through.
		cishu ++;
		index = 0;
	}

	void show_reward ()
	{
		Destroy (transform.Find ("baoxiang").gameObject);
		InvokeRepeating ("fly_one_goods", 0.1f, 0.5f);	
	}

	void show_effect1 ()
	{
		//显示爆炸效果
		GameObject eff = UIUtil.makeui ("prefab/pre_one_fuben_effect");
		eff.transform.parent = transform.Find ("baoxiang");
		eff.transform.localScale = Vector3.one * 2.5f;
		eff.transform.localPosition = new Vector3 (0, 132, 0);
	}

	void fly_one_goods ()
	{
		if (fly_index < get_goods_list.Count) {
			NumGoods ng = get_goods_list [fly_index];
			GameObject icon = BagManager.make_quality_icon (ng.item_id, icons, 2);
			icon.transform.localPosition = new Vector3 (0, 200, 0);
			icon.transform.localEulerAngles = new Vector3 (0, 0, 90);
			UIUtil.showTxt (icon.transform.Find ("txt").gameObject, ng.item_num);
			// Five per row, 120 apart, centred on 0: fly_index 7 gives x = 120*2 - 240 = 0 and y =
			// -120*1 = -120.
			int _x = 120 * (fly_index % 5) - 240;
			int _y = -120 * (fly_index / 5);
			iTween.MoveTo (icon, iTween.Hash ("x", _x, "y", _y));
			iTween.RotateTo (icon, iTween.Hash ("z", 0, "islocal", true));
			fly_index++;
		} else {
			EventPublisher.owner.publish (new EventData ("event_reshow_bag"));
			CancelInvoke ("fly_one_goods");
			NGUITools.SetActive (transform.Find ("btn_ok").gameObject, true);
			UIEventListener.Get (transform.Find ("btn_ok").gameObject).onClick = click_ok;
		}
	}

	void click_ok (GameObject go)
	{
		Destroy (gameObject);
	}

	void Update ()
	{
		if (rotate_bool) {
			bg_light.localEulerAngles += ro;
		} else if (cishu > 0 && cishu < 5) {
			// The sprite changes every three frames, and clamping index at 8 keeps index/3 within
			// 0 to 2. So the loop holds on its third sprite until the next click.
			UIUtil.changeSprite (transform.Find ("baoxiang").Find ("Sprite").gameObject, "kaidan_000" + index / 3);
			index ++; 
			if (index == 9) {
				index = 8;
			}
		} else if (cishu >= 5) {
			// From the fifth click, index runs from 1 to 4, showing kaidan_0001 to kaidan_0004.
			// When it reaches 5, the light spin and the reward fly-out start instead of another
			// frame.
			index ++;
			if (index == 5) {
				rotate_bool = true;
				show_reward ();
			} else {
				UIUtil.changeSprite (transform.Find ("baoxiang").Find ("Sprite").gameObject, "kaidan_000" + index);
			}
		}
	}
}
