/*
 * Holds grid indices i and j and a step value, all set by init.
 */
using UnityEngine;

public class IJDang : MonoBehaviour {

	public int i;
	public int j;

	public int step;

	public void init(int _i,int _j,int _step){
		i=_i;
		j=_j;

		step=_step;
	}

}
