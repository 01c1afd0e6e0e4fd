/*
 * Builds a grid of head icons from entry 0 plus the res_id of each base pet the player owns,
 * creating one icon per frame in a coroutine. A click sends request 1030 with that head value.
 * Each icon object is named after its head value so the click handler can read it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelHead : MonoBehaviour
{
	Transform mc_bottom;	
	Transform mc_top;
	Transform icons;
	void Start() {
		mc_bottom = transform.Find("mc_bottom");
		icons = mc_bottom.Find("Panel_reward").Find("icons");
		StartCoroutine(init());
	}

	IEnumerator init() {
		List<int> heads = new List<int>();
		List<int> all_my_pets_id = new List<int>();
		heads.Add(0);
		List<Pet_baseInfo> allpets = Pet_baseInfo.getItems();	
		for(int k=0;k < UserInfoManager.my_pets.Count;k++)
		{
			all_my_pets_id.Add(UserInfoManager.my_pets[k].info.id);
		}
		for(int i=0;i < allpets.Count;i++)
		{
			// Walks the full base table, not my_pets, so heads follow table order and each owned
			// base id adds one entry even if owned more than once.
			if(all_my_pets_id.IndexOf(allpets[i].id) >= 0){
				heads.Add(Pet_baseInfo.getItem(allpets[i].id).res_id);			
			}
		}
		for(int i=0;i<heads.Count;i++)
		{
			GameObject one = UIUtil.makeui("prefab/pre_one_head");
			one.transform.parent = icons;
			// Four per row, 130 apart: i=5 gives x = 130*1-260+65 = -65 and y = -130.
			int _x = 130*(i%4)-260+65; 
			int _y = -130*(i/4); 
			one.transform.localPosition = new Vector3(_x,_y,0);
			one.transform.localScale = Vector3.one;
			UIEventListener.Get(one.transform.Find("icon").gameObject).onClick = click_one;
			Transform icon = UIUtil.load_icon(one.transform.Find("icon").gameObject,"resource_svn/res/pet/icon/"+heads[i],2);
			Transform side = UIUtil.load_icon(one.transform.Find("icon").gameObject,"resource_svn/res/pet/touxiang/side",3);
			one.transform.Find("icon").gameObject.AddComponent("UIDragScrollView");
			one.name = ""+heads[i];
			// Yields one frame per icon; the close button is wired only after all icons exist.
			yield return 0;
		}
		UIEventListener.Get(mc_bottom.Find("btn_close").gameObject).onClick = click_close;
		yield return 0;
	}
	
	void click_one(GameObject go) {
		// The clicked object is the child "icon", so its parent's name holds the head value.
		int _head_id = int.Parse(go.transform.parent.name);
		PhpManager.request(new cmd_req_1030(LoginProcess.key_id,_head_id));
	}
	
	void click_close(GameObject go) {
		Destroy(gameObject);
	}
}
