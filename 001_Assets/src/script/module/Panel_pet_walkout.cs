/*
 * Spawns one display object per owned pet under this transform, each starting at x 400+i*130 and
 * walking to -260+i*100 with the same setup as the formation panel's strip. A click looks for the
 * first free slot (value 0 or below) of formation type 1 and puts the pet's key id there.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelWalkOut : MonoBehaviour
{
	List<OnePetInfo> my_pets ;
	
	void Start() {
		load_pets();
	}
	/// <summary>
	/// 装载佛怒們.
	/// </summary>
	public void load_pets() 
	{
		my_pets = UserInfoManager.my_pets;
		// my_pets must already be set here; each pet becomes one object.
		print("my_pets"+my_pets.Count);		
		int _count = my_pets.Count;
		for(int i=0;i<_count;i++)
		{
			show_petshow(my_pets[i],i);
		}
	}

	private void show_petshow(OnePetInfo biginfo,int i)
	{
		GameObject petshow = UIUtil.makeui("prefab/pre_one_pet_show");
		petshow.name = "pet_"+biginfo.data.id;
		petshow.transform.parent = transform;
		petshow.transform.localPosition = new Vector3(400+i*130,-400,0);
		petshow.transform.localScale = new Vector3(-1.3f,1.3f,1f);
		petshow.AddComponent("PetShow");
		PetShow ps = (PetShow)petshow.GetComponent("PetShow");
		ps.init(biginfo);
		
		Transform ui = petshow.transform.Find("mc_one_pet_action");
		
		UISprite mc_body_sprite = (UISprite)ui.Find("mc_body").GetComponent("UISprite");
		mc_body_sprite.enabled = false;
		UIUtil.load_icon(ui.Find("mc_body").gameObject,"resource_svn/res/pet/fight_pic/"+biginfo.info.res_id,1000);
		iTween.MoveTo(petshow,iTween.Hash("x",-260+i*100,"islocal",true,"speed",300,"easetype",iTween.EaseType.linear));
		petshow.AddComponent("UIDragScrollView");
		petshow.AddComponent("BoxCollider");
		BoxCollider bc =(BoxCollider) petshow.GetComponent("BoxCollider");
		bc.size = new Vector3(100,100,1);	
		bc.center = new Vector3(0,50,0);
		
		UIEventListener.Get(petshow).onClick = click_pet;
	}
	void click_pet(GameObject go) {
		int[] fuben1_pos = PetManager.get_pet_postion_by_fuben_type(1);
		// The key id comes from the "pet_" name prefix; when all five slots hold ids, nothing
		// changes.
		int i = remain_pos(fuben1_pos);	
		if(i>=0)
		{
			fuben1_pos[i] = int.Parse(go.name.Substring(4));
		}
	}
	private int remain_pos(int[] arr) {
		// Same rule as the formation panel: the first of slots 0-4 at 0 or below, else -1.
		for(int i=0;i<5;i++) {
			if(arr[i] <= 0) {
				return i;
			}
		}
		return -1;
	}
}
