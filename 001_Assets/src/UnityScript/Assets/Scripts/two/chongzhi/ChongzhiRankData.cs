/*
 * Plain data record holding one user's name and six integer stats, all as public fields.
 */
using UnityEngine;
using Message;
using JsonFx.Json;
public class ChongzhiRankData
{
    public int diamond_chongzhi, id, user_level, head, exp, zan;
    public string user_name;
}
