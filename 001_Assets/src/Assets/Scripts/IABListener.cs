using UnityEngine;

// Google Play billing's answers for IABManager on the same object: a paid purchase is consumed at Google, and a
// consumed one goes to IABManager.Consume (the check, then the grant); a failed purchase or consumption to Error.
public class IABListener : MonoBehaviour
{
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += failed;
		GoogleIABManager.consumePurchaseFailedEvent += failed;
	}

	/// <summary>
	/// Unsubscribing keeps the static events from calling a disabled or destroyed listener.
	/// </summary>
	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= failed;
		GoogleIABManager.consumePurchaseFailedEvent -= failed;
	}

	void purchaseSucceeded(GooglePurchase purchase)
	{
		// Consuming at once lets the same product be bought again; the grant waits for the consume
		// answer.
		GoogleIAB.consumeProduct(purchase.productId);
	}

	void consumePurchaseSucceeded(GooglePurchase purchase)
	{
		gameObject.SendMessage("Consume", purchase);
	}

	void failed(string error)
	{
		Debug.Log("purchase failed: " + error);
		gameObject.SendMessage("Error", error);
	}
}
