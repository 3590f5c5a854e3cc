/*
 * On click, when czy_schowac is set, fades the panel out over 0.5 s, disables it, and also
 * deactivates it if czyDezaktywowac is set. Otherwise it activates the panel, enables it and fades
 * it back in.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class panelpokasz : MonoBehaviour
{
	public GameObject panel;
	public bool czy_schowac,czyDezaktywowac;
	
	public virtual IEnumerator OnClick()
	{
		// ukrycie panelu info
		bool prawda = true;
		if (this.czy_schowac == prawda)
		{
			TweenAlpha.Begin(panel, 0.5f, 0);
			yield return new WaitForSeconds (0.5f);
			panel.GetComponent<UIPanel>().enabled=false;
			if(this.czyDezaktywowac==prawda)
				     	NGUITools.SetActive(this.panel,false);
		}
		else
		{
			// The panel is activated first in case the hide branch deactivated it.
			NGUITools.SetActive(this.panel,true);
			panel.GetComponent<UIPanel>().enabled=true;
			TweenAlpha.Begin(panel, 0.5f, 1 );
		}
	}
	public virtual void Main(){}
		
}
