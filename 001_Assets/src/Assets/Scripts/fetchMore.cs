/*
 * On click, asks gPlusSocialListener's ShowItems to extend the shown list to 50 entries past its
 * counter i.
 */
using UnityEngine;
[System.Serializable]
public class fetchMore : MonoBehaviour
{

	public virtual void OnClick ()
	{
		GameObject listener=GameObject.Find("gPlusSocialListener");
		listener.SendMessage("ShowItems",listener.GetComponent<gPlusJSListener>().i+50);
	}

	public virtual void Main ()
	{
		
	}
	
}
