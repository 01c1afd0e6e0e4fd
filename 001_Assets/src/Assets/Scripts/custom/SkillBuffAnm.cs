using UnityEngine;

//a buff's looping art on a pet (Pet_skillInfo.buff_res, prefab/pre_one_skill_buff_anm); the pet removes it when the buff ends
public class SkillBuffAnm : MonoBehaviour
{
	string res;

	public void init(string _res)
	{
		res = _res;
		transform.localPosition = new Vector3(0, 60, 0);
		UISpriteAnimation usa = (UISpriteAnimation)transform.Find("xiao_bg").GetComponent("UISpriteAnimation");
		usa.namePrefix = res;
		usa.loop = true;
		usa.Reset();
	}
}
