/*
 * Animates one gathering bar. It shows the bar's count and moves its caijitiao sprite's fill
 * toward step / combine_num, adding 0.02 per frame in Update. get_one adds a step, and at
 * combine_num it wraps, adds one item, resets the fill, pulses the item icon and sends a 2005
 * request for one get_goods_id. init must run before Update, which uses uis_step.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaijiTiao : MonoBehaviour
{
	private CaijiOneTiaoData data;

	private UISprite uis_step;

	private UISprite uis_slow_step;

	private GameObject wuping;

	private bool bool_start;

	private float fillAmount;

	public void init(CaijiOneTiaoData _data, GameObject _wuping)
	{
		bool_start = true;
		wuping = _wuping;
		data = _data;
		update_num();
		uis_step = (UISprite)base.transform.Find("caijitiao").gameObject.GetComponent("UISprite");
		print("+++++++++data.combine_num++++++++" + data.combine_num);
		update_step();
	}

	private void update_step()
	{
		fillAmount = (float)data.step / (float)data.combine_num;
	}

	private void update_num()
	{
		UIUtil.showTxt(base.transform.Find("txt_num").gameObject, data.num);
	}

	public void get_one()
	{
		bool_start = true;
		data.step++;
		data.step_add_num++;
		if (data.step >= data.combine_num)
		{
			// Wraps rather than zeroing. With combine_num 4, step goes 3 to 4 to 0.
			data.step %= data.combine_num;
			data.num++;
			data.this_get_num++;
			update_num();
			uis_step.fillAmount = 0f;
			iTween.ScaleTo(wuping, iTween.Hash("x", 1.8f, "y", 1.8f, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutCubic));
			iTween.ScaleTo(wuping, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "delay", 0.2f, "easeType", iTween.EaseType.easeInCubic));
			List<NumGoods> list = new List<NumGoods>();
			NumGoods numGoods = new NumGoods();
			numGoods.item_id = data.get_goods_id;
			numGoods.item_num = 1;
			list.Add(numGoods);
			PhpManager.request(new cmd_req_2005(LoginProcess.key_id, list));
		}
		else
		{
			iTween.ScaleTo(wuping, iTween.Hash("x", 1.4f, "y", 1.4f, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutCubic));
			iTween.ScaleTo(wuping, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "delay", 0.2f, "easeType", iTween.EaseType.easeInCubic));
		}
		update_step();
	}

	private void Update()
	{
		if (bool_start)
		{
			// The fill only rises gradually. When the target is lower, the else branch sets it at
			// once.
			if (uis_step.fillAmount < fillAmount)
			{
				uis_step.fillAmount += 0.02f;
			}
			else
			{
				uis_step.fillAmount = fillAmount;
				bool_start = false;
			}
		}
	}
}
