/*
 * Waits ten seconds after the scene starts, then initializes the Android AdMob plugin with the
 * publisher ID. ShowAd displays an interstitial when one is ready; otherwise it calls GetAds to
 * request one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdMobManager : MonoBehaviour

{
    //Create an Admob acount to get your Admob publisher ID
    public string publisherId;
    
    public bool rdyToShow;
 
 
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(10f);
		AdMobAndroid.init(publisherId);
	}
 
    #region UI Loops
 
    public virtual void ShowAd()
	{
    	if(AdMobAndroid.isInterstitalReady() == true)
		{
			AdMobAndroid.displayInterstital();
			print("admob displayInterstital");
		}
    	else
		{
			print("admob ad not ready, GetAds()");
			// A failed show only starts loading an ad, so ShowAd must be called again later to
			// display it.
			GetAds();
		}
    }

 
    public virtual void GetAds()
	{
		if(AdMobAndroid.isInterstitalReady() != true)
		{
	        AdMobAndroid.requestInterstital ("your key here"); 
			print("gettin new ad");
		}
		else
		{
			print("admob no new ads needed");	
		}
	}
 
    #endregion

	public virtual void Main() {}
}
