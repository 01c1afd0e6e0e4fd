/*
 * Sell popup for one bag item, opened by PanelBag, which must call init with the item and its
 * count. Sell one sends cmd_req_5003 with quantity 1 and closes if that was the last item; sell
 * all sends the whole count and closes. While open, "event_item_num_changed_sell" refreshes the
 * count from BagManager.
 */
using UnityEngine;

public class PanelSellGoods : MonoBehaviour
{
	NumGoods numgoods;
	GameObject icon;

	public  void init (NumGoods _numgoods)
	{
		numgoods = _numgoods;
		UIEventListener.Get (transform.Find ("btn_one").gameObject).onClick = click_sell_one;
		UIEventListener.Get (transform.Find ("btn_all").gameObject).onClick = click_sell_all;
		UIEventListener.Get (transform.Find ("btn_close").gameObject).onClick = click_close;
		icon = BagManager.make_quality_icon (numgoods.item_id, transform.Find ("icon"), 2, false, false);
		Item_goodsInfo gi = Item_goodsInfo.getItem (numgoods.item_id);
		
		UIUtil.showTxt (transform.Find ("txt_money").gameObject, gi.sell_price);
		UIUtil.showTxt (icon.transform.Find ("txt").gameObject, numgoods.item_num);
		// Removing before adding keeps a second init from subscribing getevent twice.
		EventPublisher.owner.OnPublish -= getevent;
		EventPublisher.owner.OnPublish += getevent;
	}

	void OnDestroy ()
	{
		
		EventPublisher.owner.OnPublish -= getevent;
	}

	void getevent (EventBasic eb)
	{
		print ("PanelSellGoods==getevent===" + eb.eventname);
		EventData ed = eb as EventData; 
		if (ed != null) {
			if (ed.eventname == "event_item_num_changed_sell") {
				int number = BagManager.get_goods_num_by_id (numgoods.item_id);
				numgoods.item_num = number;
				UIUtil.showTxt (icon.transform.Find ("txt").gameObject, number);
			}
		}
	}

	void click_close (GameObject go)
	{
		Destroy (gameObject);
	}

	void click_sell_one (GameObject go)
	{
		//一个数量 销售这一个
		PhpManager.request (new cmd_req_5003 (LoginProcess.key_id, numgoods.item_id, 1));
		// The count is read before any reply arrives, so 1 or less means this sale empties the
		// stack.
		if (BagManager.get_goods_num_by_id (numgoods.item_id) <= 1) {
			Destroy (gameObject);
		} 
	}

	void click_sell_all (GameObject go)
	{
		//出售这些物品 all trade 一次接口
		PhpManager.request (new cmd_req_5003 (LoginProcess.key_id, numgoods.item_id, numgoods.item_num));
		Destroy (gameObject);
	}
}
