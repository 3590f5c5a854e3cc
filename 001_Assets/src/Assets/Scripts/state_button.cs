/*
 * On click, asks the store handler to refresh with this button's state.
 */
using UnityEngine;

[System.Serializable]
public class state_button : MonoBehaviour {

	public store_handler store_handler;
	public int state;
	public void OnClick () {
				store_handler.Refresh (state);
		}
}
