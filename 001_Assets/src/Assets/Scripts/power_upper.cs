/*
 * Buys count units of a power-up on click, paid in credits ("c") or cash depending on costType. On
 * success it stores both new totals, refreshes the store's displays and reports the purchase.
 */
using UnityEngine;

[System.Serializable]
public class power_upper : MonoBehaviour {

	public int koszt;
	public string playerpref;
	public string costType;
	public store_handler store_handler;
	public int count;
	public string sku;
	public AudioClip sound;

	public void OnClick () {
		// The store's cached balances are reloaded from storage first, so the comparison below
		// uses current values.
		store_handler.credits = CryptoPlayerPrefs.GetInt("c");
		store_handler.cash = CryptoPlayerPrefs.GetInt("cash");
		// Any costType other than "credits" or "cash" makes the click do nothing.
		if (costType == "credits")
		if (store_handler.credits >= koszt) {
			
			
				CryptoPlayerPrefs.SetInt("c",(store_handler.credits - koszt));
				// For example, with a stored count of 2 and count = 3, the power-up total becomes
				// 5.
				CryptoPlayerPrefs.SetInt(playerpref,(CryptoPlayerPrefs.GetInt(playerpref)+count));
				store_handler.credits = store_handler.credits - koszt;
				StartCoroutine(store_handler.RenderPowerUps());
				store_handler.RenderCash();
				StartCoroutine(DataspinManager.PurchaseItem(sku,1));
				NGUITools.PlaySound(sound, 1.0f);

		} else {
				notEnoughCredits.Show();
				infoTextChanger.changeTextTo("sorry, not enough credits!");
			}
		else if (costType == "cash")
			if (store_handler.cash >= koszt) {
				
				
				CryptoPlayerPrefs.SetInt("cash",(store_handler.cash - koszt));
				CryptoPlayerPrefs.SetInt(playerpref,(CryptoPlayerPrefs.GetInt(playerpref)+count));
				store_handler.cash = store_handler.cash - koszt;
				StartCoroutine(store_handler.RenderPowerUps());
				store_handler.RenderCash();
				StartCoroutine(DataspinManager.PurchaseItem(sku,1));
				NGUITools.PlaySound(sound, 1.0f);
				
			} else {

				StartCoroutine(notif.ShowNotif("Not enough money",3));
			}
	}
}
