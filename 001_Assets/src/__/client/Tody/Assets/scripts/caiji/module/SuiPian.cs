/*
 * Animates a shard every frame: a random drift (mostly downward, upward with about a one-in-five
 * chance), a random spin direction, and shrinking until the scale reaches zero, when it destroys
 * itself.
 */
using UnityEngine;

public class SuiPian : MonoBehaviour {
	
	Vector3 move;
	Vector3 ro;
	Vector3 scale;
 	
	void Start () {
		move = new Vector3(MathUtil.randomInt(-6,6),MathUtil.randomInt(-6,-3),0);
		if(Random.Range(1,100)<20){
			move = new Vector3(MathUtil.randomInt(-6,6),MathUtil.randomInt(3,6),0);
		}
		ro = new Vector3(0,0,MathUtil.randomInt(8,16));
		if(Random.Range(1,100)<50){
			ro *=-1;
		}
		float temp = Random.Range(0.01f,0.02f);
		scale = new Vector3(temp,temp,0);
	}
	
	void Update () {
		transform.localPosition +=move*2;
		transform.localEulerAngles +=ro;
		transform.localScale -=scale;
		if(transform.localScale.x<=0){
			Destroy(gameObject);
		}
	}
}
