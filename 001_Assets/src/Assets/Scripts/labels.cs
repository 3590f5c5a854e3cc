/*
 * Static helper: finds HEADERR and creditss by name and writes the "cash" balance, formatted by
 * przecinek.Dodaj, and the "c" credits into their UILabels.
 */
using UnityEngine;

[System.Serializable]
public class labels : MonoBehaviour {

	public static void Render () {
		
		var header = GameObject.Find("HEADERR");
		var cr = GameObject.Find("creditss");
		
		((UILabel)header.GetComponent(typeof(UILabel))).text = "V$ " + przecinek.Dodaj(CryptoPlayerPrefs.GetInt("cash"));
		((UILabel)cr.GetComponent(typeof(UILabel))).text = CryptoPlayerPrefs.GetInt("c").ToString() + " credits";
		
	
	}
	
}
