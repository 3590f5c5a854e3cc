using UnityEngine;

public class signStatus : MonoBehaviour {

	void authenticationSucceededEvent(string param){
        Debug.Log("auth udany");
    }

}
