/*
 * Draws one on-screen debug button that asks the linked mainSteering to run HouseAd with the value
 * 4.
 */
using UnityEngine;

[System.Serializable]
public class debugger : MonoBehaviour
{

	/// <summary>
	/// This must be assigned in the Inspector, because the button click throws if it is null.
	/// </summary>
	public mainSteering mainSteering;
	// Update is called once per frame
	public void Update ()
	{
	     
	  
	}
	
	public void OnGUI ()
	{
		if(GUI.Button (new Rect(20,40,80,20), "housead_4")) mainSteering.HouseAd(4);
		}

	public void Main ()
	{

	}

}
