/*
 * Keeps the player's account state in static fields: base_info for level, money, stamina, exp and
 * vip, the owned pet list my_pets, and a five-slot lineup zhengxing_arr of pet ids where 0 marks
 * an empty slot. init must run first. It creates my_pets and subscribes cmd_res to PhpManager's
 * publisher, and cmd_res then routes each server response by cmdid to a res_ handler. The handlers
 * update the fields and publish MoneyEvent, ZhuYeEvent, OtherEvent or EventPublisher events for
 * the UI. Every lineup change rebuilds yuanfen_dict, and save_zhengxing sends the lineup back as a
 * comma string that res_1006 parses on load.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Userinfo manager.保存玩家基本数据，主要是用户级别，金币钻石数量，基本信息，保存当前阵型，保存所有精灵的数据.
/// </summary>
public class UserInfoManager : MonoBehaviour {
	/// <summary>
	/// The first three events carry a payload: the equip event gets item_pos from res_4001, and the
	/// tupo and jinhua events get the pet's key id.
	/// </summary>
	public const string event_pet_put_on_zhuangbei = "event_pet_put_on_zhuangbei";
	public const string event_update_pet_info_when_tupo = "event_update_pet_info_when_tupo";
	public const string event_update_pet_info_when_jinhua = "event_update_pet_info_when_jinhua";

	/// <summary>
	/// event_all_petsdata_received fires after res_1009 rebuilds my_pets. event_add_a_new_pet
	/// carries a pet_id and fires only when add_pet_info sees a key id it has not stored before.
	/// </summary>
	public const string event_all_petsdata_received = "event_all_petsdata_received";
	public const string event_add_a_new_pet = "event_add_a_new_pet";
	public const int tili_basic = 60;

	/// <summary>
	/// The m_my base_info.
	/// </summary>
	public static UserData base_info { get; set; }
	
	/// <summary>
	/// The m_my pets.
	/// </summary>
	public static List<OnePetInfo> my_pets { get; private set; }
	
	/// <summary>
	/// The gold_id.
	/// </summary>
	public const int gold_id = 2;

	public const string gold_string_so = "gold_string_so";

	
	/// <summary>
	/// The zhengxing_arr.
	/// </summary>
	public static List<int> zhengxing_arr;

	/// <summary>
	/// Init this instance.
	/// </summary>
	public static void init() {
		// Replaces any earlier pet list, so calling init again discards pets loaded before.
		my_pets = new List<OnePetInfo>();
		// Removing the handler before adding it keeps a single subscription when init runs more
		// than once.
		PhpManager.publisher.OnPublish -= cmd_res;
		PhpManager.publisher.OnPublish += cmd_res;
	}
	/// <summary>
	/// Resets the pets and the lineup to five empty slots; base_info and yuanfen_dict are left as
	/// they were.
	/// </summary>
	public static void clean_first_battle_pets() {
		my_pets = new List<OnePetInfo>();
		List<int> temp = new List<int>();
		temp.Add(0);
		temp.Add(0);
		temp.Add(0);
		temp.Add(0);
		temp.Add(0);
		zhengxing_arr = temp;
	}
	
	/// <summary>
	/// Gets the user level.
	/// </summary>
	/// <returns>The user level.</returns>
	public static int get_user_level(){
		// base_info is set by res_1006, so this only works after user data has loaded.
		return base_info.user_level;
	}

	/// <summary>
	/// Parses "id,num;id,num", for example "2,100;1,5" into [{2,100},{1,5}]. An empty string or a
	/// trailing ';' leaves an empty segment, and int.Parse throws on it; a segment without a comma
	/// makes temp[1] throw.
	/// </summary>
	public static List<NumGoods> string_to_list_numgoods(string str){
		string[] mylootstrs = str.Split(new char[]{';'});
		List<NumGoods> ret = new List<NumGoods>();
		for (int i = 0; i < mylootstrs.Length; i++) {
			string[] temp = mylootstrs[i].Split(new char[]{','});
			NumGoods one_loot = new NumGoods();
			one_loot.item_id = int.Parse(temp[0]);
			one_loot.item_num = int.Parse(temp[1]);
			ret.Add(one_loot);
		}
		return ret;
	}

	/// <summary>
	/// Gets the reward_by_string.
	/// </summary>
	public static void get_reward_by_string(string str) {
		// Uses the same parsing as string_to_list_numgoods, then credits each pair through
		// get_reward.
		string[] mylootstrs = str.Split(new char[]{';'});
		List<NumGoods> mylootboxs = new List<NumGoods>();
		for (int i = 0; i < mylootstrs.Length; i++) {
			string[] temp = mylootstrs[i].Split(new char[]{','});
			NumGoods one_loot = new NumGoods();
			one_loot.item_id = int.Parse(temp[0]);
			one_loot.item_num = int.Parse(temp[1]);
			mylootboxs.Add(one_loot);
		}
		get_reward(mylootboxs);
	}
	
	/// <summary>
	/// Updates the money.
	/// </summary>
	/// <param name="data">Money data.</param>
	public static void update_money(MoneyData data){
		// Overwrites both balances with the server's absolute values rather than adding.
		UserInfoManager.base_info.gold = data.gold;
		UserInfoManager.base_info.diamond = data.diamond;
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}
	
	/// <summary>
	/// Only gold (2) and diamond (1) are changed here, but the money event fires for any id.
	/// </summary>
	public static void add_money(int special_id, int num){
		if (special_id == UserInfoManager.gold_id) {
			UserInfoManager.base_info.gold += num;
		}
		else if (special_id == 1) {
			UserInfoManager.base_info.diamond += num;
		}
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}
	
	/// <summary>
	/// Updates the money.
	/// </summary>
	/// <param name="special_id">Special identifier.</param>
	/// <param name="num">Number.</param>
	public static void update_money(int special_id, int num){
		// Adds despite its name. Ids 3 and 4 route to add_exp and add_tili. add_tili publishes its
		// own money event, so id 4 fires the event twice, and id 3 can too when the level changes.
		if (special_id == UserInfoManager.gold_id) {
			UserInfoManager.base_info.gold += num;
		}
		else if (special_id == 1) {
			UserInfoManager.base_info.diamond += num;
		}
		else if (special_id == 3) {
			UserInfoManager.add_exp(num);
		}
		else if (special_id == 4) {
			UserInfoManager.add_tili(num);
		}
	
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}
	
	public static void add_tili(int tili){
		UserInfoManager.base_info.tili += tili;
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}
	
	/// <summary>
	/// Sets stamina outright, unlike add_tili which adds.
	/// </summary>
	public static void update_tili(int tili){
		print("tili:"+tili);
		UserInfoManager.base_info.tili = tili;
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}

	/// <summary>
	/// The level is recomputed from total exp through GongShi. Any change in level, up or down,
	/// triggers the level-up flow.
	/// </summary>
	public static void add_exp(int exp){
		print("exp:"+exp);
		UserInfoManager.base_info.exp += exp;
		int new_lv = GongShi.get_user_level_by_exp(base_info.exp);
		if (new_lv != base_info.user_level) {
			UserInfoManager.base_info.user_level = new_lv;
			// Stores stamina as it stood when the level changed, before the level-up panel loads.
			tili_before_levelup = base_info.tili;
			MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
			ZhuYeEvent.owner.publish(new EventData(ZhuYeEvent.event_levelup));
			ModuleManager.loadModule("panel/Panel_levelup");
		}
	}

	/// <summary>
	/// Updates the money.
	/// </summary>
	/// <param name="goods">Goods.</param>
	public static void update_money(NumGoods goods){
		// Sets the balance to item_num instead of adding it, unlike the other overloads.
		if (goods.item_id == UserInfoManager.gold_id) {
			UserInfoManager.base_info.gold = goods.item_num;
		}
		else if (goods.item_id == 1) {
			UserInfoManager.base_info.diamond = goods.item_num;
		}
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}

	
	private static void cmd_res(CMD_RES_BASIC cmd) {

		// Any cmdid without a case is ignored. Each handler casts with 'as', so a response of the
		// wrong class gives null and throws on first use.
		switch(cmd.cmdid){

		case CMD_BASIC.cmd_RES_LOAD_USERDATA:
			res_1006(cmd);
			break;
		
		case CMD_BASIC.cmd_RES_CHANGE_ZHENGXING:
			res_1013(cmd);
			break;

		case 1032:
			add_pet_info((cmd as cmd_res_1032).petdata);
			break;
		
		case CMD_BASIC.cmd_RES_ADD_PET:
			res_1008(cmd);
			break;
			
		case CMD_BASIC.cmd_RES_CONSUME_TILI:
			res_1016(cmd);
			break;
			
		case CMD_BASIC.cmd_RES_FINISH_STORY_MISSION:
			res_1019(cmd);
			break;

		case CMD_BASIC.cmd_RES_BATTLE_MISSION:
			res_1020(cmd);
			break;
			
		case CMD_BASIC.cmd_RES_ADD_XINSHOU_STEP:
			res_1031(cmd);
			break;
			
		case CMD_BASIC.cmd_RES_LOAD_PETS:
			res_1009(cmd);
			break;


		case CMD_BASIC.cmd_RES_ITEM_ZHAUNGBEI_PET:
			res_4001(cmd);
			break;
		case CMD_BASIC.cmd_RES_ITEM_TUPO_PET:
			res_4003(cmd);
			break;

		case CMD_BASIC.cmd_RES_USER_ADD_DIAMOND_GOLD:
			res_5005(cmd);
			break;

		case CMD_BASIC.cmd_RES_PET_JINHUA:
			res_4004(cmd);
			break;
			
		case CMD_BASIC.cmd_RES_USER_BUY_GOODS:
			res_9008(cmd);
			break;

			
		case CMD_BASIC.vip_cmd_res_vip_get_gift:
			res_100002(cmd);
			break;
		case CMD_BASIC.vip_cmd_res_get_cash_num:
			res_100003(cmd);
			break;
		}
	}

	private static void res_9008(CMD_RES_BASIC cmd){
		cmd_res_9008 res = cmd as cmd_res_9008;
		
		// Recomputes the level from exp so user_level agrees with GongShi, then replaces the whole
		// base_info object.
		int new_lv = GongShi.get_user_level_by_exp(res.userdata.exp);
		res.userdata.user_level = new_lv;
		UserInfoManager.base_info = res.userdata;
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
		
		Error_tipInfo one = Error_tipInfo.getItem(1164);
		// Fills #diamond with the parsed charge_amount plus the bonus diamonds; for example "60"
		// plus 6 shows 66. A non-numeric charge_amount makes int.Parse throw.
		string content = one.tips.Replace("#diamond", (int.Parse(res.chongzhi_datas.charge_amount) + res.zengsong_diamond)+"");
		content = content.Replace("#vip", res.userdata.vip + "");
		Alert.show_content(content, "恭喜");
		ModuleManager.hide_loading();

		MailManager.req_mail();
	}
	
	/// <summary>
	/// Determines whether the specified pet_id is on the zhengxing.
	/// </summary>
	/// <returns><c>true</c> if the specified pet_id is on the zhengxing; otherwise, <c>false</c>.</returns>
	/// <param name="pet_id">Pet identifier.</param>
	public static bool is_on_zhenxing(int pet_id) {
		// Matches the id by value; any slot holding it counts.
		int pos = zhengxing_arr.IndexOf(pet_id);
		return pos >= 0;
	}
    	
	/// <summary>
	/// Gets the farm level.
	/// </summary>
	/// <returns>The farm level.</returns>
	public static int get_farm_level() {
		// Levels below 20 give 1, and from 20 up the result is the tens digit: 20 gives 2, 35
		// gives 3, 100 gives 10.
		if (base_info.user_level < 20) {
			return 1;
		}
		return base_info.user_level / 10;
	}

	/// <summary>
	/// Returns the id of the first lineup pet whose base type matches, skipping empty slots, or 0
	/// when none matches.
	/// </summary>
	public static int get_pet_id_by_type(int type){
		for (int i = 0; i <zhengxing_arr.Count; i++) {
			if (zhengxing_arr[i] > 0) {
				int t = Pet_baseInfo.getItem(zhengxing_arr[i]).type;
				if (t == type) {
					return zhengxing_arr[i];
				}
			}
		}
		return 0;
	}

	public static int get_pet_id_by_index(int index){
		// There is no range check; an index outside 0..Count-1 throws ArgumentOutOfRangeException.
		return zhengxing_arr[index];
	}
    
	/// <summary>
	/// Returns -1 when every slot is empty.
	/// </summary>
	private static int get_first_index_have_pet() {
		for (int i = 0; i < zhengxing_arr.Count; i++) {
			if (zhengxing_arr[i] > 0) {
				return i;
			}
		}
		return -1;
	}
	
	public static int get_pets_num() {
		int num = 0;
		for (int i = 0; i < zhengxing_arr.Count; i++) {
			if (zhengxing_arr[i] > 0) {
				num++;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Returns the base type of the pet in slot pos, or 0 when the slot is empty.
	/// </summary>
	public static int get_pet_type_by_pos(int pos) {
		if (zhengxing_arr[pos] > 0) {
			int xml_type = Pet_baseInfo.getItem(zhengxing_arr[pos]).type;
			return xml_type;
		}
		return 0;
	}

	/// <summary>
	/// Like get_pet_id_by_type, but returns the slot index, or -1 when no pet matches.
	/// </summary>
	public static int get_pet_index_by_zhuzi_type(int type) {
		for (int i = 0; i < zhengxing_arr.Count; i++) {
			if (zhengxing_arr[i] > 0) {
				int xml_type = Pet_baseInfo.getItem(zhengxing_arr[i]).type;
				print("xml_type++=" + xml_type);
				if (xml_type == type) {
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// True as soon as any lineup pet's type equals the type of any element in road.
	/// </summary>
	public static bool have_same_type_pet(List<IJ> road){
		for (int i = 0; i < zhengxing_arr.Count; i++) {
			if (zhengxing_arr[i] > 0) {
				int xml_type = Pet_baseInfo.getItem(zhengxing_arr[i]).type;
				for (int j = 0; j<road.Count; j++) {
					if(xml_type == road[j].type){
						return true;
					}
				}
			}
		}
		return false;
	}
    
	/// <summary>
	/// Gets the random index have pet.
	/// </summary>
	/// <returns>The random index have pet.</returns>
	public static int get_random_index_have_pet() {
		// Random.Range with int arguments excludes the max, so the slot is 0..4. An empty pick
		// falls back to the first occupied slot, which favours that slot; the result is -1 when
		// all slots are empty.
		int ran_index = Random.Range(0, 5);
		int pet_id = zhengxing_arr[ran_index];
		if (pet_id == 0) {
			return get_first_index_have_pet();
		}
		return ran_index;
	}
    
	/// <summary>
	/// Res the 1006.
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private static void res_1006(CMD_RES_BASIC cmd) {
		// A fresh five-slot list comes first, so slots missing from the saved string stay 0.
		List<int> temp = new List<int>();
		temp.Add(0);
		temp.Add(0);
		temp.Add(0);
		temp.Add(0);
		temp.Add(0);
		zhengxing_arr = temp;
		
		
		cmd_res_1006 res = cmd as cmd_res_1006;
		
		base_info = res.userdata;

		base_info.user_level = GongShi.get_user_level_by_exp(base_info.exp);
		
		// Strings of five characters or fewer count as no lineup, so "1,2" is ignored while
		// "0,0,0,0,0" (length 9) is parsed. More than five values would index past the list and
		// throw.
		if (base_info.zhengxing.Length > 5) {
			string[] zhengxing_string = base_info.zhengxing.Split(new char[]{','});
			print(base_info.zhengxing.Length + "zhengxing_string.Length=" + zhengxing_string[0]);
			for (int i = 0; i < zhengxing_string.Length; i++) {
				zhengxing_arr[i] = int.Parse(zhengxing_string[i]);
			}
		}
		init_yuanfen_dict();
	}
    
	/// <summary>
	/// Res the 1008.
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private static void res_1008(CMD_RES_BASIC cmd) {
		cmd_res_1008 res = cmd as cmd_res_1008;
		
		// The new pet takes the first empty slot and the lineup is saved before the pet record is
		// added. With a full lineup the pet is not placed, but the lineup is still saved.
		add_pet_to_zhengxing_and_save(res.petdata.pet_id);
		
		add_pet_info(res.petdata);
	}
	
	/// <summary>
	/// Res the 1013.
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private static void res_1013(CMD_RES_BASIC cmd){
		cmd_res_1013 res = cmd as cmd_res_1013;
		
		// Only merges the returned pet data; zhengxing_arr is not changed here.
		add_pet_info(res.petdata);
	}
	
	/// <summary>
	/// Res the 1016.
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private static void res_1016(CMD_RES_BASIC cmd){
		cmd_res_1016 res = cmd as cmd_res_1016;
		// The old stamina is kept before it is overwritten. Exp is set absolutely, and
		// check_level_up reacts only to a rise.
		tili_before_levelup = base_info.tili;
		base_info.tili = res.tili;
		base_info.exp = res.exp;
		check_level_up();
	}
	
	/// <summary>
	/// Shows the level-up flow without changing any value.
	/// </summary>
	public static void level_up(){
		ZhuYeEvent.owner.publish(new EventData(ZhuYeEvent.event_levelup));
		ModuleManager.loadModule("panel/Panel_levelup");
	}

	public static void check_level_up(){
		int new_lv = GongShi.get_user_level_by_exp(base_info.exp);
		// Only a higher level triggers. Unlike add_exp, no money event is published and
		// tili_before_levelup is not written here.
		if (new_lv > base_info.user_level) {
			print(new_lv + "___check_level_up__" + base_info.user_level);
			base_info.user_level = new_lv;
			ZhuYeEvent.owner.publish(new EventData(ZhuYeEvent.event_levelup));
			ModuleManager.loadModule("panel/Panel_levelup");
		}
	}
	
	/// <summary>
	/// Res the 100002.
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private static void res_100002(CMD_RES_BASIC cmd){
		cmd_res_100002 res = cmd as cmd_res_100002;
		UserInfoManager.base_info.vip = res.vip_level;
		MoneyEvent.owner.publish(new EventData(MoneyEvent.event_money_changed));
	}
	private static void res_100003(CMD_RES_BASIC cmd){
		cmd_res_100003 res = cmd as cmd_res_100003;
		// Compares the server's balances with local ones and alerts on a mismatch; the local
		// balances are not updated.
		if (res.money_data.diamond != base_info.diamond) {
			Alert.show(1115, "");
		}
		if (res.money_data.gold != base_info.gold) {
			Alert.show(1116, "");
		}
	}
	
	/// <summary>
	/// Determines whether this instance have same type pet by type the specified type.
	/// </summary>
	/// <returns><c>true</c> if this instance have same type pet by type the specified type; otherwise, <c>false</c>.</returns>
	/// <param name="type">Type.</param>
	public static bool have_same_type_pet_by_type(int type) {
		// The fixed bound of 5 relies on the lineup having five slots.
		for (int i = 0; i < 5; i++) {
			if (zhengxing_arr[i] != 0) {
				Pet_baseInfo a = Pet_baseInfo.getItem(zhengxing_arr[i]);
				if (a.type == type) {
					return true;
				}
			}
		}
		return false;
	}
	
	
	public static bool have_same_type_pet(int pet_id) {
		// Also returns true when pet_id itself is in the lineup, since its type matches itself.
		Pet_baseInfo a = Pet_baseInfo.getItem(pet_id);
		for (int i = 0; i < 5; i++) {
			if (zhengxing_arr[i] != 0) {
				Pet_baseInfo b = Pet_baseInfo.getItem(zhengxing_arr[i]);
				if (a.type == b.type) {
					return true;
				}
			}
		}
		return false;
	}
	
	
	
	/// <summary>
	/// Ups the pet_to_zhengxing.
	/// </summary>
	/// <param name="pet_id">Pet identifier.</param>
	/// <param name="type">Type.</param>
	public static void up_pet_to_zhengxing(int pet_id, int type) {
		// type is a 1-based slot, so type 1 fills slot 0. An occupied slot is left unchanged
		// without notice. Nothing is sent to the server here; save_zhengxing does that.
		if (zhengxing_arr[type - 1] == 0) {
			zhengxing_arr[type - 1] = pet_id;
		}
		init_yuanfen_dict();
	}
	
	public static void down_pet_to_zhengxing(int pet_id) {
		// Clears only the first slot holding pet_id.
		int pos = zhengxing_arr.IndexOf(pet_id);
		if (pos >= 0) {
			zhengxing_arr[pos] = 0;
		}
		init_yuanfen_dict();
	}
	
	/// <summary>
	/// Adds the pet_to_zhengxing_and_List1.
	/// </summary>
	/// <param name="pet_id">Pet identifier.</param>	
	private static void add_pet_to_zhengxing_and_save(int pet_id) {
		print("------add_pet_to_zhengxing---" + pet_id);
		
		for (int i = 0; i < 5; i++) {
			if (zhengxing_arr[i] == 0) {
				zhengxing_arr[i] = pet_id;
				break;
			}
		}
		save_zhengxing();
		
	}
	
	public static void save_zhengxing() {
		// For example [3,0,7,0,0] becomes "3,0,7,0,0", the form res_1006 splits back into slots.
		string zhengxing_string = string.Empty;
		for (int i = 0; i < zhengxing_arr.Count; i++) {
			zhengxing_string += zhengxing_arr[i].ToString();
			if (i != (zhengxing_arr.Count - 1)) {
				zhengxing_string += ",";
			}
		}
		PhpManager.request(new cmd_req_1014(LoginProcess.key_id, zhengxing_string));
		
		init_yuanfen_dict();
	}

	private static void res_1009(CMD_RES_BASIC cmd) {
		// The login panel is unloaded once the pet list arrives.
		ModuleManager.unloadModule("Panel_login");

		cmd_res_1009 res = cmd as cmd_res_1009;
		
		// Replacing the list keeps a repeated load from duplicating pets. add_pet_info then
		// publishes event_add_a_new_pet for each one.
		my_pets = new List<OnePetInfo>();
		
		for (int i = 0; i < res.pets_infos.Count; i++) {
			add_pet_info(res.pets_infos[i]);
		}

		// The grouped result is not used here.
		get_all_my_fight_pets();

		EventPublisher.owner.publish(new EventData(UserInfoManager.event_all_petsdata_received));
	}
	
	
	
	private static void get_reward(List<NumGoods> arr) {
		int len = arr.Count;
		for (int i = 0; i < len; i++) {
			NumGoods one = arr[i];
			// Id 1 is diamond, gold_id is 2, 3 is exp and 4 is stamina; every other id is treated
			// as a bag item.
			if (one.item_id == 1) {
				add_money(1, one.item_num);
			}
			else if (one.item_id == gold_id) {
				add_money(gold_id, one.item_num);
			} 
			else if (one.item_id == 3) {
				add_exp(one.item_num);
			}
			else if (one.item_id == 4) {
				add_tili(one.item_num);
			}
			else {
				// Passes the item id and count to BagManager.
				BagManager.update_item_num(one.item_id, one.item_num);
			}
		}
	}
	

	
	private static void res_1019(CMD_RES_BASIC cmd){
		cmd_res_1019 res = cmd as cmd_res_1019;
		
		get_reward(res.reward);
	}
	
	private static void res_1020(CMD_RES_BASIC cmd) {
		cmd_res_1020 res = cmd as cmd_res_1020;

		get_reward(res.reward);
	}

	private static void res_1031(CMD_RES_BASIC cmd){
		cmd_res_1031 res = cmd as cmd_res_1031;

		// Matches on the text of the step, so a step 1 counts as present once "12" is recorded and
		// is not appended. xinshou must not be null.
		if (UserInfoManager.base_info.xinshou.IndexOf(res.xinshou+"") < 0) {
			UserInfoManager.base_info.xinshou += "," + res.xinshou;
		}

		print("total.xinshou=" + base_info.xinshou);
	}

	private static void res_4001(CMD_RES_BASIC cmd){
		cmd_res_4001 res = cmd as cmd_res_4001;

		// The pet data is replaced before the event fires, so listeners read the updated pet.
		update_petinfo(res.pet_info);

		EventPublisher.owner.publish(new EventData(event_pet_put_on_zhuangbei, res.item_pos));
	}

	private static void res_4003(CMD_RES_BASIC cmd){
		cmd_res_4003 res = cmd as cmd_res_4003;

		update_petinfo(res.pet_info);

		EventPublisher.owner.publish(new EventData(event_update_pet_info_when_tupo, res.pet_info.id));
	}

	private static void res_5005(CMD_RES_BASIC cmd){
		cmd_res_5005 res = cmd as cmd_res_5005;
		
		update_money(res.money_data);
	}
	
	private static void res_4004(CMD_RES_BASIC cmd){
		cmd_res_4004 res = cmd as cmd_res_4004;
		
		// Money, the bag item count and the pet are all updated before the jinhua event fires.
		update_money(res.money_data);

		BagManager.change_item_num(res.numgood.item_id, res.numgood.item_num);

		update_petinfo(res.pet_info);

		EventPublisher.owner.publish(new EventData(event_update_pet_info_when_jinhua, res.pet_info.id));
	}
	

	/// <summary>
	/// Written by add_exp and res_1016 before stamina changes.
	/// </summary>
	public static int tili_before_levelup;
	/// <summary>
	/// Updates the zhanli.
	/// </summary>
	/// <param name="zhanli">Zhanli.</param>
	public static void update_zhanli(int zhanli){
		// Adds a delta and publishes the running total.
		base_info.zhanli += zhanli;
		OtherEvent.owner.publish(new EventData(OtherEvent.event_zhanli_updated, base_info.zhanli));
	}
	
	public static int get_zhanli_from_pet(int pet_id){
		Pet_baseInfo one = Pet_baseInfo.getItem(pet_id);
		int zhanli = 0;
		// hp is divided as a float and rounded up. For hp 101, def 10, dmg 20, spd 5:
		// ceil(25.25)=26, then +10+20+5+5 gives 66.
		zhanli += (int)System.Math.Ceiling((double)(one.hp / 4f));
		zhanli += one.def;
		zhanli += one.dmg;
		zhanli += one.spd;
		zhanli += 5;
		return zhanli;
	}
	
	/// <summary>
	/// Adds the pet info.
	/// </summary>
	/// <param name="one_pet_info">One pet info.</param>
	public static void add_pet_info(PetData one_pet_info) {
		print("----add_pet_info=" + one_pet_info.pet_id);
		Pet_baseInfo xml = Pet_baseInfo.getItem(one_pet_info.pet_id);
		
		// Pets with no base entry for their pet_id are dropped without notice.
		if (xml != null) {
			
			// Pets are keyed by data.id; several owned pets can share one pet_id as long as their
			// key ids differ.
			PetData temp = find_petinfo_by_keyid(one_pet_info.id);
			if (temp != null) {
				update_petinfo(one_pet_info);
			}
			else {
				my_pets.Add(new OnePetInfo(one_pet_info.pet_id, one_pet_info, false, null));
				EventPublisher.owner.publish(new EventData(event_add_a_new_pet, one_pet_info.pet_id));
			}
		}
	}
	
	public static void update_petinfo(PetData one_pet_info) {
		for (int i = 0; i < my_pets.Count; i++) {
			// Replaces every entry with a matching key id; a pet that is absent is not added.
			if (my_pets[i].data.id == one_pet_info.id) {
				my_pets[i].data = one_pet_info;
			}
		}
	}
	
	public static int get_pet_num_by_big_than_this_level(int level) {
		int num = 0;
		for (int i = 0; i < my_pets.Count; i++) {
			if (my_pets[i].data.pet_level >= level) {
				num++;
			}
		}
		
		return num;
	}
	
	/// <summary>
	/// Returns the first owned pet with this base pet_id, or null.
	/// </summary>
	public static OnePetInfo get_petinfo_by_petid(int pet_id) {
		for (int i = 0; i < my_pets.Count; i++) {
			if (my_pets[i].pet_id == pet_id) {
				return my_pets[i];
			}
		}
		
		return null;
	}
	
	public static OnePetInfo get_petinfo_by_keyid(int key_id) {
		for (int i = 0; i < my_pets.Count; i++) {
			if (my_pets[i].data.id == key_id) {
				return my_pets[i];
			}
		}
		
		return null;
	}
	
	private static PetData find_petinfo_by_keyid(int key_id) {
		for (int i = 0; i < my_pets.Count; i++) {
			if (my_pets[i].data.id == key_id) {
				return my_pets[i].data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Builds five lists indexed by info.type - 1, which assumes types 1..5. Pets in the lineup are
	/// inserted at the front, so they come first in their type's list.
	/// </summary>
	public static List<List<int>> get_all_my_fight_pets() {
		List<List<int>> temp = new List<List<int>>();
		List<int> temp1 = new List<int>();
		List<int> temp2 = new List<int>();
		List<int> temp3 = new List<int>();
		List<int> temp4 = new List<int>();
		List<int> temp5 = new List<int>();
		temp.Add(temp1);
		temp.Add(temp2);
		temp.Add(temp3);
		temp.Add(temp4);
		temp.Add(temp5);
		for (int i = 0; i < my_pets.Count; i++) {
			if (is_on_zhenxing(my_pets[i].info.id)) {
				temp[my_pets[i].info.type - 1].Insert(0, my_pets[i].info.id);
			}
			else {
				temp[my_pets[i].info.type - 1].Add(my_pets[i].info.id);
			}
		}
		
		return temp;
	}
	
	public static Dictionary<int, Pet_yuanfenInfo> yuanfen_dict;
	public static void init_yuanfen_dict(){
		// Rebuilt from scratch, keyed by lineup pet id. The value is null when that pet's fate is
		// not met, so ContainsKey can be true while the value is null.
		yuanfen_dict = new Dictionary<int, Pet_yuanfenInfo>();
		for (int i = 0; i < zhengxing_arr.Count; i++) {
			if (zhengxing_arr[i] != 0) {
				yuanfen_dict[zhengxing_arr[i]] = get_yuanfen_by_pet_id_init(zhengxing_arr[i]);
			}
		}
	}
	
	public static Pet_yuanfenInfo get_yuanfen_by_pet_id(int pet_id){
		// Returns null for pets not in the lineup.
		if (yuanfen_dict.ContainsKey(pet_id)) {
			return yuanfen_dict[pet_id];
		}
		else {
			return null;
		}

	}
	
	private static Pet_yuanfenInfo get_yuanfen_by_pet_id_init(int pet_id){
		print("--get_yuanfen_by_pet_id==============-" + pet_id);
		// Pet_baseInfo.getItem(pet_id) must return an entry, or reading fate_id throws.
		Pet_yuanfenInfo yuanfen = Pet_yuanfenInfo.getItem(Pet_baseInfo.getItem(pet_id).fate_id);
		if (yuanfen != null) {
			string[] pet_ids = yuanfen.pet_if.Split(new char[]{','});
			int pet_ids_num = pet_ids.Length;
			int match_pet_num = 0;
			for (int i = 0; i < pet_ids_num; i++) {
				for (int j = 0; j < zhengxing_arr.Count; j++) {
					// Counts required ids found in the lineup. With pet_if "5,8", a lineup holding
					// 5 and 8 gives 2 of 2 and returns the fate; holding only 5 gives 1 and
					// returns null. A repeated lineup id is counted each time.
					if (zhengxing_arr[j] == int.Parse(pet_ids[i])) {
						match_pet_num ++;
					}
				}
			}
			if (match_pet_num >= pet_ids_num) {
				return yuanfen;
			}
		}
		return null;
	}

	public static bool is_chongzhi_any_money(){
		// Uses the same length above 5 test as the lineup check in res_1006.
		return UserInfoManager.base_info.chongzhi.Length > 5;
	}

	public static bool is_chongzhi_this_money(int id = 401){
		// A substring test on the id's text, so 401 also matches inside "1401".
		return UserInfoManager.base_info.chongzhi.IndexOf(id + "") >= 0;
	}
}
