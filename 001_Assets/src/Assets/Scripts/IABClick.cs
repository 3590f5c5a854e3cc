/*
 * Clicking starts an in-app purchase of the configured sku. It also enables the object named
 * "purchasing" and fades it in over 0.25 seconds.
 */
using UnityEngine;

[System.Serializable]
public class IABClick : MonoBehaviour
{
	public string sku;

	public void OnClick()
	{
		Debug.Log(("Rozpoczecie procedury kupowania " + sku));
		GoogleIAB.purchaseProduct(sku);
		GameObject purchasingPanel = GameObject.Find("purchasing");
		((UIPanel)(purchasingPanel.GetComponent(typeof(UIPanel)))).enabled = true;
		TweenAlpha.Begin(purchasingPanel, 0.25f, 1f);
	}

	public void Main()
	{
	}
}
