using UnityEngine;

// PhpManager.publisher: hands each server response to its subscribers, in subscription order.
public class Publisher
{
	public delegate void PublishEventHander(CMD_RES_BASIC cmd);
	public event PublishEventHander OnPublish = null;

	public void publish(CMD_RES_BASIC cmd)
	{
		if (OnPublish != null)
			OnPublish(cmd);
	}
}
