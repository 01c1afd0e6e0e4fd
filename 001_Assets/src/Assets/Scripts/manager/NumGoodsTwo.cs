/*
 * Pairs an item id with a count, both set by the constructor.
 */
using UnityEngine;

public class NumGoodsTwo {

	public int item_id;
	public int item_num;

	public NumGoodsTwo(int _item_id, int _item_num)
	{
		item_id = _item_id;
		item_num = _item_num;
	}
}
