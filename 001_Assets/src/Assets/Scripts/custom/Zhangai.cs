using UnityEngine;

// A piece on the board: ij = row*7+col, type (stone, ice, 11..15 skill piece, 25 jiguan, >1000 thrown by an enemy), step.
public class Zhangai
{
	public int ij;
	public int type;
	public int step;

	public Zhangai(int _ij, int _type, int _step)
	{
		ij = _ij;
		type = _type;
		step = _step;
	}
}
