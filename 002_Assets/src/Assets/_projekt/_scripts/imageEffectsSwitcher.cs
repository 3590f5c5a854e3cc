/*
 * Each method flips the enabled flag of one image-effect component on this GameObject, so repeated
 * calls switch it on and off. That component must be present.
 */
using UnityEngine;

public class imageEffectsSwitcher : MonoBehaviour {

	void MotionBlur() {
		if(gameObject.GetComponent<MotionBlur>().enabled) {
			gameObject.GetComponent<MotionBlur>().enabled = false;
		}
		else {
			gameObject.GetComponent<MotionBlur>().enabled = true;
		}
	}

	void FastBloom() {
		if(gameObject.GetComponent<FastBloom>().enabled) {
			gameObject.GetComponent<FastBloom>().enabled = false;
		}
		else {
			gameObject.GetComponent<FastBloom>().enabled = true;
		}
	}

	void Bloom() {
		if(gameObject.GetComponent<Bloom>().enabled) {
			gameObject.GetComponent<Bloom>().enabled = false;
		}
		else {
			gameObject.GetComponent<Bloom>().enabled = true;
		}
	}
}
