using UnityEngine;

public class SeaBG : MonoBehaviour
{
	private GameObject panel_zhu;
	
	// Use this for initialization
	void Start ()
	{
		panel_zhu = GameObject.Find ("Panel_zhu");
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.localPosition = panel_zhu.transform.localPosition / 2;
	}
}
