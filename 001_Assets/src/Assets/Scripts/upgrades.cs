/*
 * On click, adds mainSteering.czas to the time_played preference, opens the shop and re-renders
 * labels. It then fades the camera to full over two seconds and silences the camera audio. After
 * the fade it stops that audio, enables and fades in the shop's main panel, and calls
 * store_handler.NoElo.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class upgrades : MonoBehaviour
{
 public mainSteering mainSteering;

 public GameObject shop;

 public GameObject shopMainPanel;

 public store_handler store_handler;

 public upgrades() {
 }

 public IEnumerator OnClick()
 {
  // The sum is cast to int, which drops any fractional part of czas.
  PlayerPrefs.SetInt("time_played", (int)(PlayerPrefs.GetInt("time_played")+this.mainSteering.czas));
  NGUITools.SetActive(this.shop, true);
  yield return new WaitForSeconds(0.1f);
  labels.Render();
  MonoBehaviour.print("aktywuje");
  ((AudioSource)this.mainSteering.audio_camera.GetComponent(typeof(AudioSource))).pitch = 0f;
  iTween.CameraFadeAdd();
  iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "ignoretimescale", true));
  // Waits slightly longer than the two-second fade before showing the panel.
  yield return new WaitForSeconds(2.25f);
  ((AudioSource)this.mainSteering.audio_camera.GetComponent(typeof(AudioSource))).pitch = 0;
  ((AudioSource)this.mainSteering.audio_camera.GetComponent(typeof(AudioSource))).Stop();
  ((UIPanel)this.shopMainPanel.GetComponent(typeof(UIPanel))).enabled = true;
  TweenAlpha.Begin(this.shopMainPanel, 1f, 1f);
  this.store_handler.NoElo();
 }
}
