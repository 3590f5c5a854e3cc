/*
 * Each frame, turns device tilt into a throttle angle and shows it on a label and a circular fill.
 */
using UnityEngine;

[System.Serializable]
public class tutorialThrottle : MonoBehaviour
{
	public float angle;
	public UILabel throttle_value;
	public UISprite throttle_circle;
	public mainSteering mainSteering;

	public void Update()
	{
		// Tilt is taken from the accelerometer's y and z axes in degrees. Its absolute value minus
		// the calibration is clamped to ±15, and this maps to a fill from 0 to 1; for example, 0°
		// gives 0.5.
		angle = (Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * -1 * Mathf.Rad2Deg);
		angle = (float)(Mathf.Abs(angle) - this.mainSteering.calibration);
		angle = Mathf.Clamp(angle, -15f, 15f);
		throttle_value.text = angle.ToString("f2");
		throttle_circle.fillAmount = Mathf.Lerp(throttle_circle.fillAmount, ((angle + 15f) / 30), (Time.deltaTime * 2f));
	}

	public void Main()
	{
	}
}
