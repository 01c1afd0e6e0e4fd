/*
 * Runs the static payment flow: it shows confirmation dialogs with a price, sends the purchase
 * request on OK and applies the server's replies. show_alert and show_alert_money store their
 * arguments in static fields that click_ok and click_ok_2 read later, so only one pending dialog's
 * data is held at a time. init must run before replies 7003, 2006 and 2007 are handled. Those
 * replies update money, daily counts, stamina or the bag, then publish a PayEvent.
 */
using UnityEngine;

public class PayManager : MonoBehaviour {

	/// <summary>
	/// Set by show_alert and read by click_ok. A newer dialog overwrites the values of an older one
	/// that is still open.
	/// </summary>
	public static int battle_id;
	public static int cost;
	public static Pay_tipInfo info;
	public static bool init_bool;

	public static int item_id;
	public static int item_num;
	public const int pay_type_battle_fuhuo = 11;
	public const int pay_type_buy_item = 12;
	public const int pay_type_skill_book = 9;
	public const int pay_type_clean_boss_cd = 8;
	public const int pay_type_zhaocaimao = 5;
	public const int pay_type_jingying_buy = 1;
	public const int pay_type_tili = 4;

	public PayManager()
	{
	}

	public static void init()
	{
		// The flag keeps repeated init calls from subscribing cmd_res more than once. setnull
		// clears it, so a later init subscribes again.
		if (!init_bool) {
			init_bool = true;
			PhpManager.publisher.OnPublish += cmd_res;
		}
	}

	public static void setnull()
	{
		init_bool = false;
		PhpManager.publisher.OnPublish -= cmd_res;
	}

	public static void show_alert_money(int id,int money,int _item_id,int _item_num)
	{
		item_id = _item_id;
		item_num = _item_num;

		info = Pay_tipInfo.getItem (id);
		Item_goodsInfo iteminfo = Item_goodsInfo.getItem (item_id);

		// No dialog opens when the item is unknown or the count is zero or less. The unit price is
		// multiplied by the count, so 20 each for 3 items shows 60 for #cost#.
		if (iteminfo != null && _item_num > 0) {
			money *= _item_num;
			string tips = info.tips.Replace ("#cost#", money.ToString ());
			tips = tips.Replace ("#item_name#", iteminfo.name.ToString ());
			tips = tips.Replace ("#num#", item_num.ToString ());
			string title = info.title;


			GameObject one = ModuleManager.loadModule ("panel/Panel_alert_pay");
			UIUtil.showTxt (one.transform.Find ("txt_title").gameObject, title);
			UIUtil.showTxt (one.transform.Find ("txt_content").gameObject, tips);

			// OK sends request 2006 with only the item id and count, not the computed price.
			UIEventListener.Get (one.transform.Find ("btn_ok").gameObject).onClick = click_ok_2;
			UIEventListener.Get (one.transform.Find ("btn_cancel").gameObject).onClick = click_cancel;

			one.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
			iTween.ScaleTo (one, iTween.Hash ("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	public static void show_alert(int id,int _battle_id=0)
	{
		battle_id = _battle_id;

		info = Pay_tipInfo.getItem (id);

		cost = get_need_money_by_type_simple (info.type,battle_id);

		// A zero price means no dialog opens. Type 1 returns zero after showing its own VIP alert
		// once the buy limit is reached, and types without a case also return zero.
		if (cost != 0) {
			string tips = info.tips.Replace ("#cost#", cost.ToString ());
			string title = info.title;


			GameObject one = ModuleManager.loadModule ("panel/Panel_alert_pay");
			UIUtil.showTxt (one.transform.Find ("txt_title").gameObject, title);
			UIUtil.showTxt (one.transform.Find ("txt_content").gameObject, tips);

			UIEventListener.Get (one.transform.Find ("btn_ok").gameObject).onClick = click_ok;
			UIEventListener.Get (one.transform.Find ("btn_cancel").gameObject).onClick = click_cancel;

			one.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
			iTween.ScaleTo (one, iTween.Hash ("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	private static void cmd_res(CMD_RES_BASIC cmd)
	{
		switch (cmd.cmdid)
		{
		case 7003:
			res_7003 (cmd);
			break;
		case 2006:
			res_2006 (cmd);
			break;
		case 2007:
			res_2007 (cmd);
			break;
		default:
			break;
		}
	}
	private static void res_7003(CMD_RES_BASIC cmd)
	{
		cmd_res_7003 res = cmd as cmd_res_7003;
		if (res.type == 4) {
			Alert.show(1152, string.Empty);
		}
		else if (res.type == 5) {
			SoundManager.playSoundByID("snd/fight/UI_coin");
			// The gain is reply gold minus current gold, computed before update_money below.
			// Moving it after that call would show zero.
			Alert.simple_show(Error_tipInfo.getItem(1153).tips+(res.money_data.gold-UserInfoManager.base_info.gold), 1);
		}

		DailyManager.update_daily_data (res.daily_data);
		UserInfoManager.update_money (res.money_data);
		UserInfoManager.update_tili (res.tili);
		PayEvent.owner.publish (new EventData ("event_pay_succ", res.type));
	}

	private static void res_2006(CMD_RES_BASIC cmd)
	{
		cmd_res_2006 res = cmd as cmd_res_2006;
		UserInfoManager.update_money (res.money_data);
		BagManager.update_item_num (res.get_good.item_id, res.get_good.item_num);
		PayEvent.owner.publish (new EventData ("event_pay_caiji_tools_succ", res.get_good));
	}

	private static void res_2007(CMD_RES_BASIC cmd)
	{
		cmd_res_2007 res = cmd as cmd_res_2007;
		// The reply's count is negated, so the bag loses that many items.
		BagManager.update_item_num(res.reduce_good.item_id, -(res.reduce_good.item_num));
		PayEvent.owner.publish (new EventData ("event_user_caiji_tools_succ", res.reduce_good));
	}

	public static void click_cancel(GameObject go)
	{
		// Destroys the button's parent, which is the dialog root when the buttons sit directly
		// under it.
		Destroy (go.transform.parent.gameObject);
	}

	public static void click_ok(GameObject go)
	{
		Destroy (go.transform.parent.gameObject);
		// Sends the pay type, the price computed when the dialog opened and the battle id, all
		// read from static fields.
		PhpManager.request (new cmd_req_7003 (LoginProcess.key_id, info.type, cost, battle_id));
	}

	public static void click_ok_2(GameObject go)
	{
		Destroy (go.transform.parent.gameObject);
		PhpManager.request (new cmd_req_2006 (LoginProcess.key_id, item_id, item_num));
	}

	public static int get_need_money_by_type_simple(int type,int battle_id=0)
	{
		XiaohaoInfo oneinfo = XiaohaoInfo.getItem (5001);
		// Each config entry is a comma-separated list of prices, indexed by how many times the
		// player has already bought as counted by DailyManager.
		string xiaohao = oneinfo.xiaohao_cishu;
		string[] arr = xiaohao.Split (',');
		switch (type) {
		case 1:
			int vip = UserInfoManager.base_info.vip;
			VipInfo vipinfo = VipInfo.getItem (4001 + vip);
			int hasbuy = DailyManager.get_jingying_buy_num_by_battleid (battle_id);
			print (hasbuy);
			print (vipinfo.chongzhijingying_cishu);
			print ("+-+----+++");
			// The VIP level picks the limit row (4001 plus level). While under the limit, the
			// price at index hasbuy is used, so with "10,20,40" and one buy the cost is 20.
			if (hasbuy < vipinfo.chongzhijingying_cishu) {
				oneinfo = XiaohaoInfo.getItem (5001);
				xiaohao = oneinfo.xiaohao_cishu;
				arr = xiaohao.Split (',');
				return int.Parse (arr [hasbuy]);
			} else {
				Alert.show_alert_vip_saodang (string.Empty, Error_tipInfo.getItem (1171).tips);
				return 0;
			}
		case 2:
			break;
		case 3:
			break;
		case 4:
			oneinfo = XiaohaoInfo.getItem (5003);
			xiaohao = oneinfo.xiaohao_cishu;
			arr = xiaohao.Split (',');
			int hastili = DailyManager.get_tili_buy_num ();
			// Past the end of the list the last price repeats. With "50,100" and 5 buys the index
			// clamps to 1 and the price is 100.
			if (hastili >= arr.Length) {
				hastili = arr.Length - 1;
			}

			return int.Parse (arr [hastili]);
		case 5:
			break;
		case 6:
			break;
		case 7:

			break;
		case 8:
			XiaohaoInfo info2 = XiaohaoInfo.getItem(5004);
			string xiaohao2 = info2.xiaohao_cishu;
			string[] arr2 = xiaohao2.Split (',');
			int hasbuy2 = DailyManager.get_boss_clean_cd_num ();
			if ( hasbuy2 >= arr2.Length) {
				hasbuy2 = arr2.Length-1;
			}

			return int.Parse (arr2 [hasbuy2]);
		case 9:
			//buy skill book

			break;
		case 10:

			break;
		default:
			break;
		}
		return 0;
	}

	public static bool enough_gold(int gold)
	{
		// Equal amounts count as enough.
		bool enough = UserInfoManager.base_info.gold >= gold;
		return enough;
	}

	public static bool enough_diamond(int gold)
	{
		bool enough = UserInfoManager.base_info.diamond >= gold;
		return enough;
	}
}
