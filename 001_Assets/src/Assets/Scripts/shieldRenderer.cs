/*
 * Shows the shield's credit price from the prices component.
 */
using UnityEngine;

[System.Serializable]
public class shieldRenderer : MonoBehaviour {
	
	public DataspinPrices DataspinPrices;
	public shieldPurchase shieldPurchase;
	public UILabel priceLabel;
	public int price;
	public string sku;

	void Start () {
		Render();
	}

	public void Render()
	{
		bool a = true;
		if(DataspinPrices.connectionEstablished == a)
		{
			price = (int) DataspinPrices.GetItemParams(sku)[1];
			priceLabel.text = price + " credits";
			// The price is also passed on to shieldPurchase.
			shieldPurchase.cost = price;
		}
	}
}
