/*
 * Dialog for buying one unit of an item at its listed price, limited per day. init shows the icon,
 * owned count, remaining buys and price, and subscribes to PayEvent. A successful payment of the
 * buy-item type refreshes those counts, adds one item to the bag locally and shows a reward popup.
 */
using UnityEngine;

public class PanelBuyItem : MonoBehaviour {

	private Transform Panel_rewards;
	private int remain;
	private Item_goodsInfo info;
	private int itemid;

	public PanelBuyItem()
	{
	}

	public void init(int _itemid)
	{
		itemid = _itemid;
		Panel_rewards = transform.Find ("Panel_rewards");
		BagManager.make_quality_icon (itemid, Panel_rewards.Find ("icon"), 2, false, false);
		UIEventListener.Get (transform.Find ("btn_close").gameObject).onClick = click_close;
		UIEventListener.Get (transform.Find ("btn_ok").gameObject).onClick = click_buy;

		UIUtil.showTxt (Panel_rewards.Find ("txt_ihave").gameObject, BagManager.get_goods_num_by_id (itemid));

		info = Item_goodsInfo.getItem (itemid);

		int hasbuy = DailyManager.get_item_buy_today_num_by_itemid (itemid);
		// With buy_cishu 5 and 2 bought today, 3 buys remain. This value decides whether click_buy
		// sends a request.
		remain = info.buy_cishu - hasbuy;
		UIUtil.showTxt (Panel_rewards.Find ("txt_num").gameObject, remain);

		UIUtil.showTxt (Panel_rewards.Find ("txt_price").gameObject, info.buy_jiage);

		// Removing the handler before adding it keeps a second init call from registering it
		// twice.
		PayEvent.owner.OnPublish -= event_pay;
		PayEvent.owner.OnPublish += event_pay;
	}

	private void event_pay(EventBasic eb)
	{
		if (eb.eventname == "event_pay_succ") {
			EventData ed = eb as EventData;
			// Reacts to any successful payment of the buy-item type, whichever panel sent the
			// request.
			if ((int)ed.data == PayManager.pay_type_buy_item) {
				int hasbuy = DailyManager.get_item_buy_today_num_by_itemid (itemid);
				remain = info.buy_cishu - hasbuy;
				UIUtil.showTxt (Panel_rewards.Find ("txt_num").gameObject, remain);

				BagManager.update_item_num (itemid, 1);

				NumGoods get_good = new NumGoods ();
				get_good.item_id = itemid;
				get_good.item_num = 1;
				Alert.show_reward (string.Empty, get_good);

				UIUtil.showTxt (Panel_rewards.Find ("txt_ihave").gameObject, BagManager.get_goods_num_by_id (itemid));
			}
		}
	}

	private void click_buy(GameObject go)
	{
		if (remain > 0) {
			// The item id goes in the request's battle id slot.
			PhpManager.request (new cmd_req_7003 (LoginProcess.key_id, PayManager.pay_type_buy_item, info.buy_jiage, info.id));
		} else {
			Alert.show (1159, string.Empty);
		}
	}

	void OnDestroy()
	{
		PayEvent.owner.OnPublish -= event_pay;
	}

	private void click_close(GameObject go)
	{
		Destroy (this.gameObject);
	}
}
