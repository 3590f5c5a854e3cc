using UnityEngine;

public class notEnoughCredits : MonoBehaviour {
	
	public static void Show () 
	{
		GameObject tablicaWynikow = GameObject.Find("not_enough_credits");
		tablicaWynikow.GetComponent<UIPanel>().enabled=true;
		TweenAlpha.Begin(tablicaWynikow,0.2f,1);
	}
}
