/*
 * On click, asks the multiPlayerThings object to run CreateWarGui.
 */
using UnityEngine;

public class getWar : MonoBehaviour 
{
	public virtual void OnClick()
	{
		GameObject.Find("multiPlayerThings").SendMessage("CreateWarGui");
	}
}
