/*
 * Result panel for a 3010 response. It shows the exp and gold, adds each bag_goods entry to the
 * bag through BagManager, and then reveals one item icon per second. After the last icon it shows
 * btn_long, which sends request 3010 again for the current battle. It also closes itself when the
 * guide event "event_show_zhuye_direct" is published.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSaoDang : MonoBehaviour {
	int index;
	List<NumGoods> bag_goods;
	Transform goods_all;
	Transform mc;
	int one_row = 5;
	int jiange_x = 115;
	int jiange_y = 115;

	public void init(cmd_res_3010 res_3010) {
		mc = transform.Find("mc");
		goods_all = mc.Find("goods_all");
		UIUtil.destroyChildren(goods_all);
		index = 0;
		Invoke("show_goods",1);
		UIEventListener.Get(mc.Find("btn_close").gameObject).onClick = click_close ;
		UIEventListener.Get(mc.Find("btn_long").gameObject).onClick = click_again ;
		NGUITools.SetActive(mc.Find("btn_long").gameObject,false);
		add_to_bag();
		// Removing before adding keeps a single subscription if init runs more than once;
		// OnDestroy removes it.
		XinShouEvent.owner.OnPublish -= new XinShouEvent.PublishEventHander(getevent_xinshou);
		XinShouEvent.owner.OnPublish += new XinShouEvent.PublishEventHander(getevent_xinshou);
		UIUtil.showTxt(mc.Find("txt_exp").gameObject,"EXP:"+res_3010.exp);
		UIUtil.showTxt(mc.Find("txt_money").gameObject,"x"+res_3010.gold);
	}

	void OnDestroy() {
		XinShouEvent.owner.OnPublish -= new XinShouEvent.PublishEventHander(getevent_xinshou);
	}

	public void getevent_xinshou(EventBasic eb) {
		if(eb.eventname == "event_show_zhuye_direct") {
			click_close(null);
		}
	}

	void add_to_bag() { 
		for(int i=0;i< bag_goods.Count;i++) {
			BagManager.update_item_num(bag_goods[i].item_id,bag_goods[i].item_num);
		}
	}

	void click_again(GameObject go) {
		PhpManager.request(new cmd_req_3010(LoginProcess.key_id,FightManager.battleinfo.id));
	}

	void click_close(GameObject go=null) {
		Destroy(gameObject);
	}

	void show_goods() {
		if(index < bag_goods.Count)
		{
			int _id = bag_goods[index].item_id; 
			GameObject okokok = BagManager.make_quality_icon(_id,goods_all,2,false,false);
			// Five per row, 115 apart from x -230, with rows going down from y 72: index 7 gives x
			// = 2*115-230 = 0 and y = 72-115 = -43.
			okokok.transform.localPosition = new Vector3( index%one_row * jiange_x-230, 72-index/5*jiange_y,0);
			iTween.PunchScale(okokok, iTween.Hash("x", 1.2, "y", 1.2));
			UIUtil.showTxt(okokok.transform.Find("txt").gameObject,bag_goods[index].item_num);
			okokok.name = "goods"+_id;
			index = index+1;
			// Re-schedules itself until every item is shown, so index advances by one each second.
			Invoke("show_goods",1);
		}
		else
		{
			NGUITools.SetActive(mc.Find("btn_long").gameObject,true);		
		}
	}
}
