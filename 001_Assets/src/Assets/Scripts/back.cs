/*
 * On click, fades mainMenuPanel, starts store_handler.FadePanel, and after half a second loads
 * scene "gra".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class back : MonoBehaviour {
	public GameObject mainMenuPanel;
	public store_handler store_handler;
	
	public virtual IEnumerator OnClick(){
		TweenAlpha.Begin(mainMenuPanel,0.5f,0);
		StartCoroutine(store_handler.FadePanel());
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("gra");
	}
	
}
