/*
 * Uses the same bounce-then-fly flow as DropGoods, with random speeds, three bounces, a coin sound
 * and the target (-290, 530). It publishes goods_num rather than the id, but still needs a
 * non-zero goods_id before it will fly.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class DropGoodsGold : MonoBehaviour
{
	public const string gold_move_to_box_finished = "gold_move_to_box_finished";
	int land ;
	int goods_id;
	int goods_num;

	float spdx;
	float spdy;
	private float spdy_max;
	int hit_land_times;
	bool finish_fall ;
	bool fly_goods_bool;
	
	void Start()
	{
		spdy = UnityEngine.Random.Range(15f,20f);
		spdx = UnityEngine.Random.Range(-4f,-1f);
		spdy_max = spdy;
		land = 173;
		SoundManager.playSoundByID("snd/fight/UI_coin");
	}
	public void init(int id,int num)
	{
		goods_id = id;
		goods_num = num;
	}

	void Update()
	{
		if(fly_goods_bool)
		{
			return;
		}
		if(!finish_fall)
		{
			// Each landing rebounds at 60% of this coin's own random start speed; for example, 18
			// rebounds at 10.8.
			if(hit_land_times < 3)
			{
				spdy -= FruitBullet.step;
				transform.localPosition += new Vector3(spdx,spdy,0);
				
				if(transform.localPosition.y<land)
				{
					spdy = 0.6f * spdy_max;
					transform.localPosition += new Vector3(spdx,spdy,0);
					
					hit_land_times++;
				}
			}
			else
			{
				finish_fall = true;
				UIEventListener.Get(transform.Find("mc_drop").gameObject).onClick = click_goods;
				Invoke("fly_goods",1f);
			}
		}
	}
	void click_goods(GameObject go)
	{
		// Prevents the timed flight from firing after a click has already started it.
		CancelInvoke("fly_goods");
		fly_goods();
	}

	void fly_goods()
	{
		if(goods_id!=0)
		{
			iTween.MoveTo(gameObject,iTween.Hash(
											"x",-290,
											"y",530,
											"islocal",true,
											"easeType", iTween.EaseType.easeOutCubic,
											"time",0.4,
											"oncomplete", "move_com", "oncompletetarget", gameObject
												));
			fly_goods_bool = true;
		}
	}
	void move_com()
	{
		EventPublisher.owner.publish(new EventData(gold_move_to_box_finished,goods_num));
		Destroy(gameObject);
	}
}
