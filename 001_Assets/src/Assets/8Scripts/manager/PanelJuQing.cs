using UnityEngine;

//the story talk of a battle (panel/Panel_juqing, JuqingInfo); its showing comes with the fight issue
public class PanelJuQing : MonoBehaviour
{
	int story_id;
	bool after_battle;

	public void init(int _story_id, bool _after_battle)
	{
		story_id = _story_id;
		after_battle = _after_battle;
	}
}
