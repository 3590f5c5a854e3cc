/*
 * Samples this cube every refreshRate seconds. A sample counts when the renderer is visible,
 * Game_Camera is within 250 units and a ray toward the camera hits nothing. Each counted sample
 * sends addTime, and the first also sends addCube.
 */
using UnityEngine;
using System.Collections;

public class nvidiaVisibilityChecker : MonoBehaviour {
	public GameObject playerCam;
	Renderer myRenderer;
	Transform myTransform;
	Transform playerTransform;
	float distance;
	bool isReported;
	public float refreshRate;

	void Start () {
		playerCam = GameObject.Find("Game_Camera");
		if(playerCam != null) {
			playerTransform = playerCam.transform;
		}
		myRenderer = renderer;
		myRenderer.material.color = new Color(1,1,1,1);
		myTransform = transform;
		StartCoroutine("VisibilityCheck");
	}

	IEnumerator VisibilityCheck () {
		while(true) {
			if(myRenderer.isVisible) {
				distance = Vector3.Distance(myTransform.position, playerTransform.position);
				if(distance < 250) {
					bool isObstructed = Physics.Raycast(myTransform.position, playerTransform.position - myTransform.position, distance);
					if(!isObstructed) {

						// Time is approximate: refreshRate 0.5 over six counted samples reports
						// 3.0 s.
						playerCam.SendMessage("addTime", refreshRate);
						if(!isReported) {				
							isReported = true;
							playerCam.SendMessage("addCube");
						}
					}
				}
			}
			yield return new WaitForSeconds(refreshRate);
		}

	}
}
