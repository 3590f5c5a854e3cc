/*
 * Fills the shop's pack labels with prices and rewards from the prices component. There are eight
 * packs: four credit packs and four currency packs. Each pack has a sku, a USD price label and a
 * reward label. The values read are also kept in the matching public fields. Nothing is read
 * unless the component reports an established connection, and then every label is rewritten in one
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class packPrices : MonoBehaviour {

	public DataspinPrices DataspinPrices;

	public UILabel smallPackPrice;
	public UILabel smallPackReward;
	public float smallPackUsd;
	public int smallPackRew;
	public string smallSku;

	public UILabel mediumPackPrice;
	public UILabel mediumPackReward;
	public float mediumPackUsd;
	public int mediumPackRew;
	public string mediumSku;

	public UILabel bigPackPrice;
	public UILabel bigPackReward;
	public float bigPackUsd;
	public int bigPackRew;
	public string bigSku;

	public UILabel hugePackPrice;
	public UILabel hugePackReward;
	public float hugePackUsd;
	public int hugePackRew;
	public string hugeSku;

	public UILabel smallCurrencyPrice;
	public UILabel smallCurrencyReward;
	public float smallCurrencyUsd;
	public int smallCurrencyRew;
	public string smallCSku;
	
	public UILabel mediumCurrencyPrice;
	public UILabel mediumCurrencyReward;
	public float mediumCurrencyUsd;
	public int mediumCurrencyRew;
	public string mediumCSku;
	
	public UILabel bigCurrencyPrice;
	public UILabel bigCurrencyReward;
	public float bigCurrencyUsd;
	public int bigCurrencyRew;
	public string bigCSku;
	
	public UILabel hugeCurrencyPrice;
	public UILabel hugeCurrencyReward;
	public float hugeCurrencyUsd;
	public int hugeCurrencyRew;
	public string hugeCSku;


	/// <summary>
	/// Start renders once. If the connection is not up by then, the labels keep their inspector
	/// text until Render is called again.
	/// </summary>
	void Start () {
		Render();
	}

	public void Render()
	{
		bool a = true;
		// Without a connection, the labels and the inspector values are left exactly as they were.
		if(DataspinPrices.connectionEstablished == a)
		{
			// Index 2 of the pack parameters is read as the USD price and index 0 as the reward.
			// Each pack's parameters are fetched twice, once for each index.
			smallPackUsd = (float) DataspinPrices.GetPackParams(smallSku)[2];
			smallPackRew = (int) DataspinPrices.GetPackParams(smallSku)[0];
			// The float is joined using the current culture's formatting, so 4.99 shows as "$
			// 4.99".
			smallPackPrice.text = "$ " + smallPackUsd;
			smallPackReward.text = smallPackRew + " credits";
			mediumPackUsd = (float) DataspinPrices.GetPackParams(mediumSku)[2];
			mediumPackRew = (int) DataspinPrices.GetPackParams(mediumSku)[0];
			mediumPackPrice.text = "$ " + mediumPackUsd;
			mediumPackReward.text = mediumPackRew + " credits";
			bigPackUsd = (float) DataspinPrices.GetPackParams(bigSku)[2];
			bigPackRew = (int) DataspinPrices.GetPackParams(bigSku)[0];
			bigPackPrice.text = "$ " + bigPackUsd;
			bigPackReward.text = bigPackRew + " credits";
			hugePackUsd = (float) DataspinPrices.GetPackParams(hugeSku)[2];
			hugePackRew = (int) DataspinPrices.GetPackParams(hugeSku)[0];
			hugePackPrice.text = "$ " + hugePackUsd;
			hugePackReward.text = hugePackRew + " credits";
			
			
			// Currency packs prefix their reward with "V$ " and pass the amount through
			// przecinek.Dodaj, where credit packs append " credits".
			smallCurrencyUsd = (float) DataspinPrices.GetPackParams(smallCSku)[2];
			smallCurrencyRew = (int) DataspinPrices.GetPackParams(smallCSku)[0];
			smallCurrencyPrice.text = "$ " + smallCurrencyUsd;
			smallCurrencyReward.text = "V$ " + przecinek.Dodaj(smallCurrencyRew);
			mediumCurrencyUsd = (float) DataspinPrices.GetPackParams(mediumCSku)[2];
			mediumCurrencyRew = (int) DataspinPrices.GetPackParams(mediumCSku)[0];
			mediumCurrencyPrice.text = "$ " + mediumCurrencyUsd;
			mediumCurrencyReward.text = "V$ " + przecinek.Dodaj(mediumCurrencyRew);
			bigCurrencyUsd = (float) DataspinPrices.GetPackParams(bigCSku)[2];
			bigCurrencyRew = (int) DataspinPrices.GetPackParams(bigCSku)[0];
			bigCurrencyPrice.text = "$ " + bigCurrencyUsd;
			bigCurrencyReward.text = "V$ " + przecinek.Dodaj(bigCurrencyRew);
			hugeCurrencyUsd = (float) DataspinPrices.GetPackParams(hugeCSku)[2];
			hugeCurrencyRew = (int) DataspinPrices.GetPackParams(hugeCSku)[0];
			hugeCurrencyPrice.text = "$ " + hugeCurrencyUsd;
			hugeCurrencyReward.text = "V$ " + przecinek.Dodaj(hugeCurrencyRew);
		}
	}


}
