/*
 * createBytesInfo puts action and number into a MiniJSON object and returns its UTF-8 bytes.
 * compare logs "moje" when the given value is below mojeLosowanie and "jego" otherwise, ties
 * included.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using MiniJSON;

public class miniJsonTests : MonoBehaviour {
	public float mojeLosowanie;
	public byte[] bity;
	public string action;
	public double number;
	public long longNumber;
	public float floatNumber;

	void Start () {
	}

	byte[] createBytesInfo(string type, float param) {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["action"] = type;
		dict["number"] = param;
		string message = Json.Serialize(dict);
		return Encoding.UTF8.GetBytes(message);
	}
	void compare(double jegoLosowanie) {
		if(jegoLosowanie < mojeLosowanie) Debug.Log("moje");
		else Debug.Log("jego");
	}
}
