/*
 * On click, shows the pause object and hides options when mainSteering.playing is 1, and does the
 * reverse otherwise.
 */
using UnityEngine;

[System.Serializable]
public class pauseOrOptions : MonoBehaviour
{
	public mainSteering mainSteering;
	public GameObject options;
	public GameObject pause;
	public UILabel label;
	public int onClickAction;
	/// <summary>
	/// Any value of playing other than 1, including 0, shows options.
	/// </summary>
	public virtual void Refresh() {
		if(this.mainSteering.playing == 1)
	     	{
			NGUITools.SetActive(this.pause,true);
			NGUITools.SetActive(this.options,false);
			
	     	}
		else
		{	
			NGUITools.SetActive(this.options,true);
			NGUITools.SetActive(this.pause,false);
		}
	}
	public virtual void OnClick() {
		Refresh();
	}
	public virtual void Main(){}
}
