using UnityEngine;

// One owned pet from the server; item_* are the equipped item ids (0 = empty).
public class PetData
{
	public int id;
	public int user_id;
	public int pet_id;
	public int pet_level;
	public int pet_exp;
	public int quality;
	public int star;
	public int skill_level;
	public int item_hp;
	public int item_dmg;
	public int item_def;
	public int item_spd;
}
