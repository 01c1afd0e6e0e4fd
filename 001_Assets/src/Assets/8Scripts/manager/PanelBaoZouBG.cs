using UnityEngine;

//the background of the berserk mode; it goes when the mode ends
public class PanelBaoZouBG : MonoBehaviour
{
	public void finished()
	{
		Destroy(gameObject);
	}
}
