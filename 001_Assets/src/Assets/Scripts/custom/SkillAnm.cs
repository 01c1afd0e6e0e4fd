using UnityEngine;

//a skill's art on prefab/pre_one_skill_anm (its child xiao_bg plays the frames): step 1 the caster's `self`, step 2 the `air`
//flying from the caster to its aim and then the caster's step 3, step 3 the `hit` on the aim. art_id (3500017 the boss shield,
//3500019 its break) plays that art's `self` on the pet it hangs on; the shield loops until the pet takes it off.
public class SkillAnm : MonoBehaviour
{
	PetAction pa;
	int step;
	bool is_computer;
	int art_id;
	UISpriteAnimation usa;

	public void init(PetAction _pa, int _step, bool _is_computer, int _art_id)
	{
		pa = _pa;
		step = _step;
		is_computer = _is_computer;
		art_id = _art_id;
		usa = (UISpriteAnimation)transform.Find("xiao_bg").GetComponent("UISpriteAnimation");
		if (art_id != 0) {
			transform.localPosition = Vector3.zero;
			play(Pet_skill_artInfo.getItem(art_id).self, art_id == 3500017);
			return;
		}
		Pet_skill_artInfo psai = Pet_skill_artInfo.getItem(Pet_skillInfo.getItem(pa.biginfo.info.skill_act).skill_effect);
		GameObject aim = pa.skill_attack_aim != null ? pa.skill_attack_aim : pa.gameObject;
		if (step == 1) {
			transform.position = pa.transform.position;
			play(psai.self, false);
		}else if (step == 2) {
			transform.position = pa.transform.position;
			if (psai.air == string.Empty) {
				air_finished();
				return;
			}
			play(psai.air, true);
			iTween.MoveTo(gameObject, iTween.Hash("position", aim.transform.position, "time", 0.4f, "easetype", iTween.EaseType.linear,
				"oncomplete", "air_finished", "oncompletetarget", gameObject));
		}else {
			transform.position = aim.transform.position;
			play(psai.hit, false);
		}
	}

	void play(string res, bool loop)
	{
		usa.namePrefix = res;
		usa.loop = loop;
		usa.Reset();
	}

	//the air has reached the aim: the caster's skill lands
	void air_finished()
	{
		pa.play_skill_anm(3);
		Destroy(gameObject);
	}

	void Update()
	{
		if (usa != null && !usa.isPlaying) {
			Destroy(gameObject);
		}
	}
}
