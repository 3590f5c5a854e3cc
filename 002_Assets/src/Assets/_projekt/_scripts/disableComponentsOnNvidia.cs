/*
 * At start, if any joystick is connected, sets active to false on every listed component.
 */
using UnityEngine;

public class disableComponentsOnNvidia : MonoBehaviour {
	public Component[] comps;
	void Start () {
		if(Input.GetJoystickNames().Length > 0) 	{
			foreach(Component c in comps) {
				c.active = false;
			}
		}
	}
}
