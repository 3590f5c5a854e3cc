/*
 * When the connection callback arrives, tells the gPlusSocialListener object to run Publikuj in
 * mode "ss" and PublishScore in any other mode.
 */
using UnityEngine;

public class gplusinit : MonoBehaviour {

	public string mode; //ss or score

	public void onConnectionCallback (string msg) {
		if(mode == "ss") {
			GameObject.Find("gPlusSocialListener").SendMessage("Publikuj");
		}
		else {
			GameObject.Find("gPlusSocialListener").SendMessage("PublishScore");
		}

	}
}
