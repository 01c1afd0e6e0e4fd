/*
 * Shows one owned pet, found by key_id. init looks the pet up, wires the buttons, subscribes to
 * EventPublisher and draws everything through show_info. getevent redraws the page after
 * equipping, breakthrough, star-up or bag-item events, and OnDestroy unsubscribes. After the first
 * draw, init may point a guide circle at an equipment slot that can take an item, or at the skill
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

//an owned pet's page (panel/Panel_pet_info), laid out as PanelSimpleInfo's: stars, type, name, and the pet's total stats;
//below them the four equipment slots of its quality, the breakthrough, the star-up with souls, and its skill and fate parts
public class PanelPetInfo : MonoBehaviour
{
	/// <summary>
	/// The pet's key, sent in the breakthrough (4003) and star-up (4004) requests.
	/// </summary>
	int key_id;
	OnePetInfo biginfo;
	Transform pet_zhu;
	/// <summary>
	/// Indexed by slot 0 to 3 and refilled on every show_info. click_zhuangbei reads both lists, so
	/// they always match the latest draw.
	/// </summary>
	List<int> zhuangbei_goods;
	List<int> zhuangbei_state;
	/// <summary>
	/// The star-up row for the current star; it is null at the top star.
	/// </summary>
	Pet_shengxingInfo shengxing;

	public void init(int _key_id)
	{
		key_id = _key_id;
		biginfo = UserInfoManager.get_petinfo_by_keyid(key_id);
		// For an unknown key, nothing gets wired or drawn.
		if (biginfo == null) {
			return;
		}
		PetManager.current_show_pet_key_id = key_id;
		pet_zhu = transform.Find("pet_zhu");
		UIEventListener.Get(pet_zhu.Find("btn_close").gameObject).onClick = click_close;
		UIEventListener.Get(pet_zhu.Find("btn_tupo").gameObject).onClick = click_tupo;
		UIEventListener.Get(pet_zhu.Find("mc_jinhua").Find("btn_jinhua").gameObject).onClick = click_jinhua;
		UIEventListener.Get(pet_zhu.Find("btn_skill").gameObject).onClick = click_skill;
		UIEventListener.Get(pet_zhu.Find("btn_yuanfen").gameObject).onClick = click_yuanfen;
		for (int i = 0; i < 4; i++) {
			UIEventListener.Get(pet_zhu.Find("pet_zhuangbei").Find("zhuangbei" + i).gameObject).onClick = click_zhuangbei;
		}
		// Removing first keeps a second init from subscribing getevent twice.
		EventPublisher.owner.OnPublish -= getevent;
		EventPublisher.owner.OnPublish += getevent;
		// Must come before the guide check, which reads zhuangbei_state.
		show_info();

		// IndexOf finds the first slot in state 1. With states [0,1,1,4], the circle goes to
		// zhuangbei1.
		if (XinShouYinDaoManager.is_need_yindao_new(4005111) && zhuangbei_state.IndexOf(1) >= 0) {
			Vector3 v3 = pet_zhu.Find("pet_zhuangbei").Find("zhuangbei" + zhuangbei_state.IndexOf(1)).position;
			XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(v3), true, 100, 100);
		} else if (UserInfoManager.base_info.user_level == 8 && XinShouYinDaoManager.is_need_yindao_new(4005121)) {
			XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(pet_zhu.Find("btn_skill").position), true, 100, 100);
		}
	}

	void show_info()
	{
		Transform pet_zhanshi = pet_zhu.Find("pet_zhanshi");
		Transform pet_shuxing = pet_zhu.Find("pet_shuxing");
		for (int i = 1; i < 7; i++) {
			// Stars xing1 to xing6; a pet with 3 stars shows xing1 to xing3.
			NGUITools.SetActive(pet_zhanshi.Find("xing" + i).gameObject, i <= biginfo.data.star);
		}
		UIUtil.changeSprite(pet_zhanshi.Find("mc_xibie").gameObject, "pet_xibie" + biginfo.info.type);
		UIUtil.showTxt(pet_zhanshi.Find("txt_name").gameObject, biginfo.info.name + PetManager.quality_text[biginfo.data.quality]);
		UIUtil.showTxt(pet_zhanshi.Find("txt_level").gameObject, "lv." + biginfo.data.pet_level);
		UIUtil.showTxt(pet_zhanshi.Find("txt_skill").gameObject, Pet_skillInfo.getItem(biginfo.info.skill_act).name);
		UIUtil.showTxt(pet_shuxing.Find("txt_sm").gameObject, GongShi.get_total_hp(biginfo));
		UIUtil.showTxt(pet_shuxing.Find("txt_mj").gameObject, GongShi.get_total_spd(biginfo));
		UIUtil.showTxt(pet_shuxing.Find("txt_gj").gameObject, GongShi.get_total_dmg(biginfo));
		UIUtil.showTxt(pet_shuxing.Find("txt_fy").gameObject, GongShi.get_total_def(biginfo));

		//the items of its quality: worn (0) in colour, the others grey, '+' where one can go on (1) or be combined (4)
		zhuangbei_goods = BagManager.get_tupo_need_goods(biginfo.pet_id, biginfo.data.quality);
		zhuangbei_state = PetManager.get_zhuangbei_state(biginfo);
		for (int i = 0; i < 4; i++) {
			Transform zhuangbei = pet_zhu.Find("pet_zhuangbei").Find("zhuangbei" + i);
			UIUtil.destroyChildren(zhuangbei.Find("zhuangbei"));
			// Any state other than 0 (worn) draws the icon grey.
			BagManager.make_quality_icon(zhuangbei_goods[i], zhuangbei.Find("zhuangbei"), 1, true, zhuangbei_state[i] != 0);
			NGUITools.SetActive(zhuangbei.Find("jia02").gameObject, zhuangbei_state[i] == 1 || zhuangbei_state[i] == 4);
		}
		// Breakthrough is offered only when all four slots are worn and quality is below 9.
		NGUITools.SetActive(pet_zhu.Find("btn_tupo").gameObject, zhuangbei_state.FindAll(s => s == 0).Count == 4 && biginfo.data.quality < 9);

		//star-up: Pet_shengxingInfo of its star gives the souls (config.pet_update_star_need_id) and gold; none at the top star
		shengxing = Pet_shengxingInfo.getItems().Find(s => s.star_level == biginfo.data.star);
		Transform mc_jinhua = pet_zhu.Find("mc_jinhua");
		NGUITools.SetActive(mc_jinhua.gameObject, shengxing != null);
		if (shengxing != null) {
			// Shows owned/needed, for example 12/20 with 12 souls held and shouhun 20.
			UIUtil.showTxt(mc_jinhua.Find("txt_hun").gameObject, BagManager.get_goods_num_by_id(config.pet_update_star_need_id) + "/" + shengxing.shouhun);
			UIUtil.showTxt(mc_jinhua.Find("txt_gold").gameObject, shengxing.jinbi);
		}
	}

	void getevent(EventBasic eb)
	{
		if (eb.eventname == UserInfoManager.event_pet_put_on_zhuangbei || eb.eventname == UserInfoManager.event_update_pet_info_when_tupo
			|| eb.eventname == UserInfoManager.event_update_pet_info_when_jinhua || eb.eventname == BagManager.event_zhuangbei_one_item) {
			show_info();
		}
	}

	void click_zhuangbei(GameObject go)
	{
		// The slot index comes from the name: zhuangbei2 gives 2.
		int pos = int.Parse(go.name.Substring("zhuangbei".Length));
		GameObject panel = ModuleManager.loadModule("panel/Panel_zhuangbei");
		PanelZhuangBei zb = (PanelZhuangBei)panel.GetComponent("PanelZhuangBei");
		zb.init(zhuangbei_goods[pos], zhuangbei_state[pos], pos);
	}

	void click_tupo(GameObject go)
	{
		PhpManager.request(new cmd_req_4003(LoginProcess.key_id, key_id));
	}

	//too few souls: where to get them; too little gold: the lucky cat, as the other gold checks do
	void click_jinhua(GameObject go)
	{
		// Souls are checked before gold. shengxing is read here; btn_jinhua sits inside mc_jinhua,
		// which show_info hides when shengxing is null.
		if (BagManager.get_goods_num_by_id(config.pet_update_star_need_id) < shengxing.shouhun) {
			GameObject panel = ModuleManager.loadModule("panel/Panel_suipian_get");
			((PanelSuiPianGet)panel.GetComponent("PanelSuiPianGet")).init(config.pet_update_star_need_id);
		} else if (UserInfoManager.base_info.gold < shengxing.jinbi) {
			Alert.show_alert_use_zhaocaimao(string.Empty, Error_tipInfo.getItem(1150).tips);
		} else {
			PhpManager.request(new cmd_req_4004(LoginProcess.key_id, key_id));
		}
	}

	void click_skill(GameObject go)
	{
		// Clears the guide circle that init may have put on this button.
		XinShouYinDaoManager.hide_yuan();
		// Only one of mc_skill and mc_yuanfen is shown at a time.
		NGUITools.SetActive(transform.Find("mc_yuanfen").gameObject, false);
		NGUITools.SetActive(transform.Find("mc_skill").gameObject, true);
		((PanelSkill)transform.Find("mc_skill").GetComponent("PanelSkill")).init(biginfo.pet_id);
	}

	void click_yuanfen(GameObject go)
	{
		NGUITools.SetActive(transform.Find("mc_skill").gameObject, false);
		NGUITools.SetActive(transform.Find("mc_yuanfen").gameObject, true);
		((PanelYuanFen)transform.Find("mc_yuanfen").GetComponent("PanelYuanFen")).init(biginfo.pet_id);
	}

	void click_close(GameObject go)
	{
		SoundManager.playclickback();
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		// Ends the subscription made in init, so a destroyed panel stops redrawing.
		EventPublisher.owner.OnPublish -= getevent;
	}
}
