using UnityEngine;

//a button that hands its click on to whoever subscribed (UIUtil.addEvent)
public class PublicButton : MonoBehaviour
{
	public delegate void BtnClick(GameObject go);
	public event BtnClick btnclick;

	void OnClick()
	{
		if (btnclick != null) {
			btnclick(gameObject);
		}
	}
}
