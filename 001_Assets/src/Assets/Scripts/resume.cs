/*
 * On click, runs mainSteering's Resume coroutine hosted by this button, so it stops if this object
 * is disabled or destroyed.
 */
using UnityEngine;
[System.Serializable]
public class resume : MonoBehaviour
{
	public mainSteering mainSteering;
public virtual void OnClick() {
		StartCoroutine(this.mainSteering.Resume());
	}
	public virtual void Main() {}
}
