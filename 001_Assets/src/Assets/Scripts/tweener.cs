/*
 * Enables the panel, snaps it to a fixed rotation, then fades it in while rotating toward the to
 * value over four seconds. The fade-out starts at two seconds and the panel is disabled at three,
 * before the rotation finishes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tweener : MonoBehaviour
{
	public Vector3 to;

	public IEnumerator Tweenuj()
	{
		((UIPanel)(gameObject.GetComponent(typeof(UIPanel)))).enabled = true;
		transform.rotation = Quaternion.Euler(19f, 340f, 355f);
		TweenAlpha.Begin(gameObject, 1f, 1f);
		iTween.RotateTo(gameObject, iTween.Hash("time", 4, "rotation", to, "easetype", "linear"));
		yield return new WaitForSeconds(2f);
		TweenAlpha.Begin(gameObject, 1f, 0f);
		yield return new WaitForSeconds(1f);
		((UIPanel)(gameObject.GetComponent(typeof(UIPanel)))).enabled = false;
	}

	public void Main()
	{
	}
}
