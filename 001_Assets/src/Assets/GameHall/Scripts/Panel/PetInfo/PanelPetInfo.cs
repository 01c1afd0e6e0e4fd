using UnityEngine;

//an owned pet's page (panel/Panel_pet_info), laid out as PanelSimpleInfo's: stars, type, name, and the pet's total stats
public class PanelPetInfo : MonoBehaviour
{
	int key_id;
	OnePetInfo biginfo;

	public void init(int _key_id)
	{
		key_id = _key_id;
		biginfo = UserInfoManager.get_petinfo_by_keyid(key_id);
		if (biginfo == null) {
			return;
		}
		Transform pet_zhu = transform.Find("pet_zhu");
		Transform pet_zhanshi = pet_zhu.Find("pet_zhanshi");
		Transform pet_shuxing = pet_zhu.Find("pet_shuxing");
		UIEventListener.Get(pet_zhu.Find("btn_close").gameObject).onClick = click_close;

		for (int i = 1; i < 7; i++) {
			NGUITools.SetActive(pet_zhanshi.Find("xing" + i).gameObject, i <= biginfo.data.star);
		}
		UIUtil.changeSprite(pet_zhanshi.Find("mc_xibie").gameObject, "pet_xibie" + biginfo.info.type);
		UIUtil.showTxt(pet_zhanshi.Find("txt_name").gameObject, biginfo.info.name + PetManager.quality_text[biginfo.data.quality]);
		UIUtil.showTxt(pet_zhanshi.Find("txt_level").gameObject, "lv." + biginfo.data.pet_level);
		UIUtil.showTxt(pet_shuxing.Find("txt_sm").gameObject, GongShi.get_total_hp(biginfo));
		UIUtil.showTxt(pet_shuxing.Find("txt_mj").gameObject, GongShi.get_total_spd(biginfo));
		UIUtil.showTxt(pet_shuxing.Find("txt_gj").gameObject, GongShi.get_total_dmg(biginfo));
		UIUtil.showTxt(pet_shuxing.Find("txt_fy").gameObject, GongShi.get_total_def(biginfo));
	}

	void click_close(GameObject go)
	{
		SoundManager.playclickback();
		Destroy(gameObject);
	}
}
