using UnityEngine;

public class FruitBulletBomb : MonoBehaviour {


	
	UISpriteAnimation usa;
	
	
	void Start () {
		
		usa=(UISpriteAnimation)transform.Find("xiao_bg").gameObject.GetComponent("UISpriteAnimation");
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!usa.isPlaying){
			Destroy(this.gameObject);
		}
	}
}
