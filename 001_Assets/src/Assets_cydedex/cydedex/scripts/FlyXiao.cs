/*
 * Flies a sprite chosen by its type linearly at speed 800 to a target, while shrinking to half
 * scale and spinning for 0.5 seconds. On arrival it publishes fly_finished with the type and
 * returns to the pool.
 */
using UnityEngine;

public class FlyXiao : MonoBehaviour{
	
	public const string fly_finished="fly_finished";
	
	int type;

	public void init(Vector3 aim,int _type){
		
		type=_type;
		
		// The sprite name is the type plus an underscore, e.g. type 3 uses "3_".
		string bbb=type+"_";
		UIUtil.changeSprite(transform.Find("xiao_bg").gameObject,bbb);
		
		iTween.ScaleTo(gameObject,iTween.Hash(
				"easetype",iTween.EaseType.easeInBack,
				"x",0.5f,
				"y",0.5f,
				"time",0.5f
				));
		
		iTween.MoveTo(gameObject,iTween.Hash(
				"easetype",iTween.EaseType.linear,
				"x",aim.x,
				"y",aim.y,
				"speed",800,
			    "oncomplete","move_finished",
				"oncompletetarget",gameObject
				));
		
		
		iTween.RotateTo(gameObject,iTween.Hash(
				"easetype",iTween.EaseType.linear,
				"z",Random.Range(-360,360),
				"time",0.5f
				));
	}

	void move_finished(){
		
		EventPublisher.owner.publish(new EventData(fly_finished,type));
		MyPool.Despawn("prefab/pre_one_xiao_fly",transform);
	}
	
}
