using UnityEngine;

// A skill buff on a pet for skill_round rounds; hudun_hp is its value
// (type 2 shield hp, 3 poison per round, 5 def cut, 6 atk bonus).
public class SkillBuffRound
{
	public int skill_id;
	public int skill_level;
	public int skill_type;
	public int skill_round;
	public int hudun_hp;
	public Pet_skillInfo info;
	public GameObject anm;

	public SkillBuffRound(int _skill_id, int _skill_level, int _buff_round, int _skill_type)
	{
		skill_id = _skill_id;
		skill_level = _skill_level;
		skill_round = _buff_round;
		skill_type = _skill_type;
		info = Pet_skillInfo.getItem(skill_id);
		if (info != null) {
			hudun_hp = info.dmg_buff + (skill_level - 1) * info.dmg_buff_rate;
		}
	}

	public void set_anm(GameObject _anm)
	{
		anm = _anm;
	}

	public void lose_round()
	{
		skill_round--;
	}
}
