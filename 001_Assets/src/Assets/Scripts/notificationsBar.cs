/*
 * Shows a message in the top notification panel. It finds the panel and label by name, sets the
 * text and enables the panel, fades it in over half a second, holds it for three seconds, fades it
 * out, then disables it. The instance and static versions do the same steps, and both do nothing
 * unless run as coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class notificationsBar : MonoBehaviour
{
	public  virtual   IEnumerator  Show (string  msg )
	{
		GameObject panel= GameObject.Find ("topNotificationsPanel");
		GameObject label= GameObject.Find ("notificationText");
		label.GetComponent<UILabel>().text=msg;
		panel.GetComponent<UIPanel>().enabled=true;
		TweenAlpha.Begin (panel,0.5f,1f);
		// The three seconds count from the start of the fade-in, so the text is fully visible for
		// about 2.5 seconds.
		yield return new WaitForSeconds (3);
		TweenAlpha.Begin (panel,0.5f,0f);
		yield return new WaitForSeconds (0.5f);
		// The panel is disabled only after the 0.5 s fade-out has finished.
		panel.GetComponent<UIPanel>().enabled=false;
		
	}
	
	/// <summary>
	/// This is static, so callers without a notificationsBar can run it through any MonoBehaviour's
	/// StartCoroutine.
	/// </summary>
	public static IEnumerator StaticShow (string  msg )
	{
		GameObject panel= GameObject.Find ("topNotificationsPanel");
		GameObject label= GameObject.Find ("notificationText");
		label.GetComponent<UILabel>().text=msg;
		panel.GetComponent<UIPanel>().enabled=true;
		TweenAlpha.Begin (panel,0.5f,1f);
		yield return new WaitForSeconds (3);
		TweenAlpha.Begin (panel,0.5f,0f);
		yield return new WaitForSeconds (0.5f);
		panel.GetComponent<UIPanel>().enabled=false;	

		
		
	}
	
	public virtual void  Start (){}
	
	public virtual void  Main (){}
}
