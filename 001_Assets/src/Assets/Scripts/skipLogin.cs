/*
 * On click, forwards to SkipLogin on the assigned firstRun.
 */
using UnityEngine;
[System.Serializable]
public class skipLogin : MonoBehaviour
{
	public firstRun firstRun;

	public virtual void OnClick ()
	{
		this.firstRun.SkipLogin();
	}

	public virtual void Main ()
	{
		
	}
	
}
