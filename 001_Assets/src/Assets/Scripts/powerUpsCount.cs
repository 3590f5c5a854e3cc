using UnityEngine;

[System.Serializable]
public class powerUpsCount : MonoBehaviour {
	public string playerpref;

	void Start () {
		Render();
	}

	// Each power-up counter (a label counting its playerpref) shows the count.
	public static void Render() {
		// Static, so one call refreshes every counter in the scene, for example after a purchase.
		foreach (powerUpsCount counter in FindObjectsOfType(typeof(powerUpsCount)))
			counter.GetComponent<UILabel>().text = CryptoPlayerPrefs.GetInt(counter.playerpref).ToString();
	}
}
