/*
 * Holds inspector references to a menu object and a mainSteering component, and defines no
 * behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class start : MonoBehaviour
{
	public GameObject menu;
	public mainSteering mainSteering;

	public void Main()
	{
	}
}
