/*
 * Lets a keyboard or gamepad step through shop categories and click the selected button. Start
 * fills the jagged buttons array from each panel's children, and when a joystick is present it
 * switches to console mode and hovers the first button of the active panel. Each frame in console
 * or debug mode, isActive follows whether shop is active. Arrow keys or the D-pad call
 * selectCategory, which keeps the index inside the categories array and, on a real change, resets
 * the selection and clicks the category. Space or X send OnClick through the current button.
 */
using UnityEngine;

public class shieldShopController : MonoBehaviour {

	public enum Direction {up,down};

	[Header("Set these up!")]
	public GameObject[] categories;
	public GameObject[] categoriesPanels;
	//fill up the panels in the array above!
	//until you don't fill then in the inspector manually, make sure u use the color properties on corresponding categories
	public GameObject[][] buttons;

	[Header("Optional field - set for custom first selection in a category")]
	public GameObject currentButton;
	public GameObject currentCategory;
	public GameObject currentCategoryPanel;

	[Header("Optional fields - posssible internal errors")]
	public GameObject shop;
	[Header("Don't TOUCH (advised ;p)!")]
	public bool isActive;



	public float scrollMultiper;
	public bool isDebug;
	private bool isShown;
	private bool isConsole;

	private float dragStep;
	private float scrollPos;

	private bool crossReachedX = false;
	private bool crossReachedY = false;
	
	private bool firstReachedX = false;
	private bool firstReachedY = false;
	
	private bool secondReachedX = false;
	private bool secondReachedY = false;

	[Header("Optional field - deafult controll mode")]
	public int activePanelIndex;

	public bool[] isThereScrollableView;

	private bool atLeastOneIsVisible = false;


	public PadController padC;

	// Use this for initialization
	void Start () {
		// Whatever padC holds in the inspector is replaced by the PadController on the object
		// named "ControllerObject".
		padC = GameObject.Find("ControllerObject").GetComponent<PadController>();

		isShown = false;

		//a jagged array isn't serialized: each category's buttons are the children of its panel
		if (buttons == null){
			buttons = new GameObject[categoriesPanels.Length][];
			for (int i = 0; i < categoriesPanels.Length; i++){
				// Children are taken in hierarchy order, so buttons[i][0] is the panel's first
				// child.
				buttons[i] = new GameObject[categoriesPanels[i].transform.childCount];
				int j = 0;
				foreach (Transform child in categoriesPanels[i].transform) buttons[i][j++] = child.gameObject;
			}
		}

		// Any reported joystick name turns on console mode and clears isDebug.
		if (Input.GetJoystickNames().Length > 0){
			isDebug = false;
			isConsole = true;
			//initial
			if (currentButton == null){
				// The active panel needs at least one child here, or the index is out of range.
				currentButton = buttons[activePanelIndex][0];
			}
			currentButton.SendMessage("OnHover",true,SendMessageOptions.DontRequireReceiver);
		}
		else{
			isConsole = false;
			if (Application.platform == RuntimePlatform.Android){
				// On Android without a joystick both flags end up false, so Update ignores all
				// input.
				isDebug = false;
			}
		}

	}

	void selectCategory(Direction dir){

		int prevActiveCatIndex = activePanelIndex;

		if (isActive){
			if (dir == Direction.up) { // up
				if (activePanelIndex>0){
					activePanelIndex--;
				}
			}
			else{ //down
				// With 3 categories and index 2, moving down leaves the index at 2, so no change
				// is reported and no message is sent.
				if (activePanelIndex<(categories.Length-1)){
					activePanelIndex++;
				}

			}
		}

		if (prevActiveCatIndex != activePanelIndex){
			Debug.Log("category changed");
			currentButton = buttons[activePanelIndex][0];

			// The category object receives OnClick as if it had been clicked.
			categories[activePanelIndex].SendMessage("OnClick");
		}
	}


	void sendMessageToAllChildren(string msg, GameObject reciever, bool param){
		foreach (Transform child in reciever.transform) {
			child.gameObject.SendMessage(msg,param,SendMessageOptions.DontRequireReceiver);
		}
	}

	void click(){
		// GetComponentsInChildren includes the button's own Transform, so the button and every
		// child it finds get OnClick.
		Transform[] children = currentButton.GetComponentsInChildren<Transform>();
		
		foreach(Transform trans in children){
			trans.gameObject.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
			
			
			
		}
	}

	// Update is called once per frame
	void Update () {
		if (isConsole || isDebug){
			// isActive is recomputed every frame from shop, so hiding the shop stops navigation at
			// once.
			if (shop.active){
				isActive = true;
			}
			else{
				isActive = false;
			}

			if (isActive){
				
				if (Input.GetKeyUp(KeyCode.LeftArrow)){
					selectCategory(Direction.up);
				}
				
				if (Input.GetKeyUp(KeyCode.RightArrow)){
					selectCategory(Direction.down);
				}

				// The D-pad acts like the arrow keys, and the else-if lets at most one D-pad
				// direction act per frame.
				if (padC.isPressed(ControllerButtons.DPadUp)){
					selectCategory(Direction.up);
				}

				else if (padC.isPressed(ControllerButtons.DPadDown)){
					selectCategory(Direction.down);
				}
				
				
				if (Input.GetKeyUp(KeyCode.Space)){
					click();
				}

				if (padC.isPressed(ControllerButtons.X)){
					click();
				}
				
			}
		}
	}
}
