/*
 * Lets the player trade diamonds for gold a set number of times per day. Start hides the home-page
 * pets, wires the two buttons, fills in the counts and price, and subscribes to PayEvent.
 * OnDestroy reverses both the hiding and the subscription. click_ok only sends the purchase
 * request. The screen changes only when a pay-success event tagged 5 arrives, which plays a burst
 * of flying coins and refreshes the texts.
 */
using UnityEngine;

public class PanelZhaoCaiMao : MonoBehaviour
{
    private Transform txt_today_num;
    private Transform txt_gold;
    private Transform txt_diamond;

	void Start () {
        OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets"));

        UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
        UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;

        txt_gold = transform.Find("txt_gold");
        txt_today_num = transform.Find("txt_today_num");
        txt_diamond = transform.Find("txt_diamond");
        init();

        PayEvent.owner.OnPublish += new PayEvent.PublishEventHander(event_pay);
	}

    void OnDestroy()
    {
        OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));
        PayEvent.owner.OnPublish -= event_pay;
    }

    void event_pay(EventBasic eb)
    {
        if (eb.eventname == "event_pay_succ")
        {
            EventData ed = eb as EventData;
            // Only successes tagged 5 belong to this panel, the same tag click_ok sends.
            if ((int)ed.data == 5)
            {
                show_money_effect();
                init();
            }
        }
    }

    private void show_money_effect()
    {
        for (int i = 0; i <20; i++)
        {
            // Each coin's own FLyMoney script randomizes its flight, so 20 copies spawned at one
            // point spread out.
            GameObject one = UIUtil.makeui("prefab/pre_one_fly_money");
            one.transform.parent = transform;
            one.transform.localPosition = new Vector3(-100, 0, 0);
            one.transform.localScale = Vector3.one;
        }
    }

    private void init()
    {
        int today_num = DailyManager.get_zhaocaimao_num();
        int allnum = VipManager.get_info_by_my_vip_level().zhaocaimao_cishu;

        // Shows remaining over total: a VIP total of 10 with 3 used today shows "7/10".
        UIUtil.showTxt(txt_today_num.gameObject, (allnum - today_num) + "/" + allnum);

        if (today_num < 80)
        {
            // The price row is 6001 plus today's use count, so the first use of the day reads row
            // 6001 and the fourth reads 6004.
            ZhaocaimaoInfo zi = ZhaocaimaoInfo.getItem(6001 + today_num);
            UIUtil.showTxt(txt_diamond.gameObject, zi.xuyao_zuanshi);
            UIUtil.showTxt(txt_gold.gameObject, zi.huode_jinbi);
        }
    }

    private void click_ok(GameObject go)
    {
        int today_num = DailyManager.get_zhaocaimao_num();
        int allnum = VipManager.get_info_by_my_vip_level().zhaocaimao_cishu;
        if (today_num < allnum)//还有次数
        {
            ZhaocaimaoInfo zi = ZhaocaimaoInfo.getItem(6001 + today_num);
            if(UserInfoManager.base_info.diamond >= zi.xuyao_zuanshi)
            {
                // No diamonds are deducted here. The texts refresh only when event_pay reports
                // success.
                PhpManager.request(new cmd_req_7003(LoginProcess.key_id, 5, zi.xuyao_zuanshi, 0));
            }else{
                Alert.show_alert_chongzhi("", Error_tipInfo.getItem(1087).tips);
            }
        }
        else
        {
            Alert.show(1088,"");
        }
    }

    private void click_close(GameObject go)
    {
        Destroy(gameObject);
    }
}
