using UnityEngine;

//a frame animation whose sprites start with prefix (e.g. "TX_jq02_")
public class XiaoChuAnm : MonoBehaviour
{
	string prefix;

	public void init(string _prefix)
	{
		prefix = _prefix;
	}
}
