/*
 * On click, tells SocialListener that sharing has started. It then checks connectivity by
 * requesting two external sites one after the other. If either request reports an error,
 * SocialListener receives ShareFailed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shareStart : MonoBehaviour
{
	public IEnumerator OnClick()
	{
		GameObject.Find("SocialListener").SendMessage("ShareStart");
		WWW testPing = new WWW("http://www.google.com");
		yield return testPing;
		if (string.IsNullOrEmpty(testPing.error))
		{
			testPing = new WWW("https://www.facebook.com/");
			yield return testPing;
			if (string.IsNullOrEmpty(testPing.error))
			{
				print("internet Connection: OK");
			}
			else
			{
				GameObject.Find("SocialListener").SendMessage("ShareFailed");
			}

		}
		else
		{
			GameObject.Find("SocialListener").SendMessage("ShareFailed");
		}

	}

	public void Main()
	{
	}
}
