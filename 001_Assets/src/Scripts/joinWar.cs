/*
 * On click, tells the vehicle object to enter war mode, then sends a challenge number to
 * multiPlayerThings.
 */
using UnityEngine;

public class joinWar : MonoBehaviour 
{	
	public virtual void OnClick()
	{	
		   Debug.Log("war started");
		   GameObject.Find("vehicle").SendMessage("thisIsWar");
		   // The playAgain button sends a fixed literal instead of its own name.
		   if(this.gameObject.name=="playAgain")
				GameObject.Find("multiPlayerThings").SendMessage("challengeNumber","guwno");
		    else GameObject.Find("multiPlayerThings").SendMessage("challengeNumber",this.gameObject.name);
	}
}
