/*
 * In the frame K goes down, renders the camera offscreen at resWidth by resHeight and writes the
 * result as a PNG into a screenshots folder under the application data path.
 */
using System;
using UnityEngine;

[Serializable]
public class hiResSnapshot : MonoBehaviour {

  public int resWidth;
  public int resHeight;

  public hiResSnapshot() {
    resWidth = 2048;
    resHeight = 1536;
  }

  public void LateUpdate() {
     if (Input.GetKeyDown("k")) {
         RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
         GetComponent<Camera>().targetTexture = rt;
         Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
         GetComponent<Camera>().Render();
         // ReadPixels reads the active render texture, so rt is made active only after the camera
         // has rendered into it. Both settings are then cleared so the camera draws to the screen
         // again.
         RenderTexture.active = rt;
         screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
         GetComponent<Camera>().targetTexture = null;
         RenderTexture.active = null;
         byte[] bytes = screenShot.EncodeToPNG();
         System.IO.File.WriteAllBytes(ScreenShotName(resWidth, resHeight), bytes);
         Destroy(rt);
         Destroy(screenShot);
     }
  }

  /// <summary>
  /// Example: 2048 by 1536 gives screen_2048x1536_ followed by the local time to the second.
  /// </summary>
  public string ScreenShotName(int width, int height) {
     return String.Format("{0}/screenshots/screen_{1}x{2}_{3}.png",
                          Application.dataPath,
                          width, height,
                          System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
  }
}
