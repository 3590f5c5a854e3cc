/*
 * While enabled, every 2 × freq seconds the object fades in over freq seconds and then back out
 * over freq. OnEnable cancels any earlier schedule first, so re-enabling does not stack repeats.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class labelzmiana : MonoBehaviour
{
 public float freq;

 public labelzmiana() {
 }

 public void OnEnable()
 {
  this.CancelInvoke("gunwo");
  this.InvokeRepeating("gunwo", this.freq * 2, this.freq * 2);
 }

 public void gunwo()
 {
  StartCoroutine(iksde());
 }

 public IEnumerator iksde()
 {
  TweenAlpha.Begin(base.gameObject, this.freq, 1f);
  yield return new WaitForSeconds(this.freq);
  TweenAlpha.Begin(base.gameObject, this.freq, 0f);
 }
}
