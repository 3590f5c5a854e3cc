/*
 * Handles Google in-app purchases. Start initializes GoogleIAB with key after a three-second
 * delay. Consume stores the purchase in zakup and sends its signature, its original JSON and then
 * a Check message to the other components on this GameObject. isTransactionVerified takes an int
 * result, updates statusLabel and starts Execute on zakup. Execute matches productId against fixed
 * strings, grants credits, cash, power-ups or modules in CryptoPlayerPrefs, refreshes the balance
 * labels, reports to DataspinManager.AddBalance and fades out the "purchasing" panel.
 * ConsumeAllProducts and Query hand the skus array to GoogleIAB.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IABManager : MonoBehaviour {
	
	public string key;
	/// <summary>
	/// Product ids that ConsumeAllProducts and Query pass to GoogleIAB.
	/// </summary>
	public string[] skus;
	public int[] rewards;
	public packPrices packPrices;
	public modulePurchase[] modules;
	public premiumRender premiumRender;
	/// <summary>
	/// The purchase set by Consume; isTransactionVerified reads it later, so Consume must run
	/// before any verification result arrives.
	/// </summary>
	public GooglePurchase zakup;
	//gui
	public GameObject panel;
	public UILabel statusLabel;
	public GameObject allboughtpanel;
	public mainSteering mainSteering;

	public GameObject powerup_packExecutor;
	
	
	// Use this for initialization
	public virtual IEnumerator Start () {

		
		yield return new WaitForSeconds(3);
		GoogleIAB.init(key); 
		
	}

	public virtual IEnumerator Consume(GooglePurchase sku){

		// Written to plain PlayerPrefs, unlike the balances in Execute, which go through
		// CryptoPlayerPrefs.
		PlayerPrefs.SetInt("qwerty",1);
		
		zakup = sku;
		// SendMessage calls the method of that name on every MonoBehaviour attached to this
		// GameObject; by default Unity logs an error if no component has it.
		gameObject.SendMessage("PassSignature",sku.signature);
		gameObject.SendMessage("PassJson",sku.originalJson);
		yield return new WaitForSeconds(0.1f);
		gameObject.SendMessage("Check");
		
	}

	/// <summary>
	/// Any nonzero ok counts as verified. Both branches end in Execute on zakup, with flag 1 or 0,
	/// and Execute forwards that flag to AddBalance.
	/// </summary>
	public virtual IEnumerator isTransactionVerified(int ok){
		if(ok != 0){
			statusLabel.text = "verified!";
			
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine(Execute(zakup,1));
		}
		else
		{
			statusLabel.text = "unverified";
			yield return new WaitForSeconds(0.5f);
			
			// Fades the panel to alpha 0 over one second; the one-second wait below lets the fade
			// finish before the UIPanel is disabled.
			TweenAlpha.Begin(panel,1,0);
			yield return new WaitForSeconds(1);
			((UIPanel)panel.GetComponent(typeof(UIPanel))).enabled = false;
			
			StartCoroutine(Execute(zakup,0));
		}
	}
	
	/// <summary>
	/// Unknown product ids grant nothing but still fade the purchasing panel. Pack ids add to "c"
	/// from packPrices, and currency ids add to "cash" and report "GOOV" instead of "GOOG". For
	/// example, with smallPackRew 50 and a stored "c" of 20, small_pack leaves "c" at 70.
	/// </summary>
	public virtual IEnumerator Execute(GooglePurchase sku, int verificationFlag){
		
		
		if(sku.productId == "small_pack")
		{
			// Read, add, write back on the encrypted key; labels.Render then shows the new value.
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")+this.packPrices.smallPackRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("small pack zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "medium_pack")
		{
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")+this.packPrices.mediumPackRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("medium pack zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "big_pack")
		{
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")+this.packPrices.bigPackRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("big pack zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "huge_pack")
		{
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")+this.packPrices.hugePackRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("big pack zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "small_currency")
		{
			CryptoPlayerPrefs.SetInt("cash",CryptoPlayerPrefs.GetInt("cash")+this.packPrices.smallCurrencyRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("small_curr zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOV",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "medium_currency")
		{
			CryptoPlayerPrefs.SetInt("cash",CryptoPlayerPrefs.GetInt("cash")+this.packPrices.mediumCurrencyRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("med_currency zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOV",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "big_currency")
		{
			CryptoPlayerPrefs.SetInt("cash",CryptoPlayerPrefs.GetInt("cash")+this.packPrices.bigCurrencyRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("big pack zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOV",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "huge_currency")
		{
			CryptoPlayerPrefs.SetInt("cash",CryptoPlayerPrefs.GetInt("cash")+this.packPrices.hugeCurrencyRew);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("big pack zrealizowany");
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOV",sku.orderId,sku.purchaseToken,verificationFlag));
		}
		else if(sku.productId == "medium_pack_steroids")
		{
			// A fixed 90 credits, not taken from packPrices; this product also starts
			// mainSteering.BoughtFromQuickShop.
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")+90);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("steroids zrealizowany");
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
			
			StartCoroutine(this.mainSteering.BoughtFromQuickShop());
			
		}
		else if(sku.productId == "powerup_pack")
		{
			// count is added to each of the four power-up counters, on top of 10 credits.
			int count = 10;
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c") + 10);
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("powerup pack zrealizowany");
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
			
			CryptoPlayerPrefs.SetInt("experience_doubler", CryptoPlayerPrefs.GetInt("experience_doubler") + count);
			CryptoPlayerPrefs.SetInt("score_doubler", CryptoPlayerPrefs.GetInt("score_doubler") + count);
			CryptoPlayerPrefs.SetInt("headstart_count", CryptoPlayerPrefs.GetInt("headstart_count") + count);
			CryptoPlayerPrefs.SetInt("shield_count", CryptoPlayerPrefs.GetInt("shield_count") + count);
			
			// powerup_packExecutor must be assigned, or SendMessage is called on null.
			powerup_packExecutor.SendMessage("executePowerupPack");
		}
		else if(sku.productId == "buy_all_modules")
		{
			
			
			// Setting each flag to 1 gives the same result however many times the purchase is
			// executed.
			CryptoPlayerPrefs.SetInt("experience_module",1);
			CryptoPlayerPrefs.SetInt("score_module",1);
			CryptoPlayerPrefs.SetInt("rave_module",1);
			CryptoPlayerPrefs.SetInt("3d_module",1);
			CryptoPlayerPrefs.SetInt("shield_module",1);
			CryptoPlayerPrefs.SetInt("event_module",1);
			CryptoPlayerPrefs.SetInt("allbought",1);
			
			yield return new WaitForSeconds(1);
			StartCoroutine(this.premiumRender.Render());
			// Each entry in modules re-renders in its own coroutine, after premiumRender has
			// started.
			foreach(modulePurchase modul in modules)
			{
				StartCoroutine(modul.Render());
			}
			
			labels.Render();
			Handheld.Vibrate();
			Debug.Log("moduly zrealizowany");
			
			// allboughtpanel is activated, its UIPanel enabled, then faded to full alpha over one
			// second.
			NGUITools.SetActive(allboughtpanel,true);
			((UIPanel)allboughtpanel.GetComponent(typeof(UIPanel))).enabled = true;
			TweenAlpha.Begin(allboughtpanel,1,1);
			
			StartCoroutine(DataspinManager.AddBalance(sku.productId,"GOOG",sku.orderId,sku.purchaseToken,verificationFlag));
			
		}
		
		
		
		// This local shadows the panel field and is looked up by name on every call.
		var panel = GameObject.Find("purchasing");
		yield return new WaitForSeconds(0.2f);
		TweenAlpha.Begin(panel,0.5f,0);
		yield return new WaitForSeconds(0.5f);
		// The UIPanel is disabled only after the half-second fade has run.
		if(panel != null)
			((UIPanel)panel.GetComponent(typeof(UIPanel))).enabled = false;
			
	
		
	}
	
	public virtual void ConsumeAllProducts(){
		var i=0;
		for (i=0; i<skus.Length; i++){
			// Each sku gets its own consume call, in array order.
			GoogleIAB.consumeProduct (skus[i]);
		}
	}
	
	public virtual void Query(){
		// One inventory query covers all skus.
		GoogleIAB.queryInventory (skus);
	}
	
	
		
		
		
	public virtual IEnumerator Error(string error){
		
		// Ends the same way as Execute: the purchasing panel fades over half a second, then its
		// UIPanel is disabled.
		var panel = GameObject.Find("purchasing");
		TweenAlpha.Begin(panel,0.5f,0);
		yield return new WaitForSeconds(0.5f);
		
		((UIPanel)panel.GetComponent(typeof(UIPanel))).enabled = false;
		
		
	}

	
}
