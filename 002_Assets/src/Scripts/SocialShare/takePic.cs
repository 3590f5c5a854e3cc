using System.Collections;
using UnityEngine;

// Takes the screenshot the share buttons use: on a click it reads the screen at the end of the frame into screenshot
// and its PNG bytes (handed to gPlusPostImage too), and shows it on the share panel (mainSteering.pic(1) lets Back close
// that panel).
public class takePic : MonoBehaviour
{
	public Texture2D screenshot;
	public byte[] bytes;
	public UITexture preview;
	public GameObject sharePicPanel;
	public mainSteering mainSteering;
	public gPlusPostImage postImage;

	public IEnumerator OnClick()
	{
		// ReadPixels has to wait for the end of the frame, when the frame is fully drawn.
		yield return new WaitForEndOfFrame();
		// The previous screenshot is destroyed so that repeated clicks do not pile up textures.
		if (screenshot != null) Destroy(screenshot);
		screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		// Apply comes before the PNG and the preview, so both get the pixels just read.
		screenshot.Apply();
		bytes = screenshot.EncodeToPNG();
		postImage.bytes = bytes;
		preview.mainTexture = screenshot;
		NGUITools.SetActive(sharePicPanel, true);
		sharePicPanel.GetComponent<UIPanel>().enabled = true;
		sharePicPanel.GetComponent<UIPanel>().alpha = 1;
		mainSteering.pic(1);
	}
}
