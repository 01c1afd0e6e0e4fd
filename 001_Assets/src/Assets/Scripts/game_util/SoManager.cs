using UnityEngine;

//the local store of small flags and counters, kept in PlayerPrefs
public class SoManager
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
