/*
 * loadcard loads the texture "pet/icon/" plus the id from Resources and shows it in a new
 * UITexture on this object, at depth 1000 and pixel-perfect size.
 */
using UnityEngine;

public class HeroIcon : MonoBehaviour {
	
	
	UITexture ut;
	
	public void loadcard(int id=10001){
		
		GameObject go=gameObject;
		
		Texture2D card = (Texture2D)Resources.Load("pet/icon/"+id);
		
		ut=NGUITools.AddWidget<UITexture>(go);

		ut.material=new Material(Shader.Find("Unlit/Transparent Colored"));
		ut.material.mainTexture=card;
		
		
		ut.transform.parent=go.transform;
		ut.transform.localPosition=new Vector3(0,0,-1);
		ut.depth=1000;
		ut.MakePixelPerfect();
	}
	
}
