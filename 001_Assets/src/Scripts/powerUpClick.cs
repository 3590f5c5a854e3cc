/*
 * Applies the power-up matching type: score, exp, or anything else for the headstart.
 */
using UnityEngine;

public class powerUpClick : MonoBehaviour 
{
	public string type;
	public mainSteering mainSteering;
	
	public virtual void OnClick()
	{
		if(type=="score") mainSteering.UseScoreDoubler();
		    else if(type=="exp") mainSteering.UseExpDoubler();
				else mainSteering.UseHeadstart();
	}
}
