/*
 * Sell-confirmation popup. init lists each good as an icon row with its count and totals
 * sell_price × count into txt_money. Close just destroys it; sell sends a 5004 request with the
 * login key and the list, then destroys the popup without waiting for a reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSellAlert : MonoBehaviour {
    /// <summary>
    /// Kept from init so click_sell sends exactly the list that was shown and priced; it holds the
    /// caller's list, so later changes to it are sent too.
    /// </summary>
    List<NumGoods> sell_arr;
	public PanelSellAlert () {
	}
	
    public void init(List<NumGoods> arr)
    {
        sell_arr = arr;
        UIUtil.showTxt(transform.Find("txt_title").gameObject,Error_tipInfo.getItem(1149).tips);
        UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_sell;
        UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;
        Transform rewards_btf = transform.Find("Panel_rewards");
        int all_sell = 0;
        for (int i = 0; i < arr.Count; i++)
        {
            //显示
            GameObject go_one_reward = UIUtil.makeui("prefab/pre_one_reward");
            go_one_reward.transform.parent = rewards_btf;
            // Same 44-unit row spacing as Alert.show_rewards: the first row sits at y 44 and each
            // later row 44 lower.
            go_one_reward.transform.localPosition = new Vector3(0, (44-i*44), 0);
            go_one_reward.transform.localScale = Vector3.one;
            string icon_path = "prefab/pre_one_icon_simple";
            GameObject icon_item_go = UIUtil.makeui(icon_path);
            icon_item_go.transform.parent = go_one_reward.transform.Find("mc_icon");
            icon_item_go.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            icon_item_go.transform.localPosition = Vector3.zero;
            Item_goodsInfo info = Item_goodsInfo.getItem(arr[i].item_id);
            string icon_url = "resource_svn/res/item_goods/icon/" + info.res_id;
            UIUtil.load_icon(icon_item_go, icon_url, 1000);
            UIUtil.showTxt(go_one_reward.transform.Find("txt_content").gameObject, "x" + arr[i].item_num);
            go_one_reward.AddComponent<UIDragScrollView>();
            // Example: three of an item priced 50 and one priced 20 give 3×50 + 1×20 = 170.
            all_sell += info.sell_price * arr[i].item_num;
        }
        UIUtil.showTxt(transform.Find("txt_money").gameObject, all_sell);
        transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3f, "x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack));
    }
    public void click_close(GameObject go)
    {
        Destroy(gameObject);
    }
    public void click_sell(GameObject go)
    {
        PhpManager.request(new cmd_req_5004(LoginProcess.key_id,sell_arr));
        Destroy(gameObject);
    }
}
