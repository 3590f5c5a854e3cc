/*
 * Moves a hover highlight between the buttons of an NGUI panel using arrow keys or a gamepad stick
 * and d-pad, and clicks the highlighted button. Update treats the panel as live only while its
 * UIPanel is enabled, its GameObject is active and its alpha is above 0.99, and it hovers the
 * current button when the panel becomes live. selectButton picks the next button, and click
 * forwards OnClick down the current button's hierarchy. ForceDisable, sent as a message, blocks
 * both moving and clicking.
 */
using UnityEngine;

public class buttonsController : MonoBehaviour {
	/// <summary>
	/// buttons[0] is the fallback focus, so the array must not be empty.
	/// </summary>
	public GameObject[] buttons;
	public GameObject currentButton;
	public bool isActive;
	public bool isDebug;
	bool isShown;
	bool isConsole;
	bool firstReachedX;
	bool firstReachedY;
	bool secondReachedX;
	bool secondReachedY;
	public GameObject rightBumperObject;
	public GameObject leftBumperObject;
	/// <summary>
	/// Start always replaces this with the PadController on the object named ControllerObject.
	/// </summary>
	public PadController padC;

	bool forceDisable;
	public enum Direction {up, down, left, right};

	void Log(string msg) {
		Debug.Log("[Mapper] Parent: " + gameObject.name + " " + msg);
	}

	void Start () {
		padC = GameObject.Find("ControllerObject").GetComponent<PadController>();
		isShown = false;
		// A connected joystick turns on controller mode. Without one, Android builds remove this
		// component, and other platforms run it only if isDebug was set in the inspector.
		if(Input.GetJoystickNames().Length > 0) 	{
			isDebug = false;
			isConsole = true;
			if(currentButton == null) currentButton = buttons[0];
			currentButton.SendMessage("OnHover", true);
		}
		else {
			isConsole = false;
			if(Application.platform == RuntimePlatform.Android) {
				Destroy(this);
				isDebug = false;
			}
		}
	}
	
	void selectButton(Direction dir) {
		if(isActive && !forceDisable) {
			if(currentButton == null) currentButton = buttons[0];
			GameObject nearest = null;
			float distance = 0f;
			float minDistance = 10000.0f;
			foreach(GameObject go in buttons) {
				if(go.activeSelf) {
					switch(dir) {
					case Direction.up:
						//w górę
						if(go.transform.position.y > currentButton.transform.position.y) {
							distance = Vector2.Distance(new Vector2(currentButton.transform.position.x, currentButton.transform.position.y), new Vector2(go.transform.position.x, go.transform.position.y));
							if(distance < minDistance) {
								minDistance = distance;
								nearest = go;
							}
						}
						break;

					case Direction.down:
						//w dół
						if(go.transform.position.y < currentButton.transform.position.y) {
							distance = Vector2.Distance(new Vector2(currentButton.transform.position.x, currentButton.transform.position.y), new Vector2(go.transform.position.x, go.transform.position.y));
							if(distance < minDistance) {
								minDistance = distance;
								nearest = go;
							}
						}
						break;

					case Direction.left:
						// w lewo
						if(go.transform.position.x < currentButton.transform.position.x) {
							distance = Vector2.Distance(new Vector2(currentButton.transform.position.x, currentButton.transform.position.y), new Vector2(go.transform.position.x, go.transform.position.y));
							if(distance < minDistance) {
								minDistance = distance;
								nearest = go;
							}
						}
						break;

					case Direction.right:
						// w pravo
						if(go.transform.position.x > currentButton.transform.position.x) {
							distance = Vector2.Distance(new Vector2(currentButton.transform.position.x, currentButton.transform.position.y), new Vector2(go.transform.position.x, go.transform.position.y));
							if(distance < minDistance) {
								minDistance = distance;
								nearest = go;
							}
						}
						break;

					}
				}
			}
			if(nearest != null) {
				// Unhovering the old button first leaves the highlight on one button only.
				currentButton.SendMessage("OnHover", false);
				currentButton = nearest;
				currentButton.SendMessage("OnHover", true);
			}
		}
	}

	void ForceDisable(bool really) {
		forceDisable = really;
	}
	
	/// <summary>
	/// Needs the same live-panel checks as Update, plus no force-disable. It then sends OnClick, if
	/// a receiver exists, to the current button and each active descendant, skipping any named "?"
	/// or "harvHelp".
	/// </summary>
	void click() {
		if(gameObject.GetComponent<UIPanel>().alpha > 0.99f && gameObject.GetComponent<UIPanel>().enabled && !forceDisable && isActive) {
			Log("Clicking " + currentButton.name + ". Alpha: " + gameObject.GetComponent<UIPanel>().alpha.ToString("f3") + ", isEnabled: " + gameObject.GetComponent<UIPanel>().enabled + ", forceDisable: " + forceDisable + ", isActive: " + isActive);
			Transform[] children = currentButton.GetComponentsInChildren<Transform>();
			foreach(Transform tr in children) {
				
				if(tr.gameObject.name != "?" && tr.gameObject.name != "harvHelp") {
					tr.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	void Update () {
		if(isConsole || isDebug) {
		
			// Failing these conditions clears isShown, so the hover is reapplied the next time the
			// panel becomes live.
			if(gameObject.GetComponent<UIPanel>().alpha > 0.99f && gameObject.GetComponent<UIPanel>().enabled && gameObject.activeSelf) {
				isActive = true;
				if(!isShown) {
					Log("activaing!");
					isShown = true;
					if(currentButton == null) currentButton = buttons[0];
					currentButton.SendMessage("OnHover", true);
				}
			}
			else {
				isActive = false;
				isShown = false;
			}
			
			if(isActive) {
				// GetKeyUp fires once per key release, so holding an arrow key moves only one
				// step.
				if(Input.GetKeyUp(KeyCode.UpArrow)) selectButton(Direction.up);
				if(Input.GetKeyUp(KeyCode.DownArrow)) selectButton(Direction.down);
				if(Input.GetKeyUp(KeyCode.LeftArrow)) selectButton(Direction.left);
				if(Input.GetKeyUp(KeyCode.RightArrow)) selectButton(Direction.right);
				
				// The stick latches: crossing ±0.5 moves once and sets the flag, and the flag
				// clears only when the stick returns within ±0.1, so a held stick does not repeat.
				// The vertical axis uses secondReachedY the same way.
				if(padC.getAnalog(ControllerAnalogs.LeftStickX) >= 0.5f && !firstReachedX) {
					//right
					firstReachedX = true;
					selectButton(Direction.right);
				}
				else if(padC.getAnalog(ControllerAnalogs.LeftStickX) <= -0.5f && !firstReachedX) {
					//left
					firstReachedX = true;
					selectButton(Direction.left);
				}
				else if(padC.getAnalog(ControllerAnalogs.LeftStickX) > -0.1f && padC.getAnalog(ControllerAnalogs.LeftStickX) < 0.1f) {
					//wsio¾ka na œrodku, mo¿na siê znowu ruszyæ w bok
					firstReachedX = false;
				}
				// The d-pad and buttons have no latch here, so how often they repeat depends on
				// what PadController.isPressed reports.
				if(padC.isPressed(ControllerButtons.DPadRight)) selectButton(Direction.right);
				if(padC.isPressed(ControllerButtons.DPadLeft)) selectButton(Direction.left);
							
				if(padC.getAnalog(ControllerAnalogs.LeftStickY) >= 0.5f && !secondReachedY) {
					//up
					secondReachedY = true;
					selectButton(Direction.up);
				}
				else if(padC.getAnalog(ControllerAnalogs.LeftStickY) <= -0.5f && !secondReachedY) {
					//down
					secondReachedY = true;
					selectButton(Direction.down);
				}
				else if(padC.getAnalog(ControllerAnalogs.LeftStickY) > -0.1f && padC.getAnalog(ControllerAnalogs.LeftStickY) < 0.1f) {
					//wsio¾ka na œrodku, mo¿na siê znowu ruszyæ w bok
					secondReachedY = false;
				}
				if(padC.isPressed(ControllerButtons.DPadUp)) selectButton(Direction.up);
				if(padC.isPressed(ControllerButtons.DPadDown)) selectButton(Direction.down);
			
				if(padC.isPressed(ControllerButtons.LeftBumper) && leftBumperObject != null) leftBumperObject.SendMessage("OnClick");
				
				// Space and pad B both go through click and its checks; the bumpers skip those
				// checks.
				if(Input.GetKeyUp(KeyCode.Space)) click();
				if(padC.isPressed(ControllerButtons.B)) click();
				
				if(padC.isPressed(ControllerButtons.RightBumper) && rightBumperObject != null) rightBumperObject.SendMessage("OnClick");
			}
		}
	}
}
