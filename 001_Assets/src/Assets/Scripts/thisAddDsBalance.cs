/*
 * Adds coins through DataspinManager and to a local CryptoPlayerPrefs counter. Amounts above 100
 * use the GAME tag and the cash key; 100 or less use DEVG and key c.
 */
using UnityEngine;

[System.Serializable]
public class thisAddDsBalance : MonoBehaviour
{
	public void Add(int howMany)
	{
		if ((howMany > 100))
		{
			StartCoroutine(DataspinManager.AddCoins(howMany, "GAME", "false"));
			CryptoPlayerPrefs.SetInt("cash", (CryptoPlayerPrefs.GetInt("cash") + howMany));
		}
		else
		{
			StartCoroutine(DataspinManager.AddCoins(howMany, "DEVG", "false"));
			CryptoPlayerPrefs.SetInt("c", (CryptoPlayerPrefs.GetInt("c") + howMany));
		}

	}

	public void Main()
	{
	}
}
