/*
 * Runs the result screen at the end of a gathering session. init lays out the drop icons in rows
 * of five, shrinks the banner, glow and stars, then staggers iTween scale-ins and slide-ins with
 * Invoke'd star bursts over about 2.6 seconds. It also sends the final bar steps through
 * CaijiManager.finish_caiji and clears the session's chest rewards. Update spins the glow each
 * frame. The first OK click quits gathering mode and destroys this screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CaijiResult : MonoBehaviour
{
	private Transform mc_center;

	private int get_exp;

	private int need_exp;

	private int current_exp;

	private int add_every_frame = 1;

	private Transform win_guang;

	private Transform win_tiao;

	private Transform mc_goods;

	private Transform btn_ok;

	private Transform star1;

	private Transform star2;

	private Transform star3;

	private float scale60 = 0.6f;

	private bool exp_anm_bool;

	private bool btn_lock;

	/// <summary>
	/// Expects mc_center with children mc_goods, win_guang, btn_ok, win_tiao and star1 to star3.
	/// get_drops_list supplies the item ids and counts for the icons.
	/// </summary>
	public void init(List<NumGoods> get_drops_list)
	{
		mc_center = base.transform.Find("mc_center");
		mc_goods = mc_center.Find("mc_goods");
		win_guang = mc_center.Find("win_guang");
		btn_ok = mc_center.Find("btn_ok");
		for (int i = 0; i < get_drops_list.Count; i++)
		{
			GameObject gameObject = BagManager.make_quality_icon(get_drops_list[i].item_id, mc_goods, 2);
			// Five icons per row, 110 apart, starting 60 down. Index 7 lands at column 2, row 1,
			// which is (220, -170).
			gameObject.transform.localPosition = new Vector3(i % 5 * 110, -(i / 5) * 110 - 60);
			GameObject gameObject2 = gameObject.transform.Find("txt").gameObject;
			UIUtil.showTxt(gameObject2, get_drops_list[i].item_num);
		}
		UIEventListener.Get(btn_ok.gameObject).onClick = click_ok;
		need_exp = Role_expInfo.getItem(4200301 + UserInfoManager.base_info.user_level).role_exp;
		get_exp = 8;
		current_exp = GongShi.get_current_level_exp();
		print(need_exp + "___need_ex   get_exp=" + get_exp + "----current_exp" + current_exp);
		star1 = mc_center.Find("star1");
		star2 = mc_center.Find("star2");
		star3 = mc_center.Find("star3");
		win_tiao = mc_center.Find("win_tiao");
		// Banner, glow and stars start nearly invisible so the tweens below can scale them in.
		win_tiao.localScale = new Vector3(0.1f, 0.1f, 0f);
		win_guang.localScale = new Vector3(0.1f, 0.1f, 0f);
		star1.localScale = new Vector3(0.001f, 0.001f, 0f);
		star2.localScale = new Vector3(0.001f, 0.001f, 0f);
		star3.localScale = new Vector3(0.001f, 0.001f, 0f);
		// Goods start off to the right at x 400 and the button below at y -700. They slide to x
		// -260 after 1.8 seconds and to y -355 after 2.6 seconds.
		mc_goods.localPosition = new Vector3(400f, -50f, 0f);
		btn_ok.localPosition = new Vector3(0f, -700f, 0f);
		iTween.ScaleTo(win_guang.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(win_tiao.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		// Stars appear 0.6 seconds apart, at delays of 0.3, 0.9 and 1.5. The middle one ends
		// larger, at 1.2 x 0.6 = 0.72.
		iTween.ScaleTo(star1.gameObject, iTween.Hash("delay", 0.3f, "x", scale60, "y", scale60, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(star2.gameObject, iTween.Hash("delay", 0.9f, "x", scale60 * 1.2f, "y", scale60 * 1.2f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(star3.gameObject, iTween.Hash("delay", 1.5f, "x", scale60, "y", scale60, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(mc_goods.gameObject, iTween.Hash("delay", 1.8f, "x", -260, "islocal", true));
		iTween.MoveTo(btn_ok.gameObject, iTween.Hash("delay", 2.6f, "y", -355, "islocal", true));
		// Each burst fires 0.25 seconds after its star's delay, near the end of its 0.3 second
		// scale-in. Invoke finds these methods by name.
		Invoke("show_effect1", 0.55f);
		Invoke("show_effect2", 1.15f);
		Invoke("show_effect3", 1.75f);
		Invoke("exp_anm_bool_true", 2.2f);
		// Set so the first OK click gets through; click_ok clears it.
		btn_lock = true;
		// The final steps go out first, then chest rewards are cleared, so later
		// get_item_this_time calls no longer include them.
		CaijiManager.finish_caiji();
		SoundManager.playSoundByID("snd/fight/game_win");
		CaijiManager.baoxiang_reward = new List<NumGoods>();
	}

	private void exp_anm_bool_true()
	{
		exp_anm_bool = true;
	}

	private void show_effect1()
	{
		GameObject gameObject = UIUtil.makeui("prefab/pre_one_fuben_effect");
		gameObject.transform.parent = mc_center;
		gameObject.transform.localScale = Vector3.one * 3f;
		// The burst shares mc_center as parent with the stars, so a star's local position places
		// it on that star.
		gameObject.transform.localPosition = star1.localPosition;
	}

	private void show_effect2()
	{
		GameObject gameObject = UIUtil.makeui("prefab/pre_one_fuben_effect");
		gameObject.transform.parent = mc_center;
		gameObject.transform.localScale = Vector3.one * 3f;
		gameObject.transform.localPosition = star2.localPosition;
	}

	private void show_effect3()
	{
		GameObject gameObject = UIUtil.makeui("prefab/pre_one_fuben_effect");
		gameObject.transform.parent = mc_center;
		gameObject.transform.localScale = Vector3.one * 3f;
		gameObject.transform.localPosition = star3.localPosition;
	}

	/// <summary>
	/// Ends 180 below the start, after a 20 up jump and a 200 down move. It shrinks from 1.5 times
	/// its current scale back to scale60. show_star2 ends at 1.3 x scale60 instead.
	/// </summary>
	public void show_star1()
	{
		star1.localPosition += new Vector3(0f, 20f);
		iTween.MoveTo(star1.gameObject, iTween.Hash("y", star1.localPosition.y - 200f, "islocal", true, "time", 0.3f));
		NGUITools.SetActive(star1.gameObject, true);
		star1.localScale *= 1.5f;
		iTween.ScaleTo(star1.gameObject, iTween.Hash("x", scale60, "y", scale60, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}

	public void show_star2()
	{
		star2.localPosition += new Vector3(0f, 20f);
		iTween.MoveTo(star2.gameObject, iTween.Hash("y", star2.localPosition.y - 200f, "islocal", true, "time", 0.3f));
		NGUITools.SetActive(star2.gameObject, true);
		star2.localScale *= 1.5f;
		iTween.ScaleTo(star2.gameObject, iTween.Hash("x", scale60 * 1.3f, "y", scale60 * 1.3f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}

	public void show_star3()
	{
		star3.localPosition += new Vector3(0f, 20f);
		iTween.MoveTo(star3.gameObject, iTween.Hash("y", star3.localPosition.y - 200f, "islocal", true, "time", 0.3f));
		NGUITools.SetActive(star3.gameObject, true);
		star3.localScale *= 1.5f;
		iTween.ScaleTo(star3.gameObject, iTween.Hash("x", scale60, "y", scale60, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}

	private void Update()
	{
		// One degree per frame, so the spin speed follows the frame rate.
		win_guang.localEulerAngles += new Vector3(0f, 0f, 1f);
	}

	private void click_ok(GameObject btn)
	{
		// The button slides off on every click. Only a click while btn_lock is set quits and
		// destroys this screen.
		iTween.MoveTo(btn_ok.gameObject, iTween.Hash("y", -755, "islocal", true));
		if (btn_lock)
		{
			btn_lock = false;
			CaijiManager.click_quit();
            UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
