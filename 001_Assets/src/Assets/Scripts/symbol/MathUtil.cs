using UnityEngine;
using System.Collections.Generic;

public class MathUtil
{
	//like Random.Range: min included, max excluded
	public static int randomInt(int min, int max)
	{
		return Random.Range(min, max);
	}

	//a shuffled copy
	public static List<T> RandomSort<T>(List<T> list)
	{
		List<T> re = new List<T>(list);
		for (int i = re.Count - 1; i > 0; i--) {
			int k = Random.Range(0, i + 1);
			T tmp = re[i];
			re[i] = re[k];
			re[k] = tmp;
		}
		return re;
	}

	//a world position as a local position in the guide layer (Panel_yindao), where the guide circle is placed
	public static Vector3 global_positon_to_yindao_localpostion(Vector3 world)
	{
		GameObject yindao = ModuleManager.getModule("Panel_yindao");
		if (yindao == null) {
			return world;
		}
		return yindao.transform.InverseTransformPoint(world);
	}
}
