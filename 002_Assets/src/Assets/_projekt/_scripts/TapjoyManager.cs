using UnityEngine;

// Claims what the player earned on the Tapjoy offer wall: asks Tapjoy for the balance (the loading circle shows
// meanwhile), spends it at Tapjoy and hands it to thisAddDsBalance beside it ("Add"), which adds it here and on the
// Dataspin server. Only a manager that asked (its circle showing) takes the answer.
public class TapjoyManager : MonoBehaviour
{
	GameObject circle;

	void OnEnable()
	{
		TapjoyAndroidManager.receivedTapPointsEvent += receivedTapPoints;
	}

	void OnDisable()
	{
		TapjoyAndroidManager.receivedTapPointsEvent -= receivedTapPoints;
	}

	public void claimCredits(GameObject circle)
	{
		this.circle = circle;
		NGUITools.SetActive(circle, true);
		TapjoyAndroid.getTapPoints();
	}

	void receivedTapPoints(int points)
	{
		// An answer with no pending claim is ignored. Clearing circle first takes one answer per
		// claim, and a zero or negative balance is never spent.
		if (circle == null) return;
		NGUITools.SetActive(circle, false);
		circle = null;
		if (points <= 0) return;
		TapjoyAndroid.spendTapPoints(points);
		gameObject.SendMessage("Add", points);
	}
}
