using UnityEngine;

//the function buttons beside the top bar (panel/Panel_gongneng); slides out of sight and back as Topui's bars do
public class PanelGongNeng : MonoBehaviour
{
	float show_y;

	void Start()
	{
		show_y = transform.localPosition.y;
	}

	public void move_show()
	{
		tweenManager.MoveToY(gameObject, show_y, 1);
	}

	public void move_hide(int which = 2)
	{
		tweenManager.MoveToY(gameObject, show_y - 300, 1);
	}
}
