using UnityEngine;

[System.Serializable]
public class powerUpsCount : MonoBehaviour {
	void Start () {
		Render();
	}

	public static void Render() {
	}
}
