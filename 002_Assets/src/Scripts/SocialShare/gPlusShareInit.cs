/*
 * On click, copies sharingMode into the GPlusManager and then runs its Init.
 */
using UnityEngine;

public class gPlusShareInit : MonoBehaviour {

	public int sharingMode;
	public GPlusManager manager;

	void OnClick (){
		manager.sharingMode = sharingMode;
		manager.Init();
	}
}
