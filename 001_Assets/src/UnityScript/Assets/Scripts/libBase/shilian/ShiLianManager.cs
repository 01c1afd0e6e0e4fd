/*
 * Static ints shared between panels; ShiLianStart sets shilian_chat_id before PanelShiLian reads
 * it.
 */
using UnityEngine;
using Message;

public class ShiLianManager : MonoBehaviour
{
    public static int shilian_chat_id;

    public static int shilian_jinzhi_type;
}
