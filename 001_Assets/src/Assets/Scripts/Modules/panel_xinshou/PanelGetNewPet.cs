/*
 * Plays a timed reveal of a newly obtained pet card, then removes itself. init fills the card from
 * the pet's base data, hides the stars above its star count and schedules show_finished one second
 * later. show_finished turns on a spinning light, then either waits for a click on the background
 * or, when the flag is set, plays a level-up effect and shows an item icon with the given count.
 * Both endings publish event_get_new_pet_anm_finished with the pet id before destroying the panel.
 */
using UnityEngine;

public class PanelGetNewPet : MonoBehaviour {
	private Pet_baseInfo info;
	private bool rotate_bool;
	private Transform bg_light;
	private bool pet_to_2100001;
	private int item_num;
	/// <summary>
	/// Added to the light's Euler angles on every frame, so the light turns one degree around z per
	/// frame and its speed follows the frame rate.
	/// </summary>
	private Vector3 ro = new Vector3(0,0,1);

	public PanelGetNewPet()
	{
	}

	public void init(int pet_id,bool _pet_to_2100001=false,int _item_num=0)
	{
		item_num = _item_num;
		pet_to_2100001 = _pet_to_2100001;
		info = Pet_baseInfo.getItem (pet_id);

		Destroy (transform.Find ("card").Find ("pet_card_huode").Find ("Texture").gameObject);

		bg_light = transform.Find ("card").Find ("bg_light");
		NGUITools.SetActive (bg_light.gameObject, false);

		UIUtil.showTxt (transform.Find ("card").Find ("pet_card_huode").Find ("txt_name").gameObject, info.name);
		UIUtil.changeSprite (transform.Find ("card").Find ("pet_card_huode").Find ("mc_type").gameObject, "pet_xibie" + info.type);

		// This is a delayed call by method name, so renaming show_finished without changing this
		// string would stop the rest of the reveal from running.
		Invoke ("show_finished",1f);


		UIUtil.load_icon (transform.Find ("card").Find ("pet_card_huode").Find ("Sprite").gameObject, "resource_svn/res/pet/pet_card/" + info.res_id,1000,1,false,false);
		UIUtil.load_icon (transform.Find ("card").Find ("pet_card_huode").Find ("di").gameObject, "resource_svn/res/pet/kuang/" + info.star,1000,1,false,false);

		int star = info.star;
		Transform stars = transform.Find ("card").Find ("pet_card_huode").Find ("stars");
		// Hides the children star{star} through star5. With star 3, star3, star4 and star5 are
		// hidden and the row moves to x = (6-3)*17 = 51.
		for(int i=star;i<6;i++)
		{
			NGUITools.SetActive(stars.Find("star"+i).gameObject,false);
		}
		stars.localPosition = new Vector3((6-star)*17,0,0);
		SoundManager.playSoundByID ("snd/ui/pet_card_huode");
	}

	void Update () {
		if(rotate_bool)
		{
			// bg_light is assigned in init, before show_finished can set the flag one second
			// later.
			bg_light.localEulerAngles += ro;
		}
	}

	private void show_finished()
	{
		SoundManager.playSoundByID ("snd/pet/"+info.res_id);
		NGUITools.SetActive (bg_light.gameObject, true);
		rotate_bool = true;

		if (!pet_to_2100001) {
			// The click handler is attached only here, so clicks during the first second do
			// nothing.
			UIEventListener.Get (transform.Find ("bg").gameObject).onClick = click_bg;
		} else {
			show_anm();
		}
	}

	private void show_anm()
	{
		SoundManager.playSoundByID ("snd/ui/star_up");
		GameObject one = UIUtil.makeui ("prefab/pre_one_jinhua_level_up");
		one.transform.parent = transform.Find ("card");
		one.transform.localPosition = new Vector3 (0, 0, 0);
		one.transform.localScale = Vector3.one;
		Invoke ("show_pet_to_2100001",1);
	}

	private void show_pet_to_2100001()
	{
		NumGoods get_good = new NumGoods ();
		get_good.item_id = config.pet_update_star_need_id;
		get_good.item_num = item_num;
		show_goods (transform.Find ("card").gameObject, get_good);
	}

	public void show_goods(GameObject one,NumGoods get_good)
	{
		GameObject icon = BagManager.make_quality_icon (get_good.item_id, one.transform,2,false,false);
		icon.transform.parent = one.transform;
		// The icon starts almost invisible and the tween grows it to 1 on x and y. destroy_again
		// removes the whole panel one second later.
		icon.transform.localScale = new Vector3(0.01f,0.01f,0.1f);
		icon.transform.localPosition = one.transform.localPosition;
		icon.name = "icon" + one.name;

		UIUtil.showTxt (icon.transform.Find ("txt").gameObject, get_good.item_num);

		iTween.ScaleTo (icon, iTween.Hash ("x",1,"y",1));
		Invoke ("destroy_again",1f);
	}

	private void click_bg(GameObject go)
	{
		// Shrinks the card to a tenth over half a second with easeInBack, then calls destroy on
		// this object.
		iTween.ScaleTo (transform.Find ("card").gameObject, iTween.Hash ("time",0.5,"x",0.1f,"y",0.1,"easetype",iTween.EaseType.easeInBack,"oncomplete","destroy","oncompletetarget",this.gameObject));
	}

	private void destroy()
	{
		XinShouEvent.owner.publish (new EventData ("event_get_new_pet_anm_finished",info.id));
		Destroy (this.gameObject);
	}

	private void destroy_again()
	{
		XinShouEvent.owner.publish (new EventData ("event_get_new_pet_anm_finished",info.id));
		Destroy (this.gameObject);
	}
}
