using UnityEngine;

// A pet as the game uses it: its table row (info), its server data (null for an enemy),
// its level/star for an enemy (pet_level_star), and in a fight its hp and position.
public class OnePetInfo
{
	public int pet_id;
	public PetData data;
	public Pet_baseInfo info;
	public Pet_bfb pet_level_star;
	public int hp;
	public int index_pos;

	public OnePetInfo(int _pet_id, PetData _data, bool is_pc, Pet_bfb _pet_level_star)
	{
		pet_id = _pet_id;
		data = _data;
		pet_level_star = _pet_level_star;
		info = Pet_baseInfo.getItem(pet_id);
	}
}
