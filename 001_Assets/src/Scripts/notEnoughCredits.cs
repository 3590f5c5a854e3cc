/*
 * Finds the not_enough_credits panel by name, enables it and fades it in over 0.2 seconds.
 */
using UnityEngine;

public class notEnoughCredits : MonoBehaviour {
	
	public static void Show () 
	{
		GameObject panel = GameObject.Find("not_enough_credits");
		panel.GetComponent<UIPanel>().enabled=true;
		TweenAlpha.Begin(panel,0.2f,1);
	}
}
