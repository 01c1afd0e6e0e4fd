using UnityEngine;

// Base of every response (cmd_res_*), published on PhpManager.publisher.
public class CMD_RES_BASIC
{
	public int cmdid;
}
