/*
 * After 1.2 seconds, reads the 3d_module flag. When it is 1, the left camera takes the left half
 * of the screen and the right camera is enabled; otherwise the left camera fills the screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stereoscopicSwicther : MonoBehaviour
{
	public Camera leftEye;
	public Camera rightEye;

	public IEnumerator Sztarte()
	{
		yield return new WaitForSeconds(1.2f);
		bool trojwymiar = CryptoPlayerPrefs.GetInt("3d_module") == 1;
		leftEye.rect = trojwymiar ? new Rect(0, 0, 0.5f, 1) : new Rect(0, 0, 1, 1);
		rightEye.enabled = trojwymiar;
	}

	public void Main()
	{
	}
}
