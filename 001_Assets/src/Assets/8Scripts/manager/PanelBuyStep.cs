using UnityEngine;
using System.Collections.Generic;

//out of steps with conditions left (panel/Panel_buy_step): the conditions' types and the numbers still missing;
//its buttons come with the fight issue
public class PanelBuyStep : MonoBehaviour
{
	List<string> types;
	List<int> nums;

	public void init(List<string> _types, List<int> _nums)
	{
		types = _types;
		nums = _nums;
	}
}
