using UnityEngine;

//the function buttons beside the top bar (panel/Panel_gongneng); slides out of sight and back as Topui's bars do.
//Each button opens a panel that has no other opener in the tree.
public class PanelGongNeng : MonoBehaviour
{
	float show_y;

	void Start()
	{
		show_y = transform.localPosition.y;
		UIEventListener.Get(transform.Find("caiji").gameObject).onClick = click_caiji;
		UIEventListener.Get(transform.Find("chouka").gameObject).onClick = click_chouka;
		UIEventListener.Get(transform.Find("mail").gameObject).onClick = click_mail;
		UIEventListener.Get(transform.Find("shilian").gameObject).onClick = click_shilian;
		UIEventListener.Get(transform.Find("boss").gameObject).onClick = click_boss;
	}

	public void move_show()
	{
		tweenManager.MoveToY(gameObject, show_y, 1);
	}

	public void move_hide(int which = 2)
	{
		tweenManager.MoveToY(gameObject, show_y - 300, 1);
	}

	void click_caiji(GameObject go)
	{
		XinShouYinDaoManager.hide_yuan();
		SoundManager.playclickbtn();
		ModuleManager.loadModule("panel/Panel_caiji_start");
	}

	void click_chouka(GameObject go)
	{
		SoundManager.playclickbtn();
		ModuleManager.loadModule("panel/Panel_chouka");
	}

	void click_mail(GameObject go)
	{
		SoundManager.playclickbtn();
		ModuleManager.loadModule("panel/Panel_mail");
	}

	void click_shilian(GameObject go)
	{
		SoundManager.playclickbtn();
		ModuleManager.loadModule("panel/Panel_shilian_start");
	}

	void click_boss(GameObject go)
	{
		SoundManager.playclickbtn();
		ModuleManager.loadModule("panel/Panel_boss");
	}
}
