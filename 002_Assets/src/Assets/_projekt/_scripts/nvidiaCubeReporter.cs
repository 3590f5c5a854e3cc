/*
 * Adds this transform to the camera tool's list each time its renderer becomes visible, and
 * removes it on destroy if Game_Camera still exists.
 */
using UnityEngine;

public class nvidiaCubeReporter : MonoBehaviour {
	void OnBecameVisible () {
		GameObject.Find("Game_Camera").GetComponent<nvidiaCameraVisibilityTool>().AddCube(transform);
	}
	
	void OnDestroy() {
		GameObject cam = GameObject.Find("Game_Camera");
		if(cam != null) cam.GetComponent<nvidiaCameraVisibilityTool>().RemoveCube(transform);
	}
}
