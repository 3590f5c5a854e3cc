/*
 * On click, spends 100000 stored cash to renew energy, reporting the purchase and resetting
 * energy; with less cash it only shows the not-enough label.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class energyRenew : MonoBehaviour
{
	public GameObject panel;
	public energyManager energy;
	public UILabel notEnoughLabel;
	public AudioClip sound;
    public IEnumerator OnClick()
	{
        if( CryptoPlayerPrefs.GetInt("cash") >= 100000)
		{
			CryptoPlayerPrefs.SetInt(@"cash", CryptoPlayerPrefs.GetInt("cash") - 100000);
			StartCoroutine( DataspinManager.PurchaseItem("energy_renew", 1) );
			StartCoroutine( energy.Reset() );
			// The fade and sound follow 0.3 s after the reset coroutine starts.
			yield return new WaitForSeconds(0.3f);
			TweenAlpha.Begin(panel, 1, 0);
			NGUITools.PlaySound(sound, 1);
		}
		else
		{
			Debug.Log("not enough");
			notEnoughLabel.alpha = 1;
		}
	}
	
}
