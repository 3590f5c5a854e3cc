using UnityEngine;
using System.Security.Cryptography;
using System.Text;

// The score signer beside getChallenges on "multiPlayerThings": getChallenges sends it the challenge id (getChid),
// then the score (getScore, getScoreForCustom, getScoreForPlatform), and gets the signature back
// (recieveSignature, recieveSignatureCustom, recieveSignaturePlatform): the lowercase hex MD5 of the UTF-8 text
// "VoxelRush:" + chid + ":" + score, which the server checks.
public class sygnatura : MonoBehaviour {

	public string chid;

	public virtual void getChid(string id){
		chid = id;
	}

	public virtual void getScore(string wynik){
		gameObject.SendMessage("recieveSignature", Podpisz(wynik));
	}

	public virtual void getScoreForCustom(string wynik){
		gameObject.SendMessage("recieveSignatureCustom", Podpisz(wynik));
	}

	public virtual void getScoreForPlatform(string wynik){
		gameObject.SendMessage("recieveSignaturePlatform", Podpisz(wynik));
	}

	public virtual string Podpisz(string wynik){
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("VoxelRush:" + chid + ":" + wynik));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash) sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
