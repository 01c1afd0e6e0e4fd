/*
 * Panel that calls PaiHangManager.init when it starts and destroys itself when ZhuYeEvent
 * publishes event_click_zhuye.
 */
using UnityEngine;

public class PanelPaiHang : MonoBehaviour {
	public PanelPaiHang()
	{
	}

	void Start () {
		PaiHangManager.init ();

		ZhuYeEvent.owner.OnPublish += click_zhuye;
	}

	void OnDestroy()
	{
		// Unsubscribing here keeps the static publisher from calling back into a destroyed panel.
		ZhuYeEvent.owner.OnPublish -= click_zhuye;
	}

	private void click_zhuye(EventBasic eb)
	{
		if (eb.eventname == "event_click_zhuye") {
			this.destroy();
		}
	}

	private void destroy()
	{
		Destroy (this.gameObject);
	}
}
