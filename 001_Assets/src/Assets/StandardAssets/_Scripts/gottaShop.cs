/*
 * Opens the shop from a click as a coroutine. It adds the run's time to the saved total, activates
 * the shop, silences the camera audio and fades the camera to black. It then stops that audio,
 * fades the shop panel in and hands over to store_handler.
 */
using System;
using Boo.Lang;

[Serializable]
public class gottaShop : UnityEngine.MonoBehaviour
{
	public mainSteering mainSteering;
	public UnityEngine.GameObject shop;
	public UnityEngine.GameObject shopMainPanel;
	public store_handler store_handler;

	public gottaShop() {}

        public System.Collections.IEnumerator OnClick()
        {
		// Adds mainSteering.czas to the stored time_played total, truncated to a whole number.
		UnityEngine.PlayerPrefs.SetInt("time_played", (int)(UnityEngine.PlayerPrefs.GetInt("time_played") + this.mainSteering.czas));
		NGUITools.SetActive(this.shop, true);
		yield return new UnityEngine.WaitForSeconds(0.05f);
		labels.Render();
		((UnityEngine.AudioSource)this.mainSteering.audio_camera.GetComponent(typeof(UnityEngine.AudioSource))).pitch = 0f;
		iTween.CameraFadeAdd();
		Hash a = new Hash();
		a["amount"] = 1;
		a["time"] = 1;
		// Keeps the one-second camera fade running even when the time scale is zero.
		a["ignoretimescale"] = true;
		iTween.CameraFadeTo(a);
		yield return new UnityEngine.WaitForSeconds(1.5f);
		((UnityEngine.AudioSource)this.mainSteering.audio_camera.GetComponent(typeof(UnityEngine.AudioSource))).pitch = 0f;
		((UnityEngine.AudioSource)this.mainSteering.audio_camera.GetComponent(typeof(UnityEngine.AudioSource))).Stop();

		((UIPanel)this.shopMainPanel.GetComponent(typeof(UIPanel))).enabled = true;
		TweenAlpha.Begin(this.shopMainPanel, 1, 1);
		this.store_handler.GottaShoppin();
	} //onclick

        public void Main()
        {}


} //class
