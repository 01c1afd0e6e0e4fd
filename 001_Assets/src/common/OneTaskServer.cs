/*
 * Holds six public integer fields describing one task record and has no behaviour of its own.
 */
using UnityEngine;
using System.Xml.Serialization;



/// <summary>
/// 后端一次任务对象
/// </summary>

public class OneTaskServer
{
	public int task_id;
	public int task_type;
	public int user_id;
	public int task_step;
	public int task_finish;
	public int task_time;
}
