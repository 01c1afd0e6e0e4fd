/*
 * Shows the upgrade list for five collected resources and sends upgrade requests. Start requests
 * cmd 2001 and subscribes to server responses. The 2001 reply supplies CaijiData, from which init
 * builds one OneCaijiUpdate and one row for each resource. An upgrade button sends cmd 2003 with
 * its row index, and the 2003 reply deducts the spent goods, updates money, advances that row's
 * level and plays the level-up animation.
 */
using UnityEngine;


/// <summary>
/// Next-level upgrade figures for one resource row, recomputed from the config table whenever level
/// changes.
/// </summary>
public class OneCaijiUpdate{
	public string left;
	public string right;
	public Caiji_shengjiInfo info;
	public int level;
	
	/// <summary>
	/// Amount shown in the row's txt_left, taken from the combine column picked by index;
	/// need_other comes from the matching shengji column.
	/// </summary>
	public int left_txt;
	public int need_gold;
	public int need_other;
	
	
	int index;
	
	/// <summary>
	/// index selects the table columns and never changes; left and right are the sprite names for
	/// the row's two icons.
	/// </summary>
	public OneCaijiUpdate(int _level,string _left,string _right,int _index){
		index=_index;
		level=_level;
		left=_left;
		right=_right;
		update_info();
	}
	
	public void update_level(){
		level++;
		update_info();
	}

	public void update_info(){
		// The lookup is keyed by the next level, so level 2 reads entry 8003.
		info  = Caiji_shengjiInfo.getItem(8000+level+1);
		need_gold=info.shengji_gold;
		
		// Indexes 7 to 12 read the same columns as 0 to 5; an index with no case keeps the
		// previous values.
		switch(index){
			case 0:
				left_txt=info.combine_food1;
				need_other=info.shengji_food1;
				break;
			case 1:
				left_txt=info.combine_food2;
				need_other=info.shengji_food2;
				break;
			case 2:
				left_txt=info.combine_food3;
				need_other=info.shengji_food3;
				break;
			case 3:
				left_txt=info.combine_wood;
				need_other=info.shengji_wood;
				break;
			case 4:
				left_txt=info.combine_stone;
				need_other=info.shengji_stone;
				break;
			case 5:
				left_txt=info.combine_iron;
				need_other=info.shengji_iron;
				break;
			case 6:
				left_txt=info.combine_egg1;
				need_other=info.shengji_egg1;
				break;
			
			case 7:
				left_txt=info.combine_food1;
				need_other=info.shengji_food1;
				break;
			case 8:
				left_txt=info.combine_food2;
				need_other=info.shengji_food2;
				break;
			case 9:
				left_txt=info.combine_food3;
				need_other=info.shengji_food3;
				break;
			case 10:
				left_txt=info.combine_wood;
				need_other=info.shengji_wood;
				break;
			case 11:
				left_txt=info.combine_stone;
				need_other=info.shengji_stone;
				break;
			case 12:
				left_txt=info.combine_iron;
				need_other=info.shengji_iron;
				break;
		}
	}
	
}

public class CaijiUpdate : MonoBehaviour {

	Transform mc;
	
	Transform goods_all;
	
	
	System.Collections.Generic.List<int> arr;
	System.Collections.Generic.List<OneCaijiUpdate> info_arr;
	CaijiData caijidata;
	void Start () {
		mc = transform.Find("mc_bottom").Find ("mc");
		
		goods_all=transform.Find("mc_bottom").Find("panel_contain").Find ("goods_all");
		
		UIEventListener.Get(mc.Find ("btn_back").gameObject).onClick = click_back;
		
		PhpManager.request(new cmd_req_2001(LoginProcess.key_id));
		PhpManager.publisher.OnPublish+=cmd_res;
		
		
		UIUtil.showTxt(mc.Find ("txt_lv").gameObject,"lv."+UserInfoManager.get_farm_level());
		UIUtil.showTxt(mc.Find ("mc_wood").Find("Label").gameObject,BagManager.get_goods_num_by_id(2100005));
	}
	
	/// <summary>
	/// Adds a level-up prefab to the row at x -200 and scale 4, then moves its levelup child to y
	/// 16 and shrinks it to 0.55.
	/// </summary>
	void pet_level_up_anm(Transform mc){
		SoundManager.playSoundByID("snd/ui/pet_shengji");
		GameObject temp2 = UIUtil.makeui("prefab/pre_one_pet_levelup");
		temp2.transform.parent = mc;
		temp2.transform.localPosition = new Vector3(-200,0,0);
		temp2.transform.localScale = new Vector3(4,4,1);
		iTween.MoveTo(temp2.transform.Find("levelup").gameObject,iTween.Hash("y",16));
		iTween.ScaleTo(temp2.transform.Find("levelup").gameObject,iTween.Hash("x",0.55,"y",0.55));
	}
	
	void OnDestroy(){
		PhpManager.publisher.OnPublish-=cmd_res;
	}
	
	/// <summary>
	/// Row i sits 110 units below the one before it, starting at y 260, so the fifth row is at y
	/// -180.
	/// </summary>
	void init(){
		
		int space = 110;
		info_arr = new System.Collections.Generic.List<OneCaijiUpdate>();
		info_arr.Add(new OneCaijiUpdate(caijidata.food1_level,"UI_item_1002","wupin02",0));
		info_arr.Add(new OneCaijiUpdate(caijidata.food2_level,"UI_item_1003","wupin03",1));
		info_arr.Add(new OneCaijiUpdate(caijidata.food3_level,"UI_item_1004","wupin04",2));
		info_arr.Add(new OneCaijiUpdate(caijidata.wood_level,"UI_item_1005","wupin05",3));
		// The egg row uses column index 6 while it sits at list position 4.
		info_arr.Add(new OneCaijiUpdate(caijidata.egg_level,"UI_item_1006","wupin06",6));
		
		for(int i =0;i<info_arr.Count;i++){
				GameObject obj=UIUtil.makeui("prefab/pre_one_caiji_update");
			// The row name is its list position, which click_update reads back as the id it sends.
			obj.name=""+i;
			obj.AddComponent<UIDragScrollView>();
			obj.transform.parent = goods_all;
				obj.transform.localScale=Vector3.one;
				obj.transform.localPosition = new Vector3(0,0-i*space+260,0);
				UIEventListener.Get(obj.transform.Find ("btn_update").gameObject).onClick = click_update;
				OneCaijiUpdate shengjiinfo = info_arr[i];
				
				// Labels show the level being upgraded to, one above the current level.
				UIUtil.showTxt(obj.transform.Find ("txt_lv").gameObject,"lv."+(shengjiinfo.level+1));
				UIUtil.showTxt(obj.transform.Find ("txt_left").gameObject,shengjiinfo.left_txt);
				UIUtil.showTxt(obj.transform.Find ("txt_gold").gameObject,shengjiinfo.need_gold);
				UIUtil.showTxt(obj.transform.Find ("txt_other").gameObject,shengjiinfo.need_other);
				
				UIUtil.changeSprite(obj.transform.Find("left").gameObject,shengjiinfo.left);
			UIUtil.changeSprite(obj.transform.Find("right").gameObject,shengjiinfo.right);
		}
	}
	
	void cmd_res(CMD_RES_BASIC cmd){
		print("========CaijiManager====++++++cmd_res==="+cmd.cmdid);
		switch(cmd.cmdid){
			case 2001:
				
				// init runs only after this reply, so rows exist only once CaijiData has arrived.
				cmd_res_2001 res_2001 = cmd as cmd_res_2001;
				caijidata = res_2001.data;
				
				init();
				
				break;
			
			case 2003:		//升级物品
				cmd_res_2003 res = cmd as cmd_res_2003;
				// reduce_good's count is subtracted from the bag before the wood label is
				// refreshed below.
				BagManager.update_item_num(res.reduce_good.item_id,-res.reduce_good.item_num);
				UserInfoManager.update_money(res.money_data);
				update_info(res);
				
				UIUtil.showTxt(mc.Find ("mc_wood").Find("Label").gameObject,BagManager.get_goods_num_by_id(2100005));
				break;
		}
	}
	
	void update_info(cmd_res_2003 res2003){
		// sheng_type serves both as the row's child name and as its position in info_arr.
		GameObject obj =goods_all.Find (""+res2003.sheng_type).gameObject;
		OneCaijiUpdate shengjiinfo = info_arr[res2003.sheng_type];
		
		shengjiinfo.update_level();
		
		UIUtil.showTxt(obj.transform.Find ("txt_lv").gameObject,"lv."+(shengjiinfo.level+1));
		UIUtil.showTxt(obj.transform.Find ("txt_left").gameObject,shengjiinfo.left_txt);
		UIUtil.showTxt(obj.transform.Find ("txt_gold").gameObject,shengjiinfo.need_gold);
		UIUtil.showTxt(obj.transform.Find ("txt_other").gameObject,shengjiinfo.need_other);
		pet_level_up_anm(obj.transform);
	}
	
	void click_back(GameObject go){
		Destroy(gameObject);
	}
	
	void click_update(GameObject go){
		// The button sits directly under the row object, whose name is the index set in init.
		int item_id = int.Parse(go.transform.parent.name);
		
		PhpManager.request(new cmd_req_2003(LoginProcess.key_id,item_id));
	}
}
