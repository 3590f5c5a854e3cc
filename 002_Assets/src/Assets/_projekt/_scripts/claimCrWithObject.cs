/*
 * Clicking passes the assigned circle object to TapjoyManager.claimCredits.
 */
using UnityEngine;

public class claimCrWithObject : MonoBehaviour {
	public GameObject circle;
	public TapjoyManager TapjoyManager;

	void OnClick() {
		TapjoyManager.claimCredits(circle);
	}

}
