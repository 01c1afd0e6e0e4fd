/*
 * Moves a pooled effect in a straight line at speed 800 to the aim point's x and y using iTween.
 * On arrival it publishes event_fly_skill_nuqi_finished on OtherEvent and returns itself to its
 * pool.
 */
using UnityEngine;

public class FlySkillNuqi : MonoBehaviour{
	
	public const string fly_finished="fly_finished";
	
	int step;

	Transform jian;
	
	Vector3 plane;

	bool move_bool;

	int misslespeed;
	
	int misslespeed_max;
	
	bool is_scale;
    // 增加的一个参数 所有环绕的飞行物都加上  
    int omega = 20;  
	
	public void init(Vector3 aim,int _omega=20,int _spd=500,bool _scale=false){
		
		iTween.MoveTo(gameObject,iTween.Hash(
				"easetype",iTween.EaseType.linear,
				"x",aim.x,
				"y",aim.y,
				"speed",800,
				"oncomplete","move_finished",
				"oncompletetarget",gameObject
				));
	}

	void move_finished(){
		
		OtherEvent.owner.publish(new EventData("event_fly_skill_nuqi_finished",null));

		MyPool.Despawn("prefab/pre_one_xiao_skill_nuqi",transform);
	}
	
}
