using UnityEngine;

//a buff's looping art on a pet (Pet_skillInfo.buff_res); its playing comes with the fight issue
public class SkillBuffAnm : MonoBehaviour
{
	string res;

	public void init(string _res)
	{
		res = _res;
	}
}
