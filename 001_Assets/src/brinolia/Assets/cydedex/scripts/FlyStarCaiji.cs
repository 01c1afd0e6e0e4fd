/*
 * Steers a star toward a target like a homing missile, as FlyStar does. Speed grows by 8 per frame
 * until it is twice the starting value. When the star arrives, or after 100 frames, it publishes
 * fly_finished with its type and destroys itself instead of returning to a pool.
 */
using UnityEngine;

public class FlyStarCaiji : MonoBehaviour{
	
	public const string fly_finished="fly_finished";
	
	int step;
	int type;
	
	
	Transform jian;
	
	Vector3 plane;
	
	bool move_bool;
	
	int misslespeed;
	
	int misslespeed_max;
	
	bool is_scale;
	// 增加的一个参数 所有环绕的飞行物都加上  
	int omega = 20;  
	
	public void init(Vector3 aim,int _type,int _omega=15,int _spd=700,bool _scale=false){
		omega=_omega;
		type=_type;
		is_scale=_scale;
		move_bool=true;
		plane = aim;
		jian =transform;
		misslespeed=_spd;
		misslespeed_max=misslespeed*2;
		
		// Overrides the omega passed in with a random turn rate from MathUtil.randomInt(9,12).
		omega=MathUtil.randomInt(9,12);
		step=0;
	}
	
	void Update(){
		if(move_bool){
			
			if(is_scale){
				transform.localScale*=(0.98f);
			}
			
			
			if(misslespeed<misslespeed_max){
				
				misslespeed+=8;
			}
			
			step++;

			
			float XX = jian.localPosition.x - plane.x;  
			float YY = jian.localPosition.y - plane. y;  
			float angle = (270+Mathf.Atan2(YY, XX) * 180 / Mathf.PI)%360;
			// The turn still needed, from 0 to 360. A target of 350 with a heading of 10 gives
			// 340, which is over 180, so the star turns by -omega to 10-omega.
			float delta_angle = (angle - jian.localEulerAngles.z + 360) %360;
			float momiga = delta_angle <= 180 ? 1 : -1;  
			float aim_angle = (delta_angle < 180 && delta_angle > omega||(delta_angle>180&&360-delta_angle>omega)) ? jian.localEulerAngles.z + omega * momiga : angle; 
			jian.localEulerAngles = new Vector3 (0,0,aim_angle);
			
			float x_spd=misslespeed*Mathf.Sin(jian.localEulerAngles.z*Mathf.PI/180);
			float y_spd=-misslespeed*Mathf.Cos(jian.localEulerAngles.z*Mathf.PI/180);
			transform.localPosition += new Vector3 (x_spd, y_spd, 0) * Time.deltaTime;  
			
			
			float distance=Vector3.Distance(transform.localPosition,plane);
			// Ends on arrival within one frame of travel, or after 100 steps if the target is
			// never reached.
			if(distance<=Mathf.Sqrt(x_spd*x_spd+y_spd*y_spd)*Time.deltaTime ||step>100){
				EventPublisher.owner.publish(new EventData(fly_finished,type));
				
				Destroy(this.gameObject);
			}
			
		}
	}
	
	
}
