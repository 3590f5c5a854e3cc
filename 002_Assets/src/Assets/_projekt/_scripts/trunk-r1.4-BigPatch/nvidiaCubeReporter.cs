using UnityEngine;

public class nvidiaCubeReporter : MonoBehaviour {
	void OnBecameVisible () {
		GameObject.Find("Game_Camera").GetComponent<nvidiaCameraVisibilityTool>().AddCube(transform);
	}
	
	void OnDestroy() {
		GameObject.Find("Game_Camera").GetComponent<nvidiaCameraVisibilityTool>().RemoveCube(transform);
	}
}
