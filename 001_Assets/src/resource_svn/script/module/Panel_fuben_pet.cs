/*
 * Lays out the player's pets for formation type 1. Up to five sit at fixed slots under mc_my, and
 * the rest walk into a scrollable strip under Panel_pet_walk_out. Start caches both containers and
 * the five slot positions; load_pets then fills and saves the slot array through PetManager and
 * spawns the slotted pets, and walk_pets spawns every pet whose key id is not in that array. A
 * click moves a pet between the two containers and writes the changed slot array back, so
 * fuben1_pos and the scene stay in step.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
/// <summary>
/// Plain holder for an id with its star and jingying values, set by the constructor.
/// </summary>
public class OneFubenStar {
	public OneFubenStar(int _id,int _star,int _jingying) {
		id = _id;
		star = _star;
		jingying = _jingying;
	}

	public int id;
	public int star ;
	public int jingying;
}

public class FubenPetStand : MonoBehaviour
{
	public const string pre_one_pet = "pre_one_pet";

	const int fuben_pos_type = 1;
	List<OnePetInfo> my_pets ;
	Transform mc_my ;
	/// <summary>
	/// Local positions of the five slots under mc_my, indexed the same as fuben1_pos; they are
	/// added in Start, so show_petshow and click_pet need Start to have run.
	/// </summary>
	List<Vector3> pets_pos = new List<Vector3>();
	/// <summary>
	/// Slot array from PetManager for fuben_pos_type; each entry holds a pet key id, and 0 or -1
	/// marks an empty slot.
	/// </summary>
	int[] fuben1_pos;
	GameObject Panel_pet_walk_out ;

	void Start() {
		print("=======================================ZhuJieMian");
		Panel_pet_walk_out = transform.Find("Panel_pet_walk_out").gameObject;
		mc_my = transform.Find("mc_my");
		pets_pos.Add(new Vector3(16,-159,0));
		pets_pos.Add(new Vector3(-132,-67,0));
		pets_pos.Add(new Vector3(-63,55,0));
		pets_pos.Add(new Vector3(68,73,0));
		pets_pos.Add(new Vector3(146,-77,0));

		// With no pets, load_pets is skipped, my_pets stays null and walk_pets returns at once.
		if(UserInfoManager.my_pets.Count> 0)
		{
			load_pets();
		}
		walk_pets();	
	}
	/// <summary>
	/// 移除 武將們.
	/// </summary>
	public void remove_pets(){
		UIUtil.destroyChildren(mc_my);
	}	
	/// <summary>
	/// 装载阵型佛怒們.
	/// </summary>
	public void load_so_pets()
	{
		my_pets = UserInfoManager.my_pets;
		fuben1_pos = PetManager.get_pet_postion_by_fuben_type(fuben_pos_type);
		for(int i=0;i<fuben1_pos.Length;i++){
			print(i+"------fuben1_pos[i]---"+fuben1_pos[i]);
			// Fills each slot still at 0 with the pet at the same index in my_pets. For example,
			// slots [0,12,0,0,0] with three pets give slot 0 pet 0's id and slot 2 pet 2's id,
			// while slot 1 keeps 12; slots at -1 stay empty.
			if(fuben1_pos[i] == 0 && i < my_pets.Count)
			{
				fuben1_pos[i] = my_pets[i].data.id;
			}
		}
		// Writes the filled array back so later reads through PetManager see the same slots.
		PetManager.set_pet_postion_by_fuben_type(fuben_pos_type,fuben1_pos);
	}
	/// <summary>
	/// 装载武將们.
	/// </summary>
	public void load_pets() 
	{
		load_so_pets();
		int _count = my_pets.Count;
		UIUtil.destroyChildren(mc_my);		
		for(int i=0;i<_count;i++)
		{
			// Only slots 0-4 are read, and a slot whose key id finds no pet (null lookup), such as
			// -1, is skipped.
			if(i<5){
				OnePetInfo biginfo = UserInfoManager.get_petinfo_by_keyid(fuben1_pos[i]);
				if(biginfo != null) {
					show_petshow(biginfo,i);
				}
			}
		}
	}

	private void show_petshow(OnePetInfo biginfo,int i)
	{
		GameObject one = UIUtil.makeui("prefab/pre_one_pet_show");
		one.name = "pet_"+biginfo.data.id;
		one.transform.parent = mc_my;
		one.transform.localPosition = pets_pos[i];
		// Slots 1 and 2 get a negative x scale, so those pets face the other way.
		if(i==1||i==2){
			one.transform.localScale = new Vector3(-1.3f,1.3f,1f);
		}else{
			one.transform.localScale = new Vector3(1.3f,1.3f,1f);
		}
		one.AddComponent("PetShow");
		PetShow ps = (PetShow)one.GetComponent("PetShow");
		ps.init(biginfo);	

		Transform ui = one.transform.Find("mc_one_pet_action");
		UISprite mc_body_sprite = (UISprite)ui.Find("mc_body").GetComponent("UISprite");
		// The prefab's own body sprite is hidden and the fight picture for res_id is loaded onto
		// mc_body instead.
		mc_body_sprite.enabled = false;
		UIUtil.load_icon(ui.Find("mc_body").gameObject,"resource_svn/res/pet/fight_pic/"+biginfo.info.res_id,1000);
		
		one.AddComponent("UIDragScrollView");
		one.AddComponent("BoxCollider");
		BoxCollider bc =(BoxCollider) one.GetComponent("BoxCollider");
		bc.size = new Vector3(100,100,1);	
		bc.center = new Vector3(0,50,0);
		
		// One handler serves both slotted and walking pets; it tells them apart by parent.
		UIEventListener.Get(one).onClick = click_pet;
	}

	void click_pet(GameObject go) {
		// Anything not under Panel_pet_walk_out counts as slotted and is sent out to the strip; a
		// walking pet is put into the first free slot.
		if(go.transform.parent != Panel_pet_walk_out.transform) {
		// The key id is read back from the name set as "pet_"+id; Substring(4) drops the prefix,
		// so "pet_37" gives 37.
		int pet_keyid = int.Parse(go.name.Substring(4));
		int index = System.Array.IndexOf(fuben1_pos,pet_keyid);
		if(index >= 0){
			// -1 frees the slot, since remain_pos treats any value of 0 or below as free.
			fuben1_pos[index] = -1 ;
			PetManager.set_pet_postion_by_fuben_type(fuben_pos_type,fuben1_pos);
			go.transform.parent=Panel_pet_walk_out.transform;
			// x grows with the strip's child count, which already includes this pet, so it appears
			// past the others before walk_all_pets moves it.
			go.transform.localPosition = new Vector3(Panel_pet_walk_out.transform.childCount * 130,-400,0);
			UIDragScrollView script = (UIDragScrollView)go.GetComponent("UIDragScrollView");
			script.scrollView = (UIScrollView)Panel_pet_walk_out.GetComponent("UIScrollView");
			walk_all_pets();
		}
		}
		else
		{
			// With all five slots filled, remain_pos gives -1 and the click does nothing.
			int i = remain_pos(fuben1_pos);	
			print("++++"+i);
			if(i>=0){
				int pet_keyid = int.Parse(go.name.Substring(4));
				print("++++++++"+pet_keyid);
				fuben1_pos[i] = pet_keyid;	
				PetManager.set_pet_postion_by_fuben_type(fuben_pos_type,fuben1_pos);
				go.transform.parent = mc_my;
				go.transform.localPosition = pets_pos[i];
			}
		}
	}
	public void walk_all_pets() {
		int j=0;
		foreach(Transform child in Panel_pet_walk_out.transform)
		{
			// Each strip child tweens to local x = -260 + j*100 at speed 300, so the third child
			// (j=2) goes to -60; walk_petshow uses the same formula, so spacing matches.
			iTween.MoveTo(child.gameObject,iTween.Hash("x",-260+j*100,"islocal",true,"speed",300,"easetype",iTween.EaseType.linear));
			j++;
		}		
	}

	public void walk_pets() {
		if(my_pets == null) {
			return;
		}
		int _count = my_pets.Count;
		int j = 0;
		for(int i=0;i<_count;i++)
		{
			// Only pets not found in fuben1_pos walk in, and j counts just those, so strip
			// positions stay packed.
			int index = System.Array.IndexOf(fuben1_pos,my_pets[i].data.id);
			if(index < 0) {
				walk_petshow(my_pets[i],j);
				j++;
			}		
		}
	}

	private void walk_petshow(OnePetInfo biginfo,int i)
	{
		GameObject petshow = UIUtil.makeui("prefab/pre_one_pet_show");
		petshow.name = "pet_"+biginfo.data.id;
		petshow.transform.parent = Panel_pet_walk_out.transform;
		// Starts off to the right at 400+i*130; the tween at the end walks it in.
		petshow.transform.localPosition = new Vector3(400+i*130,-400,0);
		petshow.transform.localScale = new Vector3(-1.3f,1.3f,1f);
		petshow.AddComponent("PetShow");
		PetShow ps = (PetShow)petshow.GetComponent("PetShow");
		ps.init(biginfo);	
		
		Transform ui = petshow.transform.Find("mc_one_pet_action");
		
		UISprite mc_body_sprite = (UISprite)ui.Find("mc_body").GetComponent("UISprite");
		mc_body_sprite.enabled = false;
		UIUtil.load_icon(ui.Find("mc_body").gameObject,"resource_svn/res/pet/fight_pic/"+biginfo.info.res_id,1000);
		
		petshow.AddComponent("UIDragScrollView");
		petshow.AddComponent("BoxCollider");
		BoxCollider bc =(BoxCollider) petshow.GetComponent("BoxCollider");
		bc.size = new Vector3(100,100,1);	
		bc.center = new Vector3(0,50,0);
		
		UIEventListener.Get(petshow).onClick = click_pet;
		iTween.MoveTo(petshow,iTween.Hash("x",-260+i*100,"islocal",true,"speed",300,"easetype",iTween.EaseType.linear));
	}

	void click_pet_walk(GameObject go) {
		int i = remain_pos(fuben1_pos);	
		print("++++"+i);
		if(i>=0){
			int pet_keyid = int.Parse(go.name.Substring(4));
			print("++++++++"+pet_keyid);
			fuben1_pos[i] = pet_keyid;
			PetManager.set_pet_postion_by_fuben_type(fuben_pos_type,fuben1_pos);
			go.transform.parent = mc_my;
			go.transform.localPosition = pets_pos[i];
		}
	}

	private int remain_pos(int[] arr) {
		// Returns the first of slots 0-4 holding 0 or less, or -1 when all five hold ids; the
		// array needs at least five entries.
		for(int i=0;i<5;i++) {
			if(arr[i] <= 0) {
				return i;
			}
		}
		return -1;
	}	
	void OnDestroy() {
	}

}
