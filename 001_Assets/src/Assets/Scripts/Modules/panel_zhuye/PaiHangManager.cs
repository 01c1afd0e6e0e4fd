/*
 * Component with an empty static init, called by PanelPaiHang when it starts.
 */
using UnityEngine;

public class PaiHangManager : MonoBehaviour {
	public PaiHangManager()
	{
	}

	public static void init()
	{
	}
}
