/*
 * On click, stan 0 enables the panel and fades it in over half a second, while any other stan only
 * fades it out.
 */
using UnityEngine;
[System.Serializable]
public class showHidePanel : MonoBehaviour
{
	public int stan;
	public GameObject panel;

	public virtual void OnClick ()
	{
		if(this.stan==0)
		{
			panel.GetComponent<UIPanel>().enabled = true;
			TweenAlpha.Begin(panel,0.5f,1);
		}else{
			TweenAlpha.Begin(panel,0.5f,0);
		}
	}

	public virtual void Main ()
	{
		
	}
	
}
