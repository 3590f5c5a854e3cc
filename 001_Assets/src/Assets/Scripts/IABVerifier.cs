using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// The purchase check beside IABManager: Consume passes the purchase's signature and its JSON, then asks Check. The
// purchase is verified when the signature is Google's (SHA1withRSA) over that JSON under the app's public key, the
// base64 key IABManager holds; the answer goes back to IABManager.isTransactionVerified (1 verified, 0 not).
public class IABVerifier : MonoBehaviour
{
	public string signature;
	public string originalJson;

	public void PassSignature(string signature)
	{
		this.signature = signature;
	}

	public void PassJson(string originalJson)
	{
		this.originalJson = originalJson;
	}

	public void Check()
	{
		int ok = 0;
		try
		{
			RSA rsa = RSA.Create();
			// Bad base64, a bad key or a bad signature throws and leaves ok at 0, so any failure
			// reads as not verified.
			rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(GetComponent<IABManager>().key), out _);
			// The JSON is checked as its UTF-8 bytes, so it must arrive unchanged.
			if (rsa.VerifyData(Encoding.UTF8.GetBytes(originalJson), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1))
				ok = 1;
		}
		catch (Exception e)
		{
			Debug.Log("IABVerifier: " + e.Message);
		}
		gameObject.SendMessage("isTransactionVerified", ok);
	}
}
