using UnityEngine;

public class startDuel : MonoBehaviour 
{
	public virtual void OnClick()
	{
		   // The object's name is passed as the custom challenge number.
		   GameObject.Find("multiPlayerThings").SendMessage("customChallengeNumber",this.gameObject.name);
	}
}
