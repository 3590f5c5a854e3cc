/*
 * Each click toggles the panel between toPos and fromPos with a position tween lasting time. A
 * state of 0 means the next click moves it to toPos.
 */
using UnityEngine;

public class tweenPanelPosition : MonoBehaviour 
{
	public int state;
	public Vector3 fromPos;
	public Vector3 toPos;
	public float time;
	public GameObject panel;
	
public virtual void OnClick() 
	{
		if(state==0)
		{
			 TweenPosition.Begin(panel, time, toPos);
			 state=1;
		}
		else
		{
			TweenPosition.Begin(panel, time, fromPos);
			state=0;
		}
			
	}

}
