/*
 * Drives the pet screens through Boot: the pet list, summoning, the detail panel with
 * break-through, equipment, star-up, fate and skills, the preview of pets not owned, the soul
 * shop, feeding and the formation. The last Fact calls GongShi's formulas directly. Tests seed
 * pets, bag items and gold in enter_city's lambda, often through the helpers level and wear, and
 * most open the detail panel with open_detail. Nearly every UI test ends by checking that
 * Engine.errors is empty. The formula test swaps UserInfoManager.yuanfen_dict and
 * FightManager.battleinfo, then restores both in a finally block.
 */
using UnityEngine;
using Xunit;

// Issue 8: the pet screens, from the top bar's pet button and the home page's formation button, and the GongShi pet
// formulas. A new account has pets 4600001..4600005 (key ids 1..5, level 1, star 1) in the formation.
public class PetsTests
{
	/// <summary>
	/// Cards in the list are named pre_one_pet_list followed by the pet_id.
	/// </summary>
	const string list = "Panel_petlist/pet_zhu/mc/panel_list/";
	const string info = "Panel_pet_info/pet_zhu/";

	[Fact]
	public void pet_list_shows_owned_summonable_and_not_owned_cards()
	{
		// Level 3 with item 2200001 in the bag lights the first pet's red point, and 30 of item
		// 2500006 makes pet 4600006 summonable at 30/30.
		Boot.enter_city(x => { level(x, 3); x.bag[2200001] = 1; x.bag[2500006] = 30; });
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null));
		string card = list + "pre_one_pet_list4600001/";
		Assert.Equal("1", Boot.label(card + "name/txt_level"));
		Assert.Equal("火焰狐", Boot.label(card + "name/txt_name"));
		Assert.True(Boot.shown(card + "name/mc_on_zhengxing"));
		Assert.True(Boot.shown(card + "name/red_point"));
		Assert.True(Boot.shown(card + "pet_zhuangbei/zhuangbei0/jia02"));
		Assert.Equal("30/30", Boot.label(list + "pre_one_pet_list4600006/name/txt_zhaohuan"));
		// The summonable card sits among the owned cards, within a unit of the first card's
		// height, while 4600007 is placed below the txt_weizhaohuan header.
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
		// There are 30 souls for 4600006, enough to summon it, and only 5 for 4600007, which is
		// too few.
		ServerAccount a = Boot.enter_city(x => { x.bag[2500006] = 30; x.bag[2500007] = 5; });
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null));
		Boot.click(list + "pre_one_pet_list4600006/name/mc_zhaohuan");
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_get_new_pet") != null));
		Assert.Equal("熔岩狮", Boot.label("Panel_get_new_pet/card/pet_card_huode/txt_name"));
		// Once the pet is owned, its card carries an OnePetInList component.
		Assert.NotNull(Boot.ui(list + "pre_one_pet_list4600006").GetComponent<OnePetInList>());
		Assert.Equal(0, Boot.server.have(a, 2500006));
		// A summoned pet starts at star 2.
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
		// The first pet is at level 3 and wears all four items, which is what break-through needs.
		ServerAccount a = Boot.enter_city(x => { level(x, 3); wear(x.pets[0], 3, 2200001, 2200002, 2200003, 2200004); });
		open_detail(4600001);
		Assert.Equal("火焰狐", Boot.label(info + "pet_zhanshi/txt_name"));
		Assert.Equal("lv.3", Boot.label(info + "pet_zhanshi/txt_level"));
		Assert.Equal("烈焰冲击", Boot.label(info + "pet_zhanshi/txt_skill"));
		Assert.Equal("630", Boot.label(info + "pet_shuxing/txt_sm"));   // 500 + 2 levels of 4000/100 + the item's 50
		Assert.Equal("65", Boot.label(info + "pet_shuxing/txt_gj"));
		Boot.click(info + "btn_tupo");
		Assert.True(Boot.wait_for(() => !Boot.shown(info + "btn_tupo")));
		// Break-through raises quality to 1 and leaves the hp total at 630.
		Assert.Equal(1, a.pets[0].quality);
		Assert.Equal("630", Boot.label(info + "pet_shuxing/txt_sm"));
		// The brackets only make a failing sprite name easier to read in the message.
		Assert.Equal("[pinzhi02]", "[" + Boot.ui(list + "pre_one_pet_list4600001/mc_quality/kuang").GetComponent<UISprite>().spriteName + "]");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void equipment_slot_equips_combines_and_shows_where_to_get_it()
	{
		const string zb = "Panel_zhuangbei/";
		ServerAccount a = Boot.enter_city(x => {
			// Item 2200001 is for pet 1's slot 0, and two of 2200011 are the material for the
			// second pet's slot 0. The fuben entry marks only battle 6500001 of chapter 1 as
			// starred, which unlocks that one stage.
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
		// Wearing 2200001 at level 1 gives 500 + 50 = 550, and the red point goes out.
		Assert.Equal("550", Boot.label(info + "pet_shuxing/txt_sm"));
		Assert.False(Boot.shown(list + "pre_one_pet_list4600001/name/red_point"));

		Boot.click(info + "pet_zhuangbei/zhuangbei1");
		Engine.step();
		// With no item for slot 1, the button turns into the way to get the item, listing the
		// three stages that drop it.
		Assert.Equal("获得途径", Boot.label(zb + "mc_first/btn_ok/txt"));
		Boot.click(zb + "mc_first/btn_ok");
		Assert.Equal(3, Boot.ui(zb + "mc_next/mc_third/fubens").transform.childCount);
		Assert.Equal(2200002, FubenManager.which_battleid_drop_item_id);
		Assert.Equal("1-1", Boot.label(zb + "mc_next/mc_third/fubens/1_6500001/txt_big"));
		// Stage 6500001 is open because the seeded fuben entry stars it. Stage 6500003 is still
		// locked.
		Assert.False(Boot.shown(zb + "mc_next/mc_third/fubens/1_6500001/lock"));
		Boot.click(zb + "mc_next/mc_third/fubens/1_6500003");
		Assert.Equal("请先通关前面的关卡", Boot.label("Panel_alert/txt_content"));
		Boot.click(zb + "mc_next/mc_third/btn_buy");
		Assert.NotNull(Boot.ui("Panel_alert_buy_item"));
		Boot.click(zb + "mc_next/mc_third/fubens/1_6500001");
		// Picking a stage opens the stage map over the pet info and records which battle drops the
		// item.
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
		// The material icon is the first child of small_icon, and its txt shows owned/needed.
		Transform material = Boot.ui(zb + "mc_next/mc_second/small_icon").transform.GetChild(0);   // beside its arrow, same name
		Assert.Equal("small_2200011", material.name);
		Assert.Equal("2/2", material.Find("txt").GetComponent<UILabel>().text);
		Boot.click(zb + "mc_next/mc_second/btn_zhuangbeihecheng");
		Assert.True(Boot.wait_for(() => Boot.label(zb + "mc_first/btn_ok/txt") == "装备"));
		Assert.Equal(1, Boot.server.have(a, 2200021));
		Assert.Equal(0, Boot.server.have(a, 2200011));
		// The combine uses both 2200011, makes one 2200021 and costs 1000 gold, taking 5000 to
		// 4000.
		Assert.Equal(4000, a.user.gold);
		Assert.Equal("4000", Boot.label("Panel_topui/top/txt_jinbi"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void star_up_takes_souls_and_gold_and_too_few_souls_show_where_to_get_them()
	{
		// 15 of soul 2100001 meet the first star-up's need of 10, and 5000 gold pays for it.
		ServerAccount a = Boot.enter_city(x => { x.bag[2100001] = 15; x.user.gold = 5000; });
		open_detail(4600001);
		Assert.Equal("15/10", Boot.label(info + "mc_jinhua/txt_hun"));
		Boot.click(info + "mc_jinhua/btn_jinhua");
		Assert.True(Boot.wait_for(() => Boot.shown(info + "pet_zhanshi/xing2")));
		// After star-up, 5 souls remain, the next star needs 20 souls and 2000 gold, and gold has
		// dropped by 1000 to 4000.
		Assert.Equal("5/20", Boot.label(info + "mc_jinhua/txt_hun"));
		Assert.Equal("2000", Boot.label(info + "mc_jinhua/txt_gold"));
		Assert.Equal(2, a.pets[0].star);
		Assert.Equal(4000, a.user.gold);
		Assert.Equal("4000", Boot.label("Panel_topui/top/txt_jinbi"));

		// With 5 of 20 souls, the button opens the panel that shows where to get souls, and the
		// star stays at 2.
		Boot.click(info + "mc_jinhua/btn_jinhua");
		const string get = "Panel_suipian_get/mc_next/mc_third/";
		Assert.Equal("万能兽魂", Boot.label(get + "txt_name"));
		// Stage rows are named chapter_battle.
		Assert.Equal("金币1", Boot.label(get + "fubens/10001_6510101/txt_big"));
		Assert.Equal(3, Boot.ui(get + "fubens").transform.childCount);
		Boot.click(get + "fubens/10001_6510101");
		Assert.Equal("请先通关前面的关卡", Boot.label("Panel_alert/txt_content"));
		Assert.Equal(2, a.pets[0].star);
		Boot.click(get + "btn_back");
		Engine.step();
		Assert.Null(Boot.ui("Panel_suipian_get"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void preview_of_a_pet_not_owned_shows_its_stats_and_leads_to_the_soul_shop()
	{
		Boot.enter_city();
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null));
		Boot.click(list + "pre_one_pet_list4600007");
		const string simple = "Panel_pet_info_simple/";
		Assert.Equal("藤蔓蛇", Boot.label(simple + "pet_zhu/pet_zhanshi/txt_name"));
		Assert.True(Boot.shown(simple + "pet_zhu/pet_zhanshi/xing2") && !Boot.shown(simple + "pet_zhu/pet_zhanshi/xing3"));
		Assert.Equal("600", Boot.label(simple + "pet_zhu/pet_shuxing/txt_sm"));
		// The preview shows a pet at its second star.
		Assert.Equal("44", Boot.label(simple + "mc_pet_waizhuan/mc/txt_hp"));   // 4000/100 a level, +10% for its second star
		Assert.Equal("6", Boot.label(simple + "mc_pet_waizhuan/mc/txt_dmg"));
		Boot.click(simple + "mc_pet_waizhuan/mc/btn_get");
		Engine.step();
		Assert.True(Boot.ui("Panel_shouhun") != null && Boot.ui("Panel_petlist") == null && Boot.ui("Panel_pet_info_simple") == null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void soul_shop_keeps_todays_cards_sells_a_pet_not_owned_and_refreshes_for_diamonds()
	{
		ServerAccount a = Boot.enter_city();
		// Today's soul shop cards are kept in a PlayerPrefs key made of hun_refresh and the
		// yyyyMMdd date, so seeding it fixes the cards the shop shows.
		string today = "hun_refresh" + ServerTime.dt.ToString("yyyyMMdd");
		PlayerPrefs.SetString(today, "4600006,4600001,4600007,4600008,");
		const string shop = "Panel_shouhun/mc_bottom/";
		open_soul_shop();
		Assert.Equal("熔岩狮", Boot.label(shop + "mc_cards/card0/txt_name"));
		// Card 0 is 4600006 and costs 30 diamonds, taking 100 to 70.
		buy_card(0);
		Assert.Equal("30", Boot.label(shop + "mc_diamond_buy/txt"));
		Assert.True(Boot.wait_for(() => UserInfoManager.get_petinfo_by_petid(4600006) != null));
		Assert.Equal(70, a.user.diamond);
		Assert.Equal("70", Boot.label("Panel_topui/top/txt_zuanshi"));

		Boot.click(shop + "btn_close");
		open_soul_shop();
		Assert.Equal("熔岩狮", Boot.label(shop + "mc_cards/card0/txt_name"));
		// The same card is still offered, but buying a pet already owned is refused.
		buy_card(0);
		Assert.Equal("已经拥有这个宠物了", Boot.label("Panel_alert_ok/txt_content"));

		Boot.click(shop + "btn_close");
		open_soul_shop();
		// A refresh costs 50 diamonds, taking 70 to 20, and rewrites today's key with new cards.
		Boot.click(shop + "btn_long");
		Assert.True(Boot.wait_for(() => Boot.ui(shop + "mc_cards/card3") != null && PlayerPrefs.GetString(today) != "4600006,4600001,4600007,4600008,"));
		Assert.Equal(20, a.user.diamond);
		Assert.Equal("20", Boot.label("Panel_topui/top/txt_zuanshi"));
		Assert.Empty(Engine.errors);
	}

	static void open_soul_shop()
	{
		// After the shop closes, the list may still be loading or may be gone, so the wait accepts
		// either case before reopening the list only if needed.
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null || Boot.ui("Panel_petlist") == null));
		if (Boot.ui("Panel_petlist") == null) Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list4600007") != null));
		Boot.click(list + "pre_one_pet_list4600007");
		Boot.click("Panel_pet_info_simple/mc_pet_waizhuan/mc/btn_get");
		// The 5 s limit allows for the shop's slower opening.
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_shouhun/mc_bottom/btn_long"), 5));
	}

	static void buy_card(int i)
	{
		// The first second lets the cards come in before one is clicked, and the last lets the
		// purchase finish.
		Engine.run(1);
		Boot.click("Panel_shouhun/mc_bottom/mc_cards/card" + i);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_shouhun/mc_bottom/btn_buy")));
		Boot.click("Panel_shouhun/mc_bottom/btn_buy");
		Engine.run(1);
	}

	[Fact]
	public void feeding_raises_exp_and_level_up_to_the_players_level_and_refuses_without_food()
	{
		// Level 3 caps pet levels. The bag holds one 2100002, three 2100003 and one 2100004.
		ServerAccount a = Boot.enter_city(x => { level(x, 3); x.bag[2100002] = 1; x.bag[2100003] = 3; x.bag[2100004] = 1; });
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_petlist/pet_zhu/btn_food")));
		Boot.click("Panel_petlist/pet_zhu/btn_food");
		const string food = "Panel_petlist_food/pet_zhu/", card = food + "mc/panel_list/pre_one_pet_list0/";   // 4600005, key 5
		Assert.True(Boot.wait_for(() => Boot.label(food + "btn_2100003/Label") == "3"));
		// The 2100002 feed selected at first gives 10 exp, so the bar reads 10/20.
		feed(card, "10/20");
		Assert.Equal("0", Boot.label(food + "btn_2100002/Label"));
		Boot.click(food + "btn_2100003");
		// One 2100003 adds 50: 10 + 50 = 60 exp is exactly the start of level 3 after spans of 20
		// and 40, so the bar reads 0/60 and the level-up effect appears.
		feed(card, "0/60");
		Assert.Equal("3", Boot.label(card + "name/txt_level"));
		Assert.NotNull(Boot.ui(card + "mc_quality/prefab/pre_one_pet_levelup"));
		feed(card, "50/60");
		feed(card, "60/60");   // 160 exp kept at the 120 of level 3, the player's level
		Assert.Equal(120, a.pets[4].pet_exp);
		Assert.Equal(3, a.pets[4].pet_level);
		// A pet at the player's level cannot be fed again.
		Boot.click(card.TrimEnd('/'));
		Assert.Equal("宠物等级不能超过玩家等级", Boot.label("Panel_alert/txt_content"));
		Boot.click(food + "btn_2100002");
		Boot.click(food + "mc/panel_list/pre_one_pet_list1");
		Assert.Equal("这种食物已经用完了", Boot.label("Panel_alert/txt_content"));
		Boot.click(food + "btn_2100004");
		// Food 2100004 takes pet 1 straight to the same cap.
		feed(food + "mc/panel_list/pre_one_pet_list1/", "60/60");
		Boot.click(food + "mc/panel_list/pre_one_pet_list2");
		// With all three foods used up, any feeding is refused.
		Assert.Equal("没有食物了，去农场采集吧", Boot.label("Panel_alert/txt_content"));
		Assert.Equal(0, Boot.server.have(a, 2100004));
		Boot.click(food + "close");
		Engine.step();
		Assert.True(Boot.ui("Panel_petlist") != null && Boot.ui("Panel_petlist_food") == null);
		Assert.Empty(Engine.errors);
	}

	static void feed(string card, string bar)
	{
		Boot.click(card.TrimEnd('/'));
		Assert.True(Boot.wait_for(() => Boot.label(card + "jindutiao/txt_exp") == bar));
		Engine.run(1);
	}

	[Fact]
	public void formation_swaps_one_pet_a_type_updates_the_totals_and_is_saved_on_close()
	{
		// Pet 4600007 is owned but not in the formation.
		ServerAccount a = Boot.enter_city(x => x.pets.Add(new PetData { id = 6, user_id = x.base_data.id, pet_id = 4600007, pet_level = 1, star = 2, skill_level = 1 }));
		Boot.click("Panel_zhu_jie_mian/mc_land/btn_zhengxing");
		const string zx = "Panel_zhengxing/";
		Assert.True(Boot.wait_for(() => Boot.ui(zx + "mc_list/mc_pets/panel_list/4600007") != null));
		// Before the swap, the five pets of 500 hp total 2500.
		Assert.Equal("50", Boot.label(zx + "mc_total/txt_2"));
		Assert.Equal("2500", Boot.label(zx + "mc_total/txt_hp"));
		// The second lets the list finish moving before a card is clicked.
		Engine.run(1);
		Boot.click(zx + "mc_list/mc_pets/panel_list/4600007");
		Assert.Equal("60", Boot.label(zx + "mc_total/txt_2"));
		Assert.Equal("55", Boot.label(zx + "mc_total/txt_1"));   // 4600001 with 4600007: the fate's dmg +10%
		Assert.Equal("2600", Boot.label(zx + "mc_total/txt_hp"));
		Boot.click(zx + "mc_list/mc_pets/btn_close");
		// 4600007 takes the second slot in place of 4600002, and closing the panel saves the
		// formation to the server.
		Assert.True(Boot.wait_for(() => a.user.zhengxing == "4600001,4600007,4600003,4600004,4600005"));
		Assert.True(Boot.wait_for(() => Boot.ui("Panel_zhengxing") == null));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void fate_ticks_the_pets_in_the_team_and_says_whether_it_is_active()
	{
		Boot.enter_city(x => {
			x.pets.Add(new PetData { id = 6, user_id = x.base_data.id, pet_id = 4600007, pet_level = 1, star = 2, skill_level = 1 });
			x.user.zhengxing = "4600001,4600007,4600003,4600004,4600005";
		});
		open_detail(4600001);
		// Dmg is 50 with the fate's 10% added, giving 55.
		Assert.Equal("55", Boot.label(info + "pet_shuxing/txt_gj"));
		Boot.click(info + "btn_yuanfen");
		const string yf = "Panel_pet_info/mc_yuanfen/pet_yf/";
		Assert.NotNull(Boot.ui(yf + "mc_icons/4600001/select4600001"));
		Assert.NotNull(Boot.ui(yf + "mc_icons/4600007/select4600007"));
		Assert.Equal("恭喜,你已经激活这个缘分([ff0000]火之羁绊[-])", Boot.label(yf + "txt_need"));
		Boot.click(info + "btn_close");
		Engine.step();
		Boot.click(list + "pre_one_pet_list4600003");
		Boot.click(info + "btn_yuanfen");
		Assert.NotNull(Boot.ui(yf + "mc_icons/4600003/select4600003"));
		// Pets missing from the team show in the fate panel without a select mark.
		Assert.Null(Boot.ui(yf + "mc_icons/4600008/select4600008"));
		Assert.Equal("要激活这个缘分([ff0000]水之羁绊[-])还要把下面没点亮的宠物带上阵冰晶鱼 ", Boot.label(yf + "txt_need"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void skill_upgrade_takes_a_book_and_gold_up_to_the_pets_level()
	{
		// The first pet is at level 2, so one skill upgrade fits under it. The second pet is at
		// level 5 with skill 4, and its upgrade costs more than the gold left.
		ServerAccount a = Boot.enter_city(x => { x.bag[2300001] = 2; x.user.gold = 300; x.pets[0].pet_level = 2; wear(x.pets[1], 5, 0, 0, 0, 0); x.pets[1].skill_level = 4; });
		const string jn = "Panel_pet_info/mc_skill/pet_jn/";
		int zhanli = a.user.zhanli;
		open_detail(4600001);
		Boot.click(info + "btn_skill");
		Assert.Equal("对敌人造成150%攻击力+20点伤害", Boot.label(jn + "txt_jnmiaoshu"));
		Assert.Equal("1/2", Boot.label(jn + "txt_remain"));
		Assert.Equal("lv.1", Boot.label(jn + "txt_jnlevel"));
		Assert.Equal("100", Boot.label(jn + "txt_gold"));
		Boot.click(jn + "btn_update");
		// The upgrade uses one book and 100 gold, taking 300 to 200, and the description's numbers
		// go up by 5 a level.
		Assert.True(Boot.wait_for(() => Boot.label(jn + "txt_jnlevel") == "lv.2"));
		Assert.Equal("对敌人造成155%攻击力+25点伤害", Boot.label(jn + "txt_jnmiaoshu"));
		Assert.Equal("1/1", Boot.label(jn + "txt_remain"));
		Assert.Equal(2, a.pets[0].skill_level);
		Assert.Equal(zhanli + UserInfoManager.get_zhanli_from_pet(4600001), a.user.zhanli);
		Assert.Equal(a.user.zhanli, UserInfoManager.base_info.zhanli);
		Assert.Equal(200, a.user.gold);
		Assert.Equal(1, Boot.server.have(a, 2300001));
		Boot.click(jn + "btn_update");
		// Skill level 2 equals the pet's level 2, so a further upgrade is refused.
		Assert.Equal("技能等级不能超过宠物等级", Boot.label("Panel_alert/txt_content"));

		Boot.click(info + "btn_close");
		Engine.step();
		Boot.click(list + "pre_one_pet_list4600002");
		Boot.click(info + "btn_skill");
		Boot.click(jn + "btn_update");
		Assert.Equal("金币不足，是否使用招财猫？", Boot.label("Panel_alert_pay/txt_content"));
		// The wait checks that the refused upgrade changes nothing on the server.
		Engine.run(1);
		Assert.Equal(4, a.pets[1].skill_level);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void skill_books_come_three_for_three_shop_prices()
	{
		// At pet level 2 with no books, the update button opens the book panel.
		ServerAccount a = Boot.enter_city(x => x.pets[0].pet_level = 2);
		const string book = "Panel_get_skill_book/mc/";
		open_detail(4600001);
		Boot.click(info + "btn_skill");
		Boot.click("Panel_pet_info/mc_skill/pet_jn/btn_update");
		Engine.step();
		Assert.Equal("60", Boot.label(book + "mc_btn_2/txt_money"));
		Assert.Equal("0", Boot.label(book + "pet_jn/txt_remain"));
		Boot.click(book + "mc_btn_2");
		Assert.True(Boot.wait_for(() => Boot.label(book + "pet_jn/txt_remain") == "3"));
		// Three books cost 60 diamonds, taking 100 to 40, and a second purchase is refused for
		// lack of diamonds.
		Assert.Equal(40, a.user.diamond);
		Assert.Equal(3, Boot.server.have(a, 2300001));
		Engine.run(1);
		Assert.Equal("1/3", Boot.label("Panel_pet_info/mc_skill/pet_jn/txt_remain"));
		Assert.Equal("40", Boot.label("Panel_topui/top/txt_zuanshi"));
		Boot.click(book + "mc_btn_2");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_alert/txt_content") == "钻石不足，是否前往充值？"));
		Assert.Equal(3, Boot.server.have(a, 2300001));
		Assert.Empty(Engine.errors);
	}

	// GongShi's pet formulas: base + growth (jc/100 a level, star_rate% more a star above the first) + the worn items,
	// then the team's fate; skill values grow by their *_rate a skill level, an enemy's by the battle's pet level
	[Fact]
	public void gongshi_pet_stats_and_skill_values()
	{
		// The formulas read the loaded tables, so Boot is started if no other test has started it.
		if (Boot.server == null) Boot.start();
		Pet_baseInfo fox = Pet_baseInfo.getItem(4600001);
		Assert.Equal(500f, GongShi.get_total_hp_pc(fox, 1, 1));
		// Hp: 500 + 10 levels × 40 × 1.2 for two stars above the first = 980.
		Assert.Equal(980f, GongShi.get_total_hp_pc(fox, 11, 3), 2);
		// Dmg grows 5 a level: 50 + 5 × 5 = 75 at star 1.
		Assert.Equal(75f, GongShi.get_total_dmg_pc(fox, 6, 1), 2);
		Assert.Equal(25f + 10 * 3 * 1.2f, GongShi.get_total_def_pc(fox, 11, 3), 2);
		Assert.Equal(15f + 10 * 1 * 1.2f, GongShi.get_total_spd_pc(fox, 11, 3), 2);

		OnePetInfo pet = new OnePetInfo(4600001, new PetData { id = 1, pet_id = 4600001, pet_level = 11, star = 3, skill_level = 4, item_dmg = 2200012 }, false, null);
		// Both statics are saved here so the finally block can restore them for other tests.
		var fates = UserInfoManager.yuanfen_dict;
		BattleInfo battle = FightManager.battleinfo;
		try {
			UserInfoManager.yuanfen_dict = new System.Collections.Generic.Dictionary<int, Pet_yuanfenInfo>();
			// 50 + 10 × 5 × 1.2 = 110, plus the worn item's 10, gives 120 with no fates.
			Assert.Equal(120, GongShi.get_total_dmg(pet));   // 50 + 60 + the claw's 10
			Assert.Equal(980, GongShi.get_total_hp(pet));
			UserInfoManager.yuanfen_dict[4600001] = Pet_yuanfenInfo.getItem(4400001);
			// The fate adds 10%: 120 × 1.1 = 132.
			Assert.Equal(132, GongShi.get_total_dmg(pet));   // the fate's dmg_per 10
			// The skill values grow 5 a skill level: 150 + 3 × 5 = 165 and 20 + 3 × 5 = 35 at
			// skill level 4.
			Assert.Equal(165, GongShi.get_skill_dmg_xishu(pet, false));
			Assert.Equal(35, GongShi.get_skill_dmg_fix_xishu(pet, false));
			Assert.Equal(0, GongShi.get_dmg_buff_xishu(pet, false));
			// Under this battle, the enemy value uses the battle's pet level 3 instead: 150 + 2 ×
			// 5 = 160.
			typeof(FightManager).GetProperty("battleinfo").SetValue(null, BattleInfo.getItem(6500007));   // pet_level 3
			Assert.Equal(160, GongShi.get_skill_dmg_xishu(pet, true));
		} finally {
			UserInfoManager.yuanfen_dict = fates;
			typeof(FightManager).GetProperty("battleinfo").SetValue(null, battle);
		}
	}

	/// <summary>
	/// Opens the pet list from the top bar, clicks the card of pet_id and waits for the detail
	/// panel.
	/// </summary>
	static void open_detail(int pet_id)
	{
		Boot.click("Panel_topui/down/mc_btns/pet");
		Assert.True(Boot.wait_for(() => Boot.ui(list + "pre_one_pet_list" + pet_id) != null));
		Boot.click(list + "pre_one_pet_list" + pet_id);
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_pet_info")));
	}

	/// <summary>
	/// Sets a pet's level and the four worn item ids in one call.
	/// </summary>
	static void wear(PetData p, int level, int hp, int dmg, int def, int spd)
	{
		p.pet_level = level; p.item_hp = hp; p.item_dmg = dmg; p.item_def = def; p.item_spd = spd;
	}

	// the player's level through the exp the server reads it from
	static void level(ServerAccount a, int lv)
	{
		// Level lv is reached by giving the account the total exp of Role_expInfo row 4200299 +
		// lv, for example row 4200302 for level 3. Level 1 is 0 exp.
		a.user.exp = lv == 1 ? 0 : Role_expInfo.getItem(4200299 + lv).total;
	}
}
