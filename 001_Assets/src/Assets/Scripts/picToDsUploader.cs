/*
 * Uploads the texture shown in ramka as a JPEG and reports progress on statusLabel. OnClick shows
 * panel_c, yields frame by frame until the encoder is done, and posts the base64 image in a form.
 * It then hides the panel after a short real-time pause. On an OK reply, it also sends the
 * returned link to openFBDialog on this object. WaitInTimescaleZero measures wall-clock time, so
 * these pauses still end while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class picToDsUploader : MonoBehaviour
{
	public GameObject panel_c;
	public UILabel statusLabel;
	public UITexture ramka;

	public IEnumerator OnClick()
	{
		Texture2D screenshot = (Texture2D)ramka.mainTexture;
		((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).enabled = true;
		((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).alpha = 1f;
		statusLabel.text = "Uploading...";
		Texture2D texture = screenshot;
		// Quality is 80. Encoding is not finished on return, so the loop below waits one frame at
		// a time until isDone is true.
		JPGEncoder encoder = new JPGEncoder(texture, 80f);
		while (!(encoder.isDone))
		{
			yield return null;
		}
		byte[] bytes = encoder.GetBytes();
		string bytesS = System.Convert.ToBase64String(bytes);
		string url = "http://uploads.example/store_picture.php";
		WWWForm form = new WWWForm();
		form.AddField("bd", bytesS);
		// Joins a random number below 10,000,000 and the device id with an underscore, for example
		// 42_ followed by the id.
		form.AddField("un", (Random.Range(0, 10000000) + "_" + SystemInfo.deviceUniqueIdentifier));
		form.AddField("e", "jpg");
		form.AddField("c", "YOUR_UPLOAD_KEY");
		WWW w = new WWW(url, form);
		yield return w;
		if (!(string.IsNullOrEmpty(w.error)))
		{
			print(w.error);
			statusLabel.text = "fail!";
			yield return StartCoroutine(WaitInTimescaleZero(2f));
			((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).enabled = false;
			((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).alpha = 0f;
		}
		else
		{
			print(w.text);
			json response = json.fromString(w.text);
			if (response.getString("result") == "OK")
			{
				string linkToImg = response.getString("link");
				statusLabel.text = "Uploaded!";
				yield return StartCoroutine(WaitInTimescaleZero(1f));
				((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).enabled = false;
				((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).alpha = 0f;
				gameObject.SendMessage("openFBDialog", linkToImg);
			}
			else
			{
				statusLabel.text = "fail!";
				yield return StartCoroutine(WaitInTimescaleZero(2f));
				((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).enabled = false;
				((UIPanel)(panel_c.GetComponent(typeof(UIPanel)))).alpha = 0f;
			}
		}
	}

	/// <summary>
	/// Compares against DateTime.Now instead of using WaitForSeconds, which scales with
	/// Time.timeScale. A 2-second wait here therefore still ends while the game is paused.
	/// </summary>
	public IEnumerator WaitInTimescaleZero(float time)
	{
		System.DateTime timeToShowNextElement = System.DateTime.Now.AddSeconds(time);
		while ((System.DateTime.Now < timeToShowNextElement))
		{
			yield return null;
		}
	}

	public void Main()
	{
	}
}
