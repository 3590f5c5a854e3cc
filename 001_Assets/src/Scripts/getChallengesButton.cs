/*
 * Sends GetChallenges to the scene object named multiPlayerThings when OnClic is invoked.
 */
using UnityEngine;

public class getChallengesButton : MonoBehaviour 
{
	public virtual void OnClic ()
	{
		GameObject.Find("multiPlayerThings").SendMessage("GetChallenges"); 
	}
}
