/*
 * Lets a button buy a module with credits, then switch it on and off, and keeps the button's label
 * showing its price or state. The state is stored in CryptoPlayerPrefs under the playerpref key: 0
 * unbought, 1 enabled, -1 disabled. OnClick buys from state 0 only when the stored balance "c" and
 * the server's coin total both cover cost, and otherwise flips 1 and -1. Render refreshes cost
 * from the prices component and draws the label.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class modulePurchase : MonoBehaviour {

	public int cost;
	public string playerpref;
	public UILabel costLabel;
	public string JSONMSG;
	public GameObject purchasing;
	public string sku;
	public int skuId;
	public DataspinPrices DataspinPrices;
	public int defaultCost;

	public IEnumerator OnClick () {
		// The purchase panel is shown before any check, and each failing path fades it back out.
		if (CryptoPlayerPrefs.GetInt(playerpref) == 0)
		{
				purchasing.GetComponent<UIPanel>().enabled = true;
				TweenAlpha.Begin(purchasing,0.2f,1.0f);
			if (CryptoPlayerPrefs.GetInt("c") >= cost ) {
				
				string url = "https://vr2.dataspin.io/entrypoint.php?data=";
				string js = "{" ;
				js +=  DataspinManager.CreateJson("action", "getcoinsamount", 1);
				js += DataspinManager.AddUidInfo(0);
				js += "}";
				url += DS_Encrypt.scrambleJson(js);
				
				WWW w = new WWW (url);
				yield return w;
				// On a network error nothing is deducted or stored: the panel fades, a notice
				// shows and the coroutine ends.
				if (!string.IsNullOrEmpty (w.error)) {
					print ("Error: " + w.error);
					TweenAlpha.Begin(purchasing,0.2f,0.0f);
					StartCoroutine(notif.ShowNotif("There was an error while connecting with our server.\n Please check your internet connection.",3));
					yield break;
				}		
				print(w.text);
				
				int coins_a;
				coins_a = 0;
				json parsed = json.fromString(w.text);
				string co = (string) parsed.getString("total_coins");
				// total_coins is parsed as an invariant-culture float and then made an int, so
				// "150.0" becomes 150 whatever the device locale.
				coins_a = UnityScript.Lang.UnityBuiltins.parseInt(float.Parse((string) parsed.getString("total_coins"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
				
				if (coins_a >= cost) {
					
					// The charge comes off the local balance, not the server total: with c = 200
					// and cost = 100, c becomes 100.
					CryptoPlayerPrefs.SetInt ("c",CryptoPlayerPrefs.GetInt ("c") - cost);
					yield return new WaitForSeconds(0.05f);
					CryptoPlayerPrefs.SetInt (playerpref, 1);
					yield return new WaitForSeconds(0.05f);
					StartCoroutine(Render());
					TweenAlpha.Begin(purchasing,0.2f,0.0f);
					StartCoroutine(notif.ShowNotif("Module bought.\n Now you can enable or disable this module",4));
					StartCoroutine(DataspinManager.PurchaseItem(sku,1));
					labels.Render ();
					
					
				} else {
					
					TweenAlpha.Begin(purchasing,0.2f,0.0f);
					
					notEnoughCredits.Show();
					infoTextChanger.changeTextTo("sorry, not enough credits!");

				}

			} else {
				TweenAlpha.Begin(purchasing,0.2f,0.0f);

				
				notEnoughCredits.Show();
			}
		} else if (CryptoPlayerPrefs.GetInt(playerpref) == -1)
		{
			// An owned module toggles at no charge: -1 becomes 1 here and 1 becomes -1 below.
			CryptoPlayerPrefs.SetInt (playerpref, 1);
			yield return new WaitForSeconds(0.05f);
			StartCoroutine(Render());
		} else if (CryptoPlayerPrefs.GetInt(playerpref) == 1)
		{
			CryptoPlayerPrefs.SetInt (playerpref, -1);
			yield return new WaitForSeconds(0.05f);
			StartCoroutine(Render());
		}
	}
	

	public IEnumerator Render () {
		int rprice = 0;
		int stan = 0;
		stan = CryptoPlayerPrefs.GetInt(playerpref);
		yield return new WaitForSeconds (0.5f);
		bool a = true;
		if(DataspinPrices.connectionEstablished == a)
		{
			cost = (int) DataspinPrices.GetItemParams(sku)[1];
			rprice = (int) DataspinPrices.GetItemParams(skuId)[0];
			// A price of 0 from the server falls back to defaultCost.
			if (cost == 0) cost = defaultCost;
			// Only an unbought local state is replaced by the server's purchase record, so an
			// owned module keeps its enabled or disabled choice.
			if (stan == 0)
			{
				CryptoPlayerPrefs.SetInt(playerpref, DataspinPrices.GetIfPurchased(playerpref));
				stan = DataspinPrices.GetIfPurchased(playerpref);
			}
		}
		yield return new WaitForSeconds (0.5f);
		// A state other than 1, -1 or 0 leaves the label unchanged.
		if (stan == 1)
		{
			costLabel.text = "enabled";
			costLabel.color = new Color(1f, 0.615f, 0.0f);
		} else if (stan == -1)
		{
			costLabel.text = "disabled";
			costLabel.color = Color.white;
		} else if (stan == 0)
		costLabel.text = cost + " credits";
	}

	public void Start () {
		StartCoroutine(Render());
		purchasing = GameObject.Find("purchasing");

	}
}
