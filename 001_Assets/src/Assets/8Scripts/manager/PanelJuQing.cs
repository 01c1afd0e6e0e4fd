using UnityEngine;

//the story talk of a battle (panel/Panel_juqing): JuqingInfo.talk, one line (';' between them) a click on bg, in txt_talk;
//after the last the story counts as seen and the fight goes on (event_juqing_finished; data true after the battle, where
//FightPets then sends the win)
public class PanelJuQing : MonoBehaviour
{
	int story_id;
	bool after_battle;
	string[] lines;
	int index;

	public void init(int _story_id, bool _after_battle)
	{
		story_id = _story_id;
		after_battle = _after_battle;
		lines = JuqingInfo.getItem(story_id).talk.Split(';');
		index = 0;
		UIUtil.showTxt(transform.Find("txt_talk").gameObject, lines[index]);
		UIEventListener.Get(transform.Find("bg").gameObject).onClick = click_next;
	}

	void click_next(GameObject go)
	{
		index++;
		if (index < lines.Length) {
			UIUtil.showTxt(transform.Find("txt_talk").gameObject, lines[index]);
			return;
		}
		SoManager.SetInt(story_id + string.Empty, 1);
		JuqingEvent.owner.publish(new EventData(FightManager.event_juqing_finished, after_battle ? (object)true : null));
		Destroy(gameObject);
	}
}
