/*
 * Plays a burst animation on the "bomb" child using the baokai_ frames and destroys itself on the
 * last frame.
 */
using UnityEngine;

public class FlyStarBomb : MonoBehaviour{
	public UISpriteAnimation usa;
	void Start () {
		
		usa=(UISpriteAnimation)transform.Find("bomb").GetComponent("UISpriteAnimation");
		usa.namePrefix="baokai_";
		
	}
	
	public void Update(){
		if(usa!=null&&usa.currentframe==usa.frames-1){
			Destroy(this.gameObject);
		}
	}
	
}
