/*
 * NumGoods pairs an item id with an amount for reward display.
 */
using UnityEngine;

public class NumGoods {
		
	public  int item_id;
	public  int item_num;
}
