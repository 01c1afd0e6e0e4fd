/*
 * Buys three units of item 2300001 with one 5005 request and shows how many the player owns. Start
 * wires the buttons, shows the price and count and subscribes to server replies, and OnDestroy
 * unsubscribes. A 5005 reply adds the returned goods to the bag, shows a reward, refreshes the
 * count and publishes event_pay_succ with the skill book pay type.
 */
using UnityEngine;

public class PanelGetSkillBook : MonoBehaviour {
	private Transform mc;
	private Transform pet_jn;
	private int need_diamond;

	public PanelGetSkillBook()
	{
	}

	public void Start () {
		mc = transform.Find ("mc");
		pet_jn = mc.Find ("pet_jn");
		UIEventListener.Get (mc.Find ("mc_btn_2").gameObject).onClick = click_buy;
		UIEventListener.Get (pet_jn.Find ("btn_close").gameObject).onClick = click_close;

		update_need_money ();

		PhpManager.publisher.OnPublish += cmd_res;

	
	}

	private void update_need_money()
	{
		ShangdianInfo shopinfo = ShopManager.get_info_by_goods_id (2300001);
		print ("info="+shopinfo);
		// The button shows three times the shop unit price, matching the count of 3 sent in
		// click_buy.
		UIUtil.showTxt (mc.Find ("mc_btn_2").Find ("txt_money").gameObject, shopinfo.money_num*3);

		int num = BagManager.get_goods_num_by_id (2300001);
		UIUtil.showTxt (pet_jn.Find ("txt_remain").gameObject, num);
	}

	void OnDestroy()
	{
		PhpManager.publisher.OnPublish -= cmd_res;
	}

	private void click_buy(GameObject go)
	{
		print ("click_buy");
		SoundManager.playSoundByID ("snd/ui/UI_buydiamond");
		PhpManager.request (new cmd_req_5005 (LoginProcess.key_id, 2300001, 3));
	}



	private void cmd_res(CMD_RES_BASIC cmd)
	{
		print ("========KaiBaoXiangPanel++++++cmd_res==="+cmd.cmdid);
		switch (cmd.cmdid)
		{
		case 5005:
			cmd_res_5005 res = cmd as cmd_res_5005;
			// The bag is updated from the goods in the reply rather than the requested count.
			BagManager.update_item_num (res.buy_good.item_id, res.buy_good.item_num);
			Alert.show_reward (string.Empty, res.buy_good);

			int num = BagManager.get_goods_num_by_id (2300001);
			UIUtil.showTxt (pet_jn.Find ("txt_remain").gameObject, num);

			PayEvent.owner.publish (new EventData ("event_pay_succ", PayManager.pay_type_skill_book));
			break;
		default:
			break;
		}
	}

	private void click_close(GameObject go)
	{
		Destroy (this.gameObject);
	}
}
