/*
 * When Space is pressed, renders the attached camera into an offscreen square texture res by res
 * pixels in size (4096 by default). The result is saved as a PNG under the persistent data path,
 * and both temporary textures are then destroyed.
 */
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

 public void Take()
 {
  this.rt = new RenderTexture(this.res, this.res, 24);
  this.GetComponent<Camera>().targetTexture = this.rt;
  this.screenShot = new Texture2D(this.res, this.res, TextureFormat.RGB24, false);
  this.GetComponent<Camera>().Render();
  // ReadPixels copies from whichever render texture is active, so rt is made active after the
  // camera has rendered into it. Both the camera target and the active texture are then reset to
  // null so normal screen rendering resumes.
  RenderTexture.active = this.rt;
  this.screenShot.ReadPixels(new Rect(0, 0, this.res, this.res), 0, 0);
  this.GetComponent<Camera>().targetTexture = null;
  RenderTexture.active = null;
  string name = String.Format("{0}/screen_{1}x{1}_{2}.png", Application.persistentDataPath, this.res, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
  System.IO.File.WriteAllBytes(name, this.screenShot.EncodeToPNG());
  Debug.Log("screenshot: " + name);
  UnityEngine.Object.Destroy(this.rt);
  UnityEngine.Object.Destroy(this.screenShot);
 }
}
