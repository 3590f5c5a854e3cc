/*
 * Both methods have empty bodies, so clicking this object does nothing.
 */
using UnityEngine;

public class fbAppRequest : MonoBehaviour {

	void LogCallback() {

	}

	void OnClick() {
	}
}
