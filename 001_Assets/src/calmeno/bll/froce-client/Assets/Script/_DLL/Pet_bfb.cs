using UnityEngine;

// An enemy pet of a formation (ZhenxingInfo.pet_id "id,level[,star]").
public class Pet_bfb
{
	public int pet_id;
	public int pet_level;
	public int pet_star;

	public Pet_bfb(int _pet_id, int _pet_level, int _pet_star)
	{
		pet_id = _pet_id;
		pet_level = _pet_level;
		pet_star = _pet_star;
	}
}
