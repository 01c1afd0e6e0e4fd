using System;
using UnityEngine;
using Xunit;

// Issue 8: the pet screens, from the top bar's pet button and the home page's formation button, and the GongShi pet
// formulas. A new account has pets 4600001..4600005 (key ids 1..5, level 1, star 1) in the formation.
public class PetsTests
{
	const string list = "Panel_petlist/pet_zhu/mc/panel_list/";
	const string info = "Panel_pet_info/pet_zhu/";

	[Fact]
	public void pet_list_shows_owned_then_summonable_and_not_owned_cards()
	{
		ServerAccount a = Boot.enter_city(x => { level(x, 3); x.bag[2200001] = 1; x.bag[2500006] = 30; });
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null));
		string card = list + "pre_one_pet_list4600001/";
		Assert.Equal("1", Boot.label(card + "name/txt_level"));
		Assert.Equal("火焰狐", Boot.label(card + "name/txt_name"));
		Assert.True(Boot.shown(card + "name/mc_on_zhengxing"));
		Assert.True(Boot.shown(card + "name/red_point"));
		Assert.True(Boot.shown(card + "pet_zhuangbei/zhuangbei0/jia02"));
		Assert.Equal("30/30", Boot.label(list + "pre_one_pet_list4600006/name/txt_zhaohuan"));
		Assert.True(Boot.ui(list + "pre_one_pet_list4600006").transform.localPosition.y > Boot.ui(card.TrimEnd('/')).transform.localPosition.y - 1);
		Assert.True(Boot.ui(list + "pre_one_pet_list4600007").transform.localPosition.y < Boot.ui(list + "txt_weizhaohuan").transform.localPosition.y);
		Assert.True(Boot.shown("Panel_petlist/pet_zhu/btn_food"));
		Boot.click("Panel_petlist/pet_zhu/close");
		Engine.step();
		Assert.Null(Boot.ui("Panel_petlist"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void summon_takes_the_souls_and_turns_the_card_and_too_few_are_refused()
	{
		ServerAccount a = Boot.enter_city(x => { x.bag[2500006] = 30; x.bag[2500007] = 5; });
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null));
		Boot.click(list + "pre_one_pet_list4600006/name/mc_zhaohuan");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_get_new_pet") != null));
		Assert.Equal("熔岩狮", Boot.label("Panel_get_new_pet/card/pet_card_huode/txt_name"));
		Assert.NotNull(Boot.ui(list + "pre_one_pet_list4600006").GetComponent<OnePetInList>());
		Assert.Equal(0, Boot.server.have(a, 2500006));
		Assert.Equal(2, a.pets.Find(p => p.pet_id == 4600006).star);
		Assert.NotNull(UserInfoManager.get_petinfo_by_petid(4600006));

		Boot.click(list + "pre_one_pet_list4600007/name/mc_zhaohuan");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_alert/txt_content") == "兽魂不足"));
		Assert.Equal(5, Boot.server.have(a, 2500007));
		Assert.Null(a.pets.Find(p => p.pet_id == 4600007));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void pet_detail_shows_totals_and_breaks_through_with_all_four_items_on()
	{
		ServerAccount a = Boot.enter_city(x => { level(x, 3); wear(x.pets[0], 3, 2200001, 2200002, 2200003, 2200004); });
		open_detail(4600001);
		Assert.Equal("火焰狐", Boot.label(info + "pet_zhanshi/txt_name"));
		Assert.Equal("lv.3", Boot.label(info + "pet_zhanshi/txt_level"));
		Assert.Equal("烈焰冲击 lv.1", Boot.label(info + "pet_zhanshi/txt_skill"));
		Assert.Equal("630", Boot.label(info + "pet_shuxing/txt_sm"));   // 500 + 2 levels of 4000/100 + the item's 50
		Assert.Equal("65", Boot.label(info + "pet_shuxing/txt_gj"));
		Boot.click(info + "btn_tupo");
		Assert.True(Boot.wait_for(() => !Boot.shown(info + "btn_tupo")));
		Assert.Equal(1, a.pets[0].quality);
		Assert.Equal(0, a.pets[0].item_hp);
		Assert.Equal("580", Boot.label(info + "pet_shuxing/txt_sm"));
		Assert.Equal("[pinzhi02]", "[" + Boot.ui(list + "pre_one_pet_list4600001/mc_quality/kuang").GetComponent<UISprite>().spriteName + "]");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void equipment_slot_equips_combines_and_shows_where_to_get_it()
	{
		const string zb = "Panel_zhuangbei/";
		ServerAccount a = Boot.enter_city(x => {
			x.bag[2200001] = 1; x.bag[2200011] = 2; x.user.gold = 5000;
			x.pets[1].quality = 2; x.pets[1].pet_level = 11;
			x.fuben.Add(new FubenData { chap_id = 1, jingying = 0, stars_string = "6500001,3" });
		});
		open_detail(4600001);
		Boot.click(info + "pet_zhuangbei/zhuangbei0");
		Assert.Equal("装备", Boot.label(zb + "mc_first/btn_ok/txt"));
		Boot.click(zb + "mc_first/btn_ok");
		Assert.True(Boot.wait_for(() => !Boot.shown(info + "pet_zhuangbei/zhuangbei0/jia02")));
		Assert.Equal(2200001, a.pets[0].item_hp);
		Assert.Equal(0, Boot.server.have(a, 2200001));
		Assert.Equal("550", Boot.label(info + "pet_shuxing/txt_sm"));
		Assert.False(Boot.shown(list + "pre_one_pet_list4600001/name/red_point"));

		Boot.click(info + "pet_zhuangbei/zhuangbei1");
		Engine.step();
		Assert.Equal("获得途径", Boot.label(zb + "mc_first/btn_ok/txt"));
		Boot.click(zb + "mc_first/btn_ok");
		Assert.Equal(3, Boot.ui(zb + "mc_next/mc_third/fubens").transform.childCount);
		Assert.Equal(2200002, FubenManager.which_battleid_drop_item_id);
		Assert.Equal("1-1", Boot.label(zb + "mc_next/mc_third/fubens/1_6500001/txt_big"));
		Assert.False(Boot.shown(zb + "mc_next/mc_third/fubens/1_6500001/lock"));
		Boot.click(zb + "mc_next/mc_third/fubens/1_6500003");
		Assert.Equal("请先通关前面的关卡", Boot.label("Panel_alert/txt_content"));
		Boot.click(zb + "mc_next/mc_third/btn_buy");
		Assert.NotNull(Boot.ui("Panel_alert_buy_item"));
		Boot.click(zb + "mc_next/mc_third/fubens/1_6500001");
		Assert.True(Boot.shown("Panel_fuben") && !Boot.shown("Panel_pet_info"));
		Assert.Equal(6500001, FubenManager.which_battleid_drop_item);
		ModuleManager.unloadModule("Panel_zhuangbei");
		ModuleManager.unloadModule("Panel_pet_info");
		Engine.step();

		ModuleManager.showmodule("Panel_petlist");
		Boot.click(list + "pre_one_pet_list4600002");
		Boot.click(info + "pet_zhuangbei/zhuangbei0");
		Assert.Equal("合成", Boot.label(zb + "mc_first/btn_ok/txt"));
		Boot.click(zb + "mc_first/btn_ok");
		Transform material = Boot.ui(zb + "mc_next/mc_second/small_icon").transform.GetChild(0);   // beside its arrow, same name
		Assert.Equal("small_2200011", material.name);
		Assert.Equal("2/2", material.Find("txt").GetComponent<UILabel>().text);
		Boot.click(zb + "mc_next/mc_second/btn_zhuangbeihecheng");
		Assert.True(Boot.wait_for(() => Boot.label(zb + "mc_first/btn_ok/txt") == "装备"));
		Assert.Equal(1, Boot.server.have(a, 2200021));
		Assert.Equal(0, Boot.server.have(a, 2200011));
		Assert.Equal(4000, a.user.gold);
		Assert.Empty(Engine.errors);
	}

	static void open_detail(int pet_id)
	{
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list" + pet_id) != null));
		Boot.click(list + "pre_one_pet_list" + pet_id);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_pet_info")));
	}

	static void wear(PetData p, int level, int hp, int dmg, int def, int spd)
	{
		p.pet_level = level; p.item_hp = hp; p.item_dmg = dmg; p.item_def = def; p.item_spd = spd;
	}

	// the player's level through the exp the server reads it from
	static void level(ServerAccount a, int lv)
	{
		a.user.exp = lv == 1 ? 0 : Role_expInfo.getItem(4200299 + lv).total;
	}
}
