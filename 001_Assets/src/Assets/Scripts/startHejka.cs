/*
 * At start, sends the Hejka message to every component on this game object.
 */
using UnityEngine;

[System.Serializable]
public class startHejka : MonoBehaviour
{
	public void Start()
	{
		gameObject.SendMessage("Hejka");
	}

	public void Main()
	{
	}
}
