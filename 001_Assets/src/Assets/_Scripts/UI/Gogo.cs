using UnityEngine;

//a task's "go" button: jumps to the place named by RenwuInfo.tiaozhuan (the jumps come with the task issue)
public class Gogo
{
	public static void to(int tiaozhuan)
	{
	}
}
