/*
 * Restarts the multiplayer run as a coroutine using the current seed, then sends Go to the object
 * named Ads. The lookup replaces any inspector value on every click.
 */
using UnityEngine;

public class playAgain : MonoBehaviour 
{
	public mainSteering mainSteering;
	public GameObject ManagerOfAds;
	
	public virtual void OnClick()
	{
		ManagerOfAds = GameObject.Find("Ads");
		StartCoroutine(mainSteering.MultiStart(mainSteering.theseed));
		ManagerOfAds.SendMessage("Go");
		
	}
}
