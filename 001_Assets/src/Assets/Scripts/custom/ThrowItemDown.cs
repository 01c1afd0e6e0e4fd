using UnityEngine;

//a piece thrown from a pet onto the board (Zhangai: cell, type, step) after delay seconds; its flight comes with the fight issue
public class ThrowItemDown : MonoBehaviour
{
	Zhangai zhangai;
	float delay;

	public void init(Zhangai _zhangai, float _delay)
	{
		zhangai = _zhangai;
		delay = _delay;
	}
}
