/*
 * At Start, if DataspinPrices is connected and isPromo(sku) is nonzero, activates this object's
 * children and shows that value in priceLabel.
 */
using UnityEngine;

[System.Serializable]
public class checkPromo : MonoBehaviour {
	public DataspinPrices DataspinPrices;
	public string sku;
	public UILabel priceLabel;
	
	public virtual void Start () {
	
		if(DataspinPrices.connectionEstablished)
		{
		
			if(DataspinPrices.isPromo(sku) != 0)
			{
				NGUITools.SetActiveChildren(gameObject,true);
				priceLabel.text = "only now! " + DataspinPrices.isPromo(sku) + " credits!";
			
			}
		
		}
		else
		{
			Debug.Log("couldn't reach server for sales");
		}
	}
	
}
