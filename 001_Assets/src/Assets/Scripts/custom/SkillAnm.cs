using UnityEngine;

//a skill's art on pre_one_skill_anm: step 1 on the caster, 2 flying to the aim, 3 the hit; art_id the shield art (3500017, 3500019).
//Its playing comes with the fight issue.
public class SkillAnm : MonoBehaviour
{
	PetAction pa;
	int step;
	bool is_computer;
	int art_id;

	public void init(PetAction _pa, int _step, bool _is_computer, int _art_id)
	{
		pa = _pa;
		step = _step;
		is_computer = _is_computer;
		art_id = _art_id;
	}
}
