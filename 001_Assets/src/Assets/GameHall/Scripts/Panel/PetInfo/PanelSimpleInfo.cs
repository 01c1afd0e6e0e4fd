/*
 * Shows a read-only summary of one pet from its base table row: an animated portrait, star and
 * type icons, name and base stats, plus a second block of stats scaled by star level. init must
 * run first, because it caches the table row and the child transforms that the show and update
 * methods read. It then wires the two buttons and fills the panel. Closing only destroys this
 * panel's GameObject. The get button first unloads the pet list module, sets a flag on
 * KaiBaoXiangManager and loads another panel, then destroys this one.
 */
using UnityEngine;

public class PanelSimpleInfo : MonoBehaviour
{
	Transform pet_zhu;
	int petid;
	Transform pet_zhanshi;
	Transform mc_one_pet_action;
	Transform pet_shuxing;
	Transform mc_pet_waizhuan;
	Pet_baseInfo info;
	public void init(int _pet_id)
	{
		petid = _pet_id;
		// The row is fetched once and kept in info; every display method below reads this cached
		// row rather than fetching again.
		info = Pet_baseInfo.getItem(petid);
		pet_zhu = transform.Find("pet_zhu");
		pet_zhanshi = pet_zhu.Find("pet_zhanshi");
		pet_shuxing = pet_zhu.Find("pet_shuxing");
		mc_pet_waizhuan = transform.Find("mc_pet_waizhuan");

		UIEventListener.Get(pet_zhu.Find("btn_close").gameObject).onClick = click_close;
		UIEventListener.Get(mc_pet_waizhuan.Find("mc").Find("btn_get").gameObject).onClick = click_get;
		
		// show_petshow must run before the other fill calls only for its own child; the stat
		// methods depend solely on info and the cached transforms.
		show_petshow();

		show_info_zhanshi();
		update_waizhuan();
	}

	void show_petshow()
	{
		GameObject mc_action = UIUtil.makeui("prefab/pre_one_pet_show");
		mc_action.transform.parent = pet_zhanshi;
		mc_action.transform.localPosition = new Vector3(12, -61, 0);
		mc_action.transform.localScale = Vector3.one*1.2f;
		mc_action.AddComponent<PetShow>();
		// The body sprite is loaded into a child of the newly created prefab, so the prefab must
		// be parented and created first.
		mc_one_pet_action = mc_action.transform.Find("mc_one_pet_action");
		UIUtil.load_icon (mc_one_pet_action.Find("mc_body").gameObject, "resource_svn/res/pet/fight_pic/" + info.res_id, 1000);
	}

	void update_waizhuan()
	{
		Transform mc = mc_pet_waizhuan.Find("mc");
		// Each stat is base/100 grown by (star-1)*star_rate percent, then rounded up; e.g. hp_jc
		// 1000, star 3, star_rate 10 gives 10 + 10*2*10*0.01 = 12.
		int hp = (int)Mathf.Ceil (info.hp_jc / 100f + info.hp_jc / 100f * (info.star - 1) * info.star_rate * 0.01f);
		UIUtil.showTxt (mc.Find ("txt_hp").gameObject, hp );

		int dmg = (int)Mathf.Ceil (info.dmg_jc / 100f + info.dmg_jc / 100f * (info.star - 1) * info.star_rate * 0.01f);
		UIUtil.showTxt (mc.Find ("txt_dmg").gameObject, dmg );

		int def = (int)Mathf.Ceil (info.def_jc / 100f + info.def_jc / 100f * (info.star - 1) * info.star_rate * 0.01f);
		UIUtil.showTxt (mc.Find ("txt_def").gameObject, def );

		int spd = (int)Mathf.Ceil (info.spd_jc / 100f + info.spd_jc / 100f * (info.star - 1) * info.star_rate * 0.01f);
		UIUtil.showTxt (mc.Find ("txt_spd").gameObject, spd );

	}

	void show_info_zhanshi()
	{
		// Toggles the six star objects xing1..xing6: a star of 3 lights xing1-3 and hides xing4-6;
		// any star of 6 or more lights all six.
		for (int i = 1; i < 7; i++) {
			if(i<=info.star)
			{
			    NGUITools.SetActive(pet_zhanshi.Find("xing"+i).gameObject,true);
			}else
			{
			    NGUITools.SetActive(pet_zhanshi.Find("xing"+i).gameObject,false);
			}
		}

		// The type icon is chosen by appending the type number to the sprite name.
		UIUtil.changeSprite (pet_zhanshi.Find("mc_xibie").gameObject,"pet_xibie"+info.type);


		UIUtil.showTxt(pet_zhanshi.Find("txt_name").gameObject,info.name);
		UIUtil.showTxt(pet_shuxing.Find("txt_sm").gameObject,info.hp);
		UIUtil.showTxt(pet_shuxing.Find("txt_mj").gameObject,info.spd);
		UIUtil.showTxt(pet_shuxing.Find("txt_gj").gameObject,info.dmg);
		UIUtil.showTxt(pet_shuxing.Find("txt_fy").gameObject,info.def);
	}


	void click_get(GameObject go)
	{
		ModuleManager.unloadModule("Panel_petlist");
		// The flag is set after the pet list is unloaded and before the new panel is loaded.
		KaiBaoXiangManager.panel_shouhun_from_petlist = true;
		ModuleManager.loadModule ("panel/Panel_shouhun");
		destroy();
	}

	void click_close(GameObject go)
	{
		destroy();
	}

	void destroy()
	{
		Destroy(this.gameObject);
	}

	void OnDestroy()
	{
	}
	
}
