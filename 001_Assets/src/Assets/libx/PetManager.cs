/*
 * Static helpers for pet screens. They hold lookup tables indexed by quality and element type,
 * open pet panels through ModuleManager.loadModule, and turn experience into a level using
 * Pet_expInfo rows keyed 4200000 plus a level. They also query ownership in
 * UserInfoManager.my_pets, rate four equipment slots, and store per-type five-slot position arrays
 * through PlayerPrefsX.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetManager {
	/// <summary>
	/// Both tables have ten entries indexed by quality 0 to 9, and the colours fall into groups 0,
	/// 1-2, 3-5 and 6-9, the same groups quality_to_num numbers 1 to 4; quality 4 gives "+1" in the
	/// third group.
	/// </summary>
	public static List<string> quality_text=new List<string>{"","","+1","","+1","+2","","+1","+2","+3"};
	public static List<Color> quality_color=new List<Color>{new Color(1,1,1),
		new Color(150f/255f,210f/255f,37f/255f),
		new Color(150f/255f,210f/255f,37f/255f),
		new Color(45f/255f,132f/255f,204f/255f),
		new Color(45f/255f,132f/255f,204f/255f),
		new Color(45f/255f,132f/255f,204f/255f),

		new Color(169f/255f,45f/255f,204f/255f),
		new Color(169f/255f,45f/255f,204f/255f),
		new Color(169f/255f,45f/255f,204f/255f),
		new Color(169f/255f,45f/255f,204f/255f)};

	/// <summary>
	/// Index 0 is a placeholder and types 1 to 5 are real, so get_typename_by_type throws for any
	/// type outside 0 to 5.
	/// </summary>
	public static List<Color> pet_type_color=new List<Color>{new Color(1,1,1),
		new Color(1.0f,0.05882353f,0.05882353f),
		new Color(107f/255f,238f/255f,0f),
		new Color(0f,210f/255f,251f/255f),
		new Color(1f,227f/255f,0f),
		new Color(231f/255f,11f/255f,1f)
	};



	public static List<string> pet_type_name=new List<string>{string.Empty,"火","木","水","光","暗"};


	public static void init_petlist(){
		GameObject panel=ModuleManager.loadModule("panel/Panel_petlist");
	}
	public static void init_petlist_food(){
		GameObject panel=ModuleManager.loadModule("panel/Panel_petlist_food");
	}
	/// <summary>
	/// Below row 4200001's total the level is 1. Otherwise it scans from max(start_level-1, 1) to
	/// 97 and returns pet_level+1 of the first row i where exp lies in [row i total, row i+1
	/// total), or 100 when none does. For example, start_level 5 begins with rows 4200004 and
	/// 4200005.
	/// </summary>
	public static int get_pet_level_by_exp(int exp,int start_level ){
		int max_level = 98;

		Debug.Log("get_pet_level_by_exp=="+exp+"++"+start_level);
		Pet_expInfo item1 = Pet_expInfo.getItem (4200001);

		if(exp<item1.total){
			return 1;
		}
		int begin_level = start_level-1;
		if(begin_level<1) begin_level=1;
		for(int i=begin_level;i<max_level;i++){
			Pet_expInfo item = Pet_expInfo.getItem (4200000+i);
			Pet_expInfo item_next = Pet_expInfo.getItem (4200001+i);
			Debug.Log("get_pet_level_by_exp+++"+i);
			if(exp>=item.total && exp<item_next.total){
				return item.pet_level+1;
			}
		}
		return 100;
	}

	public static int current_show_pet_key_id=-1;
	public static void init_petinfo(int key_id){
		GameObject panel=ModuleManager.loadModule("panel/Panel_pet_info");
		PanelPetInfo pet = (PanelPetInfo)panel.GetComponent("PanelPetInfo");
		// The panel is loaded even with no pets, but current_show_pet_key_id and pet.init change
		// only when the list is non-empty.
		if(UserInfoManager.my_pets.Count>0){
			current_show_pet_key_id = key_id;
			pet.init(key_id);
		}
	}

	public static bool have_this_pet(int pet_id){
		for(int i=0;i<UserInfoManager.my_pets.Count;i++){
			if(UserInfoManager.my_pets[i].pet_id==pet_id){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Maps a template pet_id to the data.id of the first owned pet that has it, or -1.
	/// </summary>
	public static int get_keyid_by_pet_id(int pet_id){
		for(int i=0;i<UserInfoManager.my_pets.Count;i++){
			if(UserInfoManager.my_pets[i].pet_id==pet_id){
				return UserInfoManager.my_pets[i].data.id;
			}
		}
		return -1;
	}

	public static string get_typename_by_type(int type){
		return pet_type_name[type];
	}

	/// <summary>
	/// Per slot, in the order hp, dmg, def, spd: 0 equipped, 1 owned and usable, 3 owned but
	/// pet_level under level_limit, 4 combinable, 2 empty compose, 5 otherwise; arr needs at least
	/// four entries.
	/// </summary>
	public static List<int> get_zhuangbei_state(OnePetInfo biginfo){
		List<int> re = new List<int>{0,0,0,0};
		List<int> arr = BagManager.get_tupo_need_goods(biginfo.pet_id,biginfo.data.quality);
		for(int i=0;i<4;i++){
			int item_id = arr[i];
			Item_goodsInfo item = Item_goodsInfo.getItem(item_id);
			if(already_on(item_id,i,biginfo)){
				re[i] = 0;
			}else{
				int item_num = BagManager.get_item_num(item_id);
				if(item_num>0){
					if(biginfo.data.pet_level<item.level_limit){
						re[i] = 3;
					}else{
						re[i] = 1;
					}
				}else if(BagManager.get_can_combine_num(item_id)>0){
					re[i] = 4;
				}else if(item.compose==string.Empty){
					re[i] = 2;
				}else{
					re[i] = 5;
				}
			}
		}
		return re;
	}

	static bool already_on(int zhuangbei_id,int index,OnePetInfo biginfo){
		if(index==0){
			return biginfo.data.item_hp == zhuangbei_id;
		}else if(index==1){
			return biginfo.data.item_dmg == zhuangbei_id;
		}else if(index==2){
			return biginfo.data.item_def == zhuangbei_id;
		}else if(index==3){
			return biginfo.data.item_spd == zhuangbei_id;
		}
		return false;
	}

	/// <summary>
	/// For example, quality 4 gives 3; negative values and anything above 5 give 4.
	/// </summary>
	public static int quality_to_num(int quality){	
		if(quality == 0){
			return 1;
		}else if(quality >= 1 && quality <= 2){
			return 2;
		}else if(quality >= 3 && quality <= 5){
			return 3;
		}else{
			return 4;
		}
	}

	public static int[] get_pet_postion_by_fuben_type(int type){
		int[] re=PlayerPrefsX.GetIntArray("fuben_pos_"+type);
		// A stored array with fewer than five entries is replaced by five zeros, so callers can
		// always index slots 0 to 4.
		if(re.Length<5){
			re = new int[]{0,0,0,0,0};
		}
		return re;
	}
	public static void set_pet_postion_by_fuben_type(int type,int[] arr){
		 PlayerPrefsX.SetIntArray("fuben_pos_"+type,arr);
	}
	public static List<Pet_baseInfo> get_all_pets_in_xml(){
		List<Pet_baseInfo> re=new List<Pet_baseInfo>();
		List<Pet_baseInfo> l=Pet_baseInfo.getItems();
		int limit=l.Count;
		for(int i=0;i<limit;i++){
			// Keeps only rows whose is_bad is 0, in their original order.
			if (l[i].is_bad == 0) {
				re.Add (l [i]);
			}
		}
		return re;
	}
}
