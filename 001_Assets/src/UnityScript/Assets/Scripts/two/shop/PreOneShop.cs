/*
 * Fills one shop row from a ShangdianInfo record and sends a buy request when the player can pay.
 * init sets the currency sprite, discounted price, texts, icon and discount label. click_get
 * compares that price with gold or diamonds and, on success, sends request 5002, whose response
 * ShopManager handles.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;

public class PreOneShop : MonoBehaviour
{
    ShangdianInfo info;
    GameObject btn_get;

    int money_type,money;
    /// <summary>
    /// Sprite names by money_type: type 1 uses index 0, so money_type must be 1 to 4.
    /// </summary>
    List<string> name_str = new List<string> { "zuanshi", "jinbi", "exp", "tili" };


    int need_money;
    public void init(int id)
    {
		print("++id++"+id);
        info = ShangdianInfo.getItem(id);

        btn_get = transform.Find("btn_get").gameObject;


        money_type = info.money_type;
        money = info.money_num;


        UIUtil.changeSprite(transform.Find("get0").gameObject, name_str[money_type - 1]);

        // Integer math left to right, so fractions are dropped: price 30, 2 units and dazhe 80
        // give 30*2*80/100 = 48.
        need_money = money * info.res_num*info.dazhe/100;

        UIUtil.showTxt(transform.Find("txt_zhe_money").gameObject, need_money);

        UIUtil.showTxt(transform.Find("txt_info").gameObject, BagManager.get_final_tips(Item_goodsInfo.getItem(info.res_id)));

        UIUtil.showTxt(transform.Find("txt_name").gameObject, Item_goodsInfo.getItem(info.res_id).name+"x"+info.res_num);

        load_icon();

        NGUITools.SetActive(transform.Find("selled").gameObject, false);
        UIEventListener.Get(btn_get).onClick = click_get;

        if (info.dazhe == 100)
        {
            NGUITools.SetActive(transform.Find("txt_zhe").gameObject,false);
        }
        else
        {
            // Puts dazhe/10 before the label's own text, so 80 gives 8 and 85 also gives 8.
            UIUtil.showTxt(transform.Find("txt_zhe").gameObject, (info.dazhe/10) + UIUtil.getTxt(transform.Find("txt_zhe").gameObject));
        }
    }
    public void selled()
    {
    }
    void click_get(GameObject btn)
    {
        bool show_alert_chongzhi=false;
        // Type 2 is checked against gold and type 1 against diamonds; any other type sends
        // nothing.
        if (money_type == 2)
        {
            if (UserInfoManager.base_info.gold >= need_money)
            {
                show_alert_chongzhi = true;
            }
            else
            {
                Alert.show_alert_use_zhaocaimao(string.Empty, Error_tipInfo.getItem(1150).tips);
            }
        }
        else if(money_type==1)
        {
            if (UserInfoManager.base_info.diamond >= need_money)
            {
                show_alert_chongzhi = true;
            }
            else
            {
                Alert.show_alert_chongzhi(string.Empty, Error_tipInfo.getItem(1087).tips); 
            }
        }

        if (show_alert_chongzhi)
        {
            SoundManager.playSoundByID("snd/ui/UI_buydiamond");
            // The request carries the shop type and the goods id, not the record id.
            PhpManager.request(new cmd_req_5002(LoginProcess.key_id,info.type,info.res_id));
        }
    }
    void load_icon()
    {
        BagManager.make_quality_icon(info.res_id,transform.Find("icon"),2, false);
    }
}
