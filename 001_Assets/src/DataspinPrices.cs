using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The store's prices from the Dataspin server: DataspinManager sends GetPrices when a session opens; the catalogue
// (getappitems) gives each item's regular and current price and each pack's reward, currency and price in USD, and
// the player's purchases. connectionEstablished tells the store scripts the prices are the server's.
public class DataspinPrices : MonoBehaviour
{
	public bool connectionEstablished;
	public List<string> skus = new List<string>();
	public Dictionary<string, float[]> items = new Dictionary<string, float[]>();
	public Dictionary<string, float[]> packs = new Dictionary<string, float[]>();
	public List<string> purchases = new List<string>();

	public IEnumerator GetPrices()
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "getappitems", 1);
		jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
		jsonstring += DataspinManager.CreateJson("with_purchases", "1", 0);
		jsonstring += "}";
		WWW w = new WWW(url + DS_Encrypt.scrambleJson(jsonstring));
		yield return w;
		if (!string.IsNullOrEmpty(w.error))
		{
			Debug.Log("DataspinPrices: " + w.error);
			yield break;
		}
		json parsed = json.fromString(w.text);
		json lista = parsed.getArray("items");
		for (int i = 0; i < lista.length(); i++)
		{
			json item = lista.getObject(i);
			string sku = item.getString("internal_id");
			if (!skus.Contains(sku)) skus.Add(sku);
			items[sku] = new float[] {(float)item.getNumber("price"), (float)(item.getNumber("promo") != 0 ? item.getNumber("promo") : item.getNumber("price")), (float)item.getNumber("currency")};
		}
		lista = parsed.getArray("coinpacks");
		for (int i = 0; i < lista.length(); i++)
		{
			json pack = lista.getObject(i);
			packs[pack.getString("coinpack_id")] = new float[] {(float)pack.getNumber("amount"), (float)pack.getNumber("currency"), (float)pack.getNumber("usd")};
		}
		lista = parsed.getArray("purchases");
		for (int i = 0; i < lista.length(); i++)
			purchases.Add(lista.getObject(i).getString("internal_id"));
		connectionEstablished = true;
	}

	public float[] GetItemParams(string sku)
	{
		return items.ContainsKey(sku) ? items[sku] : new float[3];
	}

	public float[] GetItemParams(int skuId)
	{
		return skuId >= 0 && skuId < skus.Count ? items[skus[skuId]] : new float[3];
	}

	public float[] GetPackParams(string sku)
	{
		return packs.ContainsKey(sku) ? packs[sku] : new float[3];
	}

	public int GetIfPurchased(string playerpref)
	{
		return purchases.Contains(playerpref) ? 1 : 0;
	}

	public int isPromo(string sku)
	{
		float[] item = GetItemParams(sku);
		return item[1] < item[0] ? (int)item[1] : 0;
	}

	// A player who has bought from the store before sees no ads ("qwerty", as IABManager sets after a purchase).
	public static IEnumerator CheckAdsElgibility()
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "getcoinsamount", 1);
		jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 0);
		jsonstring += "}";
		WWW w = new WWW(url + DS_Encrypt.scrambleJson(jsonstring));
		yield return w;
		if (string.IsNullOrEmpty(w.error) && json.fromString(w.text).getString("purchases_no") != "0" && json.fromString(w.text).getString("purchases_no") != "")
			PlayerPrefs.SetInt("qwerty", 1);
	}
}
