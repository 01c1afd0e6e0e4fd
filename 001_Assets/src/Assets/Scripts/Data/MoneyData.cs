/*
 * Plain holder of two counts, gold and diamond, with no behaviour.
 */
using UnityEngine;

public class MoneyData
{
	public int gold;
	public int diamond;
}
