using UnityEngine;

public class startChallenge : MonoBehaviour 
{
	public virtual void OnClick()
	{
		// The object's name is passed as the challenge number.
		GameObject.Find("multiPlayerThings").SendMessage("challengeNumber",this.gameObject.name);
	}
}
