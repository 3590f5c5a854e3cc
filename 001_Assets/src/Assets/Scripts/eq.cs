using System;
using UnityEngine;

[Serializable]
public partial class eq : MonoBehaviour
{
 private Texture2D screenShot;

 private RenderTexture rt;

 public int res;

 public eq() {
  this.res = 4096;
 }

 public void Update()
 {
  if (Input.GetKeyDown(KeyCode.Space))
  {
   this.Take();
  }
 }
}
