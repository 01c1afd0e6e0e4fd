/*
 * Shows where an item can be obtained: an icon of it and up to three battle entries whose drops
 * include it. init caches the transforms, builds the icon, wires the back button and lists the
 * sources. Each entry's GameObject name encodes "chapter_battle". click_one_fuben parses that name
 * back to check access. It records the battle and the item as the current drop target in
 * FubenManager, then enters that battle's map.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSuiPianGet : MonoBehaviour
{
	int item_id;
	Transform mc_third;
	Transform mc_next;
	Transform head_icon;
	int chat_id;
	
	public void init(int id)
	{
		item_id = id;
		mc_next = this.transform.Find ("mc_next");
		mc_third = mc_next.Find("mc_third");
		head_icon = mc_next.Find ("head_icon");

		GameObject t = BagManager.make_quality_icon (item_id, head_icon ,1);
		t.name  = "head"+item_id;
		t.transform.localPosition = new Vector3(0,0,0);

		UIEventListener.Get (mc_third.Find ("btn_back").gameObject).onClick = click_back;


		show_huodetujin (item_id);
	}

	void click_back(GameObject go)
	{	
		Destroy(this.gameObject);
	}

	void show_huodetujin(int tmp_id)
	{
		print ("显示获得途径--------------哪些副本d掉落:" + tmp_id);


		UIUtil.showTxt (mc_third.Find ("txt_name").gameObject,Item_goodsInfo.getItem(tmp_id).name);



		List<BattleInfo> battle_lsts = BattleInfo.getItems ();
		int allibn = battle_lsts.Count;

		int count = 0;

		// Old entries are cleared first so a rebuild does not stack rows on earlier ones.
		UIUtil.destroyChildren (mc_third.Find ("fubens"));

		for (int i = 0; i < allibn; i++) {

			// A result of 0 means no drop; above 1 is only logged as the elite case, and both
			// positive results are listed the same way.
			int result = FubenManager.is_drop_this_item(battle_lsts[i],tmp_id);
			if (result > 0) {

				if(result>1)
				{
					print(battle_lsts[i].id+"这个(精英)副本掉落:" + tmp_id);
				}else
				{
					print(battle_lsts[i].id+"这个副本掉落:" + tmp_id);
				}

				BattleInfo tmpbattleinfo = battle_lsts[i];

				GameObject one_fuben_icon = UIUtil.makeui ("prefab/pre_one_huodetujin");
				// The name carries chapter and battle id for click_one_fuben to parse; the '_'
				// separator must stay in step with its Split.
				one_fuben_icon.name = tmpbattleinfo.chap_id+"_"+tmpbattleinfo.id;
				one_fuben_icon.transform.parent = mc_third.Find ("fubens");
				one_fuben_icon.transform.localScale = Vector3.one;
				// Rows are spaced 80 units down: the first at y 0, the third at y -160.
				one_fuben_icon.transform.localPosition = new Vector3 (0, -count * 80, 0);
				UIUtil.showTxt (one_fuben_icon.transform.Find ("txt_big").gameObject, tmpbattleinfo.fb_name);


				// 判断是否可以点击
				if (FubenManager.can_play_this_battle (tmpbattleinfo.chap_id, tmpbattleinfo.id)) {
					// The lock overlay stays visible unless the battle is already playable; the
					// entry is clickable either way, and the click handler repeats the check.
					NGUITools.SetActive (one_fuben_icon.transform.Find ("lock").gameObject, false);
				}


				UIEventListener.Get (one_fuben_icon).onClick = click_one_fuben;

				count = count + 1;

				// Listing stops after three matching battles; later matches are never shown.
				if (count == 3) {
					return; 
				}	
			}else
			{
				continue;
			}
		}
	}

	void click_one_fuben (GameObject go)
	{
		// 按照fubenmanager的提示跳转到对应副本


		chat_id = int.Parse (go.name.Split ('_') [0]);
		
		// Both ids come back from the entry name; e.g. "12_1005" gives chapter 12 and battle 1005.
		int fb_id = int.Parse (go.name.Split ('_') [1]);

		if (!FubenManager.can_play_this_battle (chat_id,fb_id )) {
			
			FubenManager.which_battleid_drop_item_id = 0; // 一定要清除提示，否则回家会取到这个id
			
			Alert.show(1113,string.Empty);
			
			return;
		}

		print ("====click_one_fuben=");
		ModuleManager.hidemodule ("Panel_pet_info");
		ModuleManager.hidemodule ("Panel_petlist");
		ModuleManager.hidemodule ("Panel_zhuangbei");
		//屏蔽宠物，装备界面
		FubenManager.init (1);
		BattleInfo b2 = BattleInfo.getItem (fb_id);
		// The drop target is stored before enter_fuben_map so it is already set when the map is
		// entered.
		FubenManager.which_battleid_drop_item = b2.id;
		FubenManager.which_battleid_drop_item_id = item_id;

		FubenManager.enter_fuben_map (chat_id, b2.jingying);
	}


}
