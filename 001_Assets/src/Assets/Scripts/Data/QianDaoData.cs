/*
 * Plain holder of a single count, qd_num, with no behaviour.
 */
using UnityEngine;

public class QianDaoData
{
	public int qd_num;
}
