using UnityEngine;

// The ads object ("Ads"): the messages mainSteering and playAgain send to it. It preloads the Chartboost and AdMob
// interstitials and, on "Go", shows one to a player who has bought nothing ("qwerty" is set after a purchase).
// AdMob's part is AdMobManager on the same object, which also answers "ShowAd".
[System.Serializable]
public class AdsManager : MonoBehaviour
{
	public virtual void GetChartboostAds()
	{
		Debug.Log("fake Ads Manager: caching a Chartboost ad");
		ChartboostAndroid.cacheInterstitial("Default");
	}

	public virtual void GetAdMobAds()
	{
		Debug.Log("fake Ads Manager: getting an AdMob ad");
		GetComponent<AdMobManager>().GetAds();
	}

	public virtual void loadAllAds()
	{
		GetChartboostAds();
		GetAdMobAds();
	}

	public virtual void Go()
	{
		if (PlayerPrefs.GetInt("qwerty") == 0) GetComponent<AdMobManager>().ShowAd();
		else Debug.Log("fake Ads Manager: no ads after a purchase");
	}
}
