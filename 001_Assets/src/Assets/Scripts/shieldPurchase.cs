/*
 * Buys one shield on click. It shows a purchasing panel, checks the local coin count c and then
 * the server's total_coins. Only when both cover cost does it deduct cost and add one to the count
 * under playerpref, up to 99. Every branch fades the panel out, and failures also show a
 * notification.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class shieldPurchase : MonoBehaviour
{
	public int cost;
	public string playerpref;
	
	public GameObject purchasing;
	
	public virtual IEnumerator OnClick ()
	{
		(purchasing.GetComponent<UIPanel>() as UIPanel).enabled = true;
		TweenAlpha.Begin(purchasing,0.2f,1);
		if(CryptoPlayerPrefs.GetInt("c")>=this.cost)
		{
			// Server coin balance for this device, requested only after the local check passes.
			string url="http://prod.dataspin.io/entrypoint.php"+"?action=getcoinsamount"+"&aid="+"YOUR_DATASPIN_APP_ID"+"&scid="+"YOUR_DATASPIN_SECRET"+"&device_id="+SystemInfo.deviceUniqueIdentifier;
			WWW w=new WWW(url);
			yield return w;
			if(!string.IsNullOrEmpty(w.error))
			{
				print("Error: "+w.error);
				
				TweenAlpha.Begin(purchasing,0.2f,0);
				StartCoroutine(notif.ShowNotif("There was an error while connecting with our server.\n Please check your internet connection.",3));
				// Stops here so that a failed request is never parsed.
				yield break;
			}
			print(w.text);
			json parsed=json.fromString(w.text);
			// total_coins arrives as a string and goes through float before int, so "120" becomes
			// 120.
			int coins_a=UnityScript.Lang.UnityBuiltins.parseInt(float.Parse(parsed.getString("total_coins")));
			if(coins_a>=this.cost)
			{
				//kup
				if(CryptoPlayerPrefs.GetInt(playerpref)<99)
				{
					CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")-this.cost);
					CryptoPlayerPrefs.SetInt(playerpref,CryptoPlayerPrefs.GetInt(playerpref)+1);
					print("bought");
					// Short pause before the purchase is reported and the labels and power-up
					// counts are redrawn.
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(DataspinManager.PurchaseItem("shield", 1));
					labels.Render();
					powerUpsCount.Render();
					TweenAlpha.Begin(purchasing,0.2f,0);
				}
				else
				{
					StartCoroutine(notif.ShowNotif("You cannot have more shields",4));
					TweenAlpha.Begin(purchasing,0.2f,0);
				}
			}
			else
			{
				StartCoroutine(notif.ShowNotif("Not enough credits!",3));
				TweenAlpha.Begin(purchasing,0.2f,0);
			}
			
		}
		else
		{
			StartCoroutine(notif.ShowNotif("Not enough money",3));
			TweenAlpha.Begin(purchasing,0.2f,0);
		}
		
	}

	public virtual void Main ()
	{
		
	}
	
}
