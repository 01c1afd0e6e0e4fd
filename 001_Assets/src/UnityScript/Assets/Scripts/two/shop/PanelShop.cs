/*
 * Shows the goods of the current shop type as a vertically scrolling list. Start registers
 * ShopManager's server handler, subscribes to the shared event channels, then calls show_shop.
 * show_shop filters the shop table by ShopManager.shop_id, sizes the scroll area for that count
 * and starts a coroutine that adds one row per frame. event_shop_xml_loaded runs show_shop again;
 * the main-page event or the back button destroys the panel, and OnDestroy removes both
 * subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Message;

public class PanelShop : MonoBehaviour
{
    Transform panel_goods;

    Transform mc,mc_di_make_panel_cant_move;
    GameObject txt_cooldown;

    int panel_height,panel_box_height;

    
    UIPanel uip;

    void Start()
    {
        // ShopManager.init subscribes its handler only once; that handler processes the 5002 buy
        // responses that rows request.
        ShopManager.init();

        mc = transform.Find("mc_bottom").Find("mc");
        txt_cooldown = mc.Find("txt_cooldown").gameObject;
        panel_goods = mc.Find("Panel_goods");
        mc_di_make_panel_cant_move = panel_goods.Find("mc_box").Find("mc_di_make_panel_cant_move");
        ZhuYeEvent.owner.OnPublish += new ZhuYeEvent.PublishEventHander(click_zhuye);
        OtherEvent.owner.OnPublish += new OtherEvent.PublishEventHander(getevent);

        UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;

        // Shop 1 keeps the prefab title and checks the bag 0.5 s later; other shops show tip 1147
        // as the title.
        if (ShopManager.shop_id!=1)
        {
            UIUtil.showTxt(mc.Find("mc_title").Find("Label").gameObject,Error_tipInfo.getItem(1147).tips);
        }
        else
        {
            Invoke("sell_tips", 0.5f);
        }

        if (config.iphonetype == 1)
        {
            uip = (UIPanel)panel_goods.GetComponent("UIPanel");
            // For iphonetype 1 a fixed clip range is set first; init_panel_size later also sets
            // baseClipRegion and clipOffset.
            uip.clipRange = new Vector4(0, -306, 640, 624);
        }

        OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets", null));


        show_shop();
	}

    void init_panel_size()
    {
        // Visible height is the screen height minus the top and bottom UI height from config.
        panel_height = UIManager.screen_height - config.up_down_ui_height;
        print(panel_height+"++++++++1++++++"+panel_goods.localPosition);
        UIPanel uip = (UIPanel)panel_goods.GetComponent("UIPanel");

        int num = shop_arr.Count;
        // Each row takes 206 units, and the box is never shorter than the visible height. 5 rows
        // give 1030, while 2 rows with an 800 visible height give 800.
        panel_box_height = 206 * num;
        
        if(panel_box_height< panel_height )
            panel_box_height=panel_height;
        print(panel_height+"++++++++11++++++"+panel_goods.localPosition);
        
        uip.baseClipRegion = new Vector4(0, 0, 640, panel_height);
        // Offsetting by half the height puts the clip window from y 0 down to -panel_height, where
        // the rows are placed.
        uip.clipOffset = new Vector2(0, -panel_height / 2);

        // The background is centred half its height down and sized to the box, so dragging works
        // over the whole list.
        mc_di_make_panel_cant_move.localPosition = new Vector3(0,-panel_box_height/2,0);
        UISprite mc_di = (UISprite)mc_di_make_panel_cant_move.GetComponent("UISprite");
        mc_di.SetDimensions(640, panel_box_height);

        // The scroll view is added at runtime and set to vertical only, and the background's drag
        // component is pointed at it.
        panel_goods.gameObject.AddComponent<UIScrollView>();

        UIScrollView scv = (UIScrollView)panel_goods.GetComponent("UIScrollView");
        scv.movement = UIScrollView.Movement.Vertical;
        UIDragScrollView uics=(UIDragScrollView)mc_di_make_panel_cant_move.GetComponent("UIDragScrollView");
        uics.scrollView = scv;
    }

    void sell_tips()
    {
        // Opens a sell prompt only when the bag holds goods of type 4.
        List<NumGoods> arr = BagManager.get_goods_by_type(4);
        if (arr.Count > 0)
        {
            GameObject go = ModuleManager.loadModule("panel/Panel_alert_ok_pic_close");
            PanelSellAlert psa = (PanelSellAlert)go.GetComponent("PanelSellAlert");
            psa.init(arr);
        }
    }

    void OnDestroy()
    {
        OtherEvent.owner.OnPublish -= new OtherEvent.PublishEventHander(getevent);
        ZhuYeEvent.owner.OnPublish -= new ZhuYeEvent.PublishEventHander(click_zhuye);
    }
	
			
	void getevent(EventBasic eb)
    {
        if (eb.eventname == "event_shop_xml_loaded")
        {
            ModuleManager.hide_loading_no_bg();
            show_shop();
        }
        else if (eb.eventname == "event_shop_data_loaded")
            print("===");
        else if (eb.eventname == "event_shop_buy_result")
        {
        }
    }


    void click_zhuye(EventBasic eb)
    {
        if (eb.eventname == "event_click_zhuye")
        {
            destroy();
        }
    }

    void click_back(GameObject go)
    {
        SoundManager.playclickback();
        ZhuYeEvent.owner.publish(new EventData("event_click_back_to_zhuye", null));
        destroy();
    }



    void destroy()
    {
        Destroy(gameObject);
    }

    
    List<ShangdianInfo> shop_arr;

    void show_shop()
    {
        // Rows are the shop table entries whose type equals the current shop_id.
        shop_arr = ShangdianInfo.getItems().FindAll(r => r.type == ShopManager.shop_id);
        StartCoroutine(show_content());

        // Sizing uses shop_arr.Count right away, while the coroutine is still adding rows one per
        // frame.
        init_panel_size();
    }

    IEnumerator show_content()
    {
        for (int i = 0; i < shop_arr.Count; i++)
        {
            GameObject one = UIUtil.makeui("prefab/pre_one_shop");
            one.transform.parent = panel_goods;
            // Rows sit 206 units apart starting at y -95, so row 2 is at -507.
            one.transform.localPosition = new Vector3(0, -i * 206-95, 0);
            one.transform.localScale = Vector3.one;
            one.AddComponent<UIDragScrollView>();
            PreOneShop  one_c= (PreOneShop)one.GetComponent("PreOneShop");

            one.name = string.Format("{0}", i);
            one_c.init(shop_arr[i].id);
            // Yielding 0 waits one frame before the next row.
            yield return 0;
        }
        yield return 0;
    }
}
