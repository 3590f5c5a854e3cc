/*
 * On click, opens the offerwall and records that it was shown. When the app next resumes, it
 * clicks claimer once and clears the state.
 */
using UnityEngine;

[System.Serializable]
public class tapjoyShowOfferwall : MonoBehaviour
{
	public string state;
	public GameObject claimer;

	public void OnClick()
	{
		TapjoyAndroid.showOffers();
		state = "show";
	}

	public void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			if ((state == "show"))
			{
				claimer.SendMessage("OnClick");
				state = string.Empty;
			}

		}

	}

	public void Main()
	{
	}
}
