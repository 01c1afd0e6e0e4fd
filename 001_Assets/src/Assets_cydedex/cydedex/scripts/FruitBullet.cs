/*
 * Flies a spinning bullet sprite along a parabola from start to end over t frames. When it arrives
 * it damages the target pet, may spawn a blast, and returns to the pool.
 */
using UnityEngine;

public class FruitBullet : MonoBehaviour {

	float posX=430f;
	float posY=210f;
	
	float initX=180f;
	float initY=230f;
	int t=50; 
	
	
	float xdiff;
	float ydiff;
	
	float h=-0.5f;
	
	int currTime;

	GameObject pet_be_attack;

	Vector3 rotate_spd;

	int dmg;

	int bullettype;

	bool is_baoji;

	public bool is_my=false;

	
	public static int  step=1;
	public void init(Vector3 start,Vector3 end, int _t,GameObject _pet_be_attack ,int _dmg,int _bullettype,bool _is_baoji,bool my_bullet)
	{
		is_my=my_bullet;

		is_baoji=_is_baoji;
		

		bullettype=_bullettype;

		rotate_spd=new Vector3(0,0,(float)(MathUtil.randomInt(6,12)));
		dmg=_dmg;

		pet_be_attack=_pet_be_attack;

		initX=start.x;
		initY=start.y;

		posX=end.x;
		posY=end.y;

		
		t=_t;
		
		xdiff=(posX-initX)/t;
		// ydiff adds back the total fall h*(t(t+1)/2) so the arc ends at end.y. With t=50 and
		// h=-0.5 the fall is 637.5, which adds 12.75 upward per frame.
		ydiff=(posY-initY-h*(t*(t+1)/2))/t ;
		
		currTime=0;
		
		
		transform.localScale=new Vector3(0.9f,0.9f,0.0f);
		
		UIUtil.changeSprite(transform.Find("mc_bullet").gameObject,bullettype.ToString());
		
	}
	
	
	// Update is called once per frame
	void Update () {
		transform.localEulerAngles+=rotate_spd;
		// The position comes from the frame count, not from accumulated movement; t(t+1)/2 is
		// always a whole number, so the int division loses nothing.
		transform.localPosition=new Vector3(initX+currTime* xdiff, initY+currTime* ydiff+h*(currTime*(currTime+1)/2), 0f);
		// step is static, so changing it changes the pace of every bullet.
		currTime+=step;
		
		if(currTime>=t){
			
			attack();

			make_bomb();

			MyPool.Despawn("pre_one_bullet",transform,transform.parent.parent);

			// Only bullets flagged as the player's own announce that their attack has finished.
			if(is_my){
				OtherEvent.owner.publish(new EventData("event_one_bullet_attack_finished" ,null));
			}
			
		}
		
	}
	
	void make_bomb(){
		// A blast appears on every critical hit, and otherwise when randomInt(0,100) returns below
		// 50.
		if(is_baoji||MathUtil.randomInt(0,100)<50){

			GameObject go=UIUtil.makeui("pre_one_bullet_bomb");
			go.transform.parent=FightPets.mc_bullets;
			go.transform.localScale=Vector3.one;
			go.transform.localPosition=transform.localPosition;
		}
	}
	
	void attack (){
		if(pet_be_attack!=null){
			PetAction PetActionini = (PetAction)pet_be_attack.GetComponent("PetAction");  
			PetActionini.be_attack(bullettype,dmg,0,1,false,is_baoji);
		}
	}
}
