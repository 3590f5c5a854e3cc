/*
 * Moves a highlighted selection among buttons with the up and down arrow keys and the gamepad
 * sticks, scrolls the parent draggable panel to follow, and clicks with X. Input is handled only
 * in console or debug mode, and only while this object's UIPanel is almost fully opaque. When the
 * panel first becomes visible, the current or first button is highlighted once. selectButton picks
 * the nearest active button strictly on the requested side, moves the hover state to it and
 * scrolls by a step derived from the button count. Each stick axis is latched, so one push moves
 * one step until the stick returns near centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class shieldUIScroll : MonoBehaviour {

	public enum Direction {up,down,left,right};

	[Header("Set these up!")]
	public List<GameObject> buttons;
	public GameObject parentPanel;

	[Header("Optional field - set for custom first selection")]
	public GameObject currentButton;

	[Header("Optional fields - posssible internal errors")]
	[Header("Don't TOUCH (advised ;p)!")]
	public float scrollMultiper;
	public bool isActive;

	public bool isDebug;
	private bool isShown;
	private bool isConsole;

	private float dragStep;
	private float scrollPos;

	/// <summary>
	/// Gates only the stick X axes; the arrow keys move vertically only.
	/// </summary>
	public bool allowHorizontal;

	/// <summary>
	/// Latches per stick axis: firstReachedY serves the right stick's Y, secondReachedY the left's
	/// Y, firstReachedX the left's X and secondReachedX the right's X.
	/// </summary>
	private bool firstReachedY = false;
	private bool firstReachedX = false;
	
	private bool secondReachedY = false;
	private bool secondReachedX = false;

	public PadController padC;

	// Use this for initialization
	void Start () {
		padC = GameObject.Find("ControllerObject").GetComponent<PadController>();

		isShown = false;

		if (Input.GetJoystickNames().Length > 0){
			isDebug = false;
			isConsole = true;
			//initial
			if (currentButton == null && buttons.Count>0){
				currentButton = buttons[0];
			}
			// Highlights the starting button only if there is one, so an empty list is skipped.
			if (currentButton != null) currentButton.SendMessage("OnHover",true,SendMessageOptions.DontRequireReceiver);
		}
		else{
			isConsole = false;
			if (Application.platform == RuntimePlatform.Android){
				isDebug = false;
			}
		}

		// With 4 buttons dragStep is 0.25; with none, the float division yields positive infinity.
		dragStep = 1f/(buttons.Count*1f);
	}
	//you should never do this, but in case you do, make sure you call this method e v e r y time such happen


	void addCell(GameObject go){
		buttons.Add(go);
		// Going from 4 to 5 buttons changes dragStep from 0.25 to 0.2.
		dragStep = 1f/buttons.Count;
	}





	void selectButton(Direction dir){
		if (isActive){

			// With no selection yet, the search starts from the first button.
			if (currentButton == null && buttons.Count>0) currentButton = buttons[0];

			GameObject closest = null;
			float dist = 0;
			// Buttons 10000 or more units away can never be chosen.
			float minDistance = 10000;
			
			
			foreach (GameObject go in buttons) {
				
				// Inactive buttons are never candidates.
				if (go.active){
					

					switch(dir){
						
					case Direction.up:
						// Only buttons strictly above count, but candidates anywhere horizontally
						// are ranked by full 2D distance: from (0,0), B at (0,3) at distance 3
						// beats A at (5,1) at about 5.1.
						if (go.transform.position.y > currentButton.transform.position.y ){
							dist = Vector2.Distance(new Vector2(currentButton.transform.position.x,currentButton.transform.position.y),
							                              new Vector2(go.transform.position.x, go.transform.position.y));
							if (dist < minDistance){
								minDistance = dist;
								closest = go;
							}
						}
						break;
						
					case Direction.down:
						if (go.transform.position.y < currentButton.transform.position.y ){
							dist = Vector2.Distance(new Vector2(currentButton.transform.position.x,currentButton.transform.position.y),
							                              new Vector2(go.transform.position.x, go.transform.position.y));
							if (dist < minDistance){
								minDistance = dist;
								closest = go;
							}
						}
						break;
						
						
					case Direction.left:
						if (go.transform.position.x < currentButton.transform.position.x ){
							dist = Vector2.Distance(new Vector2(currentButton.transform.position.x,currentButton.transform.position.y),
							                              new Vector2(go.transform.position.x, go.transform.position.y));
							if (dist < minDistance){
								minDistance = dist;
								closest = go;
							}
						}
						break;
						
						
						
					case Direction.right:
						if (go.transform.position.x > currentButton.transform.position.x ){
							dist = Vector2.Distance(new Vector2(currentButton.transform.position.x,currentButton.transform.position.y),
							                              new Vector2(go.transform.position.x, go.transform.position.y));
							if (dist < minDistance){
								minDistance = dist;
								closest = go;
							}
						}
						break;
					}
				}
				
			}
			
			// If no button lies in that direction, the selection, hover and scroll all stay as
			// they are.
			if ( closest != null){
				// The old button is un-hovered before the switch, so only one button ever shows
				// the highlight.
				sendMessageToAllChildren("OnHover",currentButton,false);
				currentButton = closest;
				if (dir == Direction.up){
					
					scrollPos = -dragStep;
					
				}
				else if (dir == Direction.down){
					scrollPos = +dragStep;
					
				}
				else{
					// Left and right moves still call Scroll, but with 0.
					scrollPos = 0;
					
				}
				
				// With dragStep 0.25 and scrollMultiper 2, a move down scrolls by 0.5 and a move
				// up by -0.5.
				parentPanel.GetComponent<UIDraggablePanel>().Scroll(scrollPos*scrollMultiper);
				
				sendMessageToAllChildren("OnHover",currentButton,true);
			}
		}
	}


	void sendMessageToAllChildren(string msg, GameObject reciever, bool param){
		foreach (Transform child in reciever.transform) {
			child.gameObject.SendMessage(msg,param,SendMessageOptions.DontRequireReceiver);
		}
		// Sends the message to the direct children and then to the receiver itself.
		reciever.SendMessage(msg,param,SendMessageOptions.DontRequireReceiver);
	}

	void click(){
		if (currentButton == null) return;
		Transform[] children = currentButton.GetComponentsInChildren<Transform>();

		foreach(Transform trans in children){
            // Objects whose names are exactly one character long get no OnClick.
            if (trans.gameObject.name.Length != 1) //exclude selection panels
			    trans.gameObject.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);



		}
	}

	void clearList(){
		// dragStep is not recomputed here, so it keeps the value from the old count.
		buttons.Clear();
	}



	// Update is called once per frame
	void Update () {
		if (isConsole || isDebug){

			//safety checks
			if (gameObject.GetComponent<UIPanel>().alpha  > 0.99){
				isActive = true;
				if (!isShown){
					isShown = true;
					if (currentButton == null && buttons.Count>0){
						currentButton = buttons[0];
					}
					if (currentButton != null) sendMessageToAllChildren("OnHover",currentButton,true);
				}
			}
			else{
				isActive = false;
				// Resetting isShown makes the next appearance highlight the button again.
				isShown = false;
				
			}
			
			
			if (isActive){
				if (Input.GetKeyUp(KeyCode.UpArrow)){
					selectButton(Direction.up);
				}
				if (Input.GetKeyUp(KeyCode.DownArrow)){
					selectButton(Direction.down);
				}


				// Only the pad's X button clicks here; there is no keyboard click key.
				if (padC.isPressed(ControllerButtons.X)){
					click();
				}
				

				// A push past 0.5 moves once, and the latch blocks more moves until the axis
				// returns between -0.1 and 0.1.
				if (padC.getAnalog(ControllerAnalogs.LeftStickY) >= 0.5	&& !secondReachedY){
					secondReachedY = true;
					selectButton(Direction.up);
				}
				else if (padC.getAnalog(ControllerAnalogs.LeftStickY) <= -0.5 && !secondReachedY){
					
					secondReachedY = true;
					selectButton(Direction.down);
				}
				else if (padC.getAnalog(ControllerAnalogs.LeftStickY) > -0.1  &&
				         padC.getAnalog(ControllerAnalogs.LeftStickY) < 0.1     ){
					
					
					secondReachedY = false;
				}
				//
				//
				if (padC.getAnalog(ControllerAnalogs.RightStickY) >= 0.5	&& !firstReachedY){
					firstReachedY = true;
					selectButton(Direction.up);
				}
				else if (padC.getAnalog(ControllerAnalogs.RightStickY) <= -0.5 && !firstReachedY){
					
					firstReachedY = true;
					selectButton(Direction.down);
				}
				else if (padC.getAnalog(ControllerAnalogs.RightStickY) > -0.1  &&
				         padC.getAnalog(ControllerAnalogs.RightStickY) < 0.1     ){
					
					
					firstReachedY = false;
				}
				//
				if (allowHorizontal == true){
					//first coupler
					if (padC.getAnalog(ControllerAnalogs.LeftStickX) >= 0.5	&& !firstReachedX){
						firstReachedX = true;
						selectButton(Direction.right);
					}
					else if (padC.getAnalog(ControllerAnalogs.LeftStickX) <= -0.5 && !firstReachedX){
						
						firstReachedX = true;
						selectButton(Direction.left);
					}
					else if (padC.getAnalog(ControllerAnalogs.LeftStickX) > -0.1  &&
					         padC.getAnalog(ControllerAnalogs.LeftStickX) < 0.1     ){
						
						
						firstReachedX = false;
					}
					//second coupler
					if (padC.getAnalog(ControllerAnalogs.RightStickX) >= 0.5	&& !secondReachedX){
						secondReachedX = true;
						selectButton(Direction.right);
					}
					else if (padC.getAnalog(ControllerAnalogs.RightStickX) <= -0.5 && !secondReachedX){
						
						secondReachedX = true;
						selectButton(Direction.left);
					}
					else if (padC.getAnalog(ControllerAnalogs.RightStickX) > -0.1  &&
					         padC.getAnalog(ControllerAnalogs.RightStickX) < 0.1     ){
						
						
						secondReachedX = false;
					}
				}
				
			}
		}
	}
}
