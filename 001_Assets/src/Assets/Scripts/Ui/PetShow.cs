/*
 * Stores the OnePetInfo handed to init; nothing here reads it.
 */
using UnityEngine;
public class PetShow : MonoBehaviour{
	OnePetInfo biginfo;
	public void init(OnePetInfo _biginfo){
		biginfo=_biginfo;
	}
}
