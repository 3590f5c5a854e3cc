/*
 * Logs a message on each Google Play Games sign-in success, subscribing only while enabled.
 */
using UnityEngine;

public class signStatus : MonoBehaviour {

	void OnEnable(){
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
	}

	void OnDisable(){
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
	}

	void authenticationSucceededEvent(string param){
        Debug.Log("auth udany");
    }

}
