using UnityEngine;

//a piece thrown from a pet onto the board (Zhangai: cell, type, step): after delay seconds it arcs to the cell, then the board
//and the pets hear of it (OtherEvent event_throw_item_finished, data the Zhangai) and it goes
public class ThrowItemDown : MonoBehaviour
{
	Zhangai zhangai;
	float delay;

	public void init(Zhangai _zhangai, float _delay)
	{
		zhangai = _zhangai;
		delay = _delay;
		Vector3 end = Fight.cell_pos(zhangai.ij / 7, zhangai.ij % 7);
		Vector3 top = (transform.position + end) / 2 + new Vector3(0, 150, 0);
		iTween.MoveTo(gameObject, iTween.Hash("path", new Vector3[]{top, end}, "delay", delay, "time", 0.6f,
			"easetype", iTween.EaseType.linear, "oncomplete", "landed", "oncompletetarget", gameObject));
	}

	void landed()
	{
		OtherEvent.owner.publish(new EventData("event_throw_item_finished", zhangai));
		Destroy(gameObject);
	}
}
