/*
 * Shows a popup picture with OK and close buttons; OK sets shop_id to 2, opens the shop module and
 * tells the main page to come back, and either button destroys the popup. TuziIcon hides its
 * object after about a minute. ChongZhiData is a plain field container with no behaviour.
 */
using UnityEngine;
using JsonFx.Json;

public class PanelTuzi : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UIUtil.load_icon (transform.Find ("mc_pic").gameObject, "resource_svn/res/other/tuzi", 1000, 1, false, false);
		UIEventListener.Get (transform.Find ("btn_ok").gameObject).onClick = click_ok;
		UIEventListener.Get (transform.Find ("btn_close").gameObject).onClick = click_close;
	}
	
	void  click_ok (GameObject go)
	{
		ShopManager.shop_id=2;
		ModuleManager.loadModule("panel/Panel_shop");
		ZhuYeEvent.owner.publish (new EventData ("event_tuzi_back_to_zhuye"));		
		Destroy (gameObject);
	}
	void  click_close (GameObject go)
	{	
		Destroy (gameObject);
	}
}


public class TuziIcon:MonoBehaviour{

	private int num=0;
	void Start(){
		num=0;
		// check first runs one second after Start and then every second.
		InvokeRepeating("check",1,1);
	}

	void check(){
		num++;
		// Becomes true on the 61st call, about 61 seconds after Start; check keeps running after
		// the object is hidden.
		if(num>60){
			NGUITools.SetActive(gameObject,false);
		}
	}
}
//充值数据的结构
public class ChongZhiData {
	public int id;
	public int user_id;
	public string oksdk_app_id;
	public string channel_code;
	public string order_id;
	public string oksdk_order_id;
	public string uid;
	public string charge_money;
	public string charge_amount;
	public string gateway_id;
	public string custom_info;
	public string sign;
	public string charge_time;
	public string lingqu_time;
	public int lingqu_ran;
	public int lingguo;
}
