/*
 * On click, parses this object's name as an integer index and passes it to Parsuj on the
 * mini-leaderboard object.
 */
using UnityEngine;

public class getMiniLeaderboards : MonoBehaviour 
{
	
	public virtual void OnClick() 
	{
		GameObject.Find("mutliChallenges_miniLeaderboard").SendMessage("Parsuj",UnityScript.Lang.UnityBuiltins.parseInt(this.gameObject.name));
	}

}
