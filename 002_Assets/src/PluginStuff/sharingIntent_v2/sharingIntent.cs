/*
 * Shares game content through Android's ACTION_SEND intent when the attached UI object receives
 * OnClick, with the payload chosen by the inspector-set mode; on any other platform it only logs.
 * Picture mode attaches the image at filePath as a JPEG stream and shows a chooser. Text-only,
 * invitation and recruit modes send plain text straight to startActivity, and the last two append
 * refLink, the device identifier and a campaign query. Score mode hands off to a coroutine that
 * captures the screen after rendering, writes a PNG to persistent storage and shares it with text
 * that carries the score. The private setText and setScore, reachable through SendMessage, update
 * text and score ahead of a click.
 */
using UnityEngine;
using System.Collections;
using System;

public class sharingIntent : MonoBehaviour {
	/// <summary>
	/// Each value selects one branch of OnClick.
	/// </summary>
	public enum sharingMode {
		textOnly,
		picture,
		invitation,
		recruit,
		score
	};
	//set this var in editor to decide how to share
	public sharingMode mode;
	// set this var in editor
	public string filePath;
	/// <summary>
	/// When false, log writes nothing.
	/// </summary>
	public bool debugMode;
	/// <summary>
	/// Replaces the &lt;score&gt; token in justScoredText when score mode shares; setScore writes
	/// it.
	/// </summary>
	public int score;

	// texty
	public string text = "Had loads of fun playing this! Awesome game!";
	public string justScoredText = "Just scored <score> points in Voxel Rush! Can you beat me?";
	public string recruitMsg = "Your help needed in Platform Wars!\nI'm playing Voxel Rush and racing for the Droid Army against iOS players.\nJoin me!";

	// links
	public string shareLink = "http://share.example/voxelrush";
	/// <summary>
	/// The device identifier is appended directly after this string, so it must end where that
	/// value belongs.
	/// </summary>
	public string refLink = "http://prod.dataspin.io/iu.php?a=YOUR_APP_ID%26d=";


	/// <summary>
	/// Every branch builds a fresh Intent and fetches the current Unity activity, so no Java
	/// objects are kept between clicks.
	/// </summary>
	void OnClick()
	{
		
		if (Application.platform == RuntimePlatform.Android){
			log("platform verified!");
			if (mode == sharingMode.picture){
				log("sharing pic & text");
				
				// Intent Class
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = 
					new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",intentClass.GetStatic<string>("ACTION_SEND"));
				
				
				// URI class - to pass our attachment to intent
				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				AndroidJavaObject uriObject =
					uriClass.CallStatic<AndroidJavaObject>("parse","file://"+filePath);

				// add the attachment itself
				
				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_STREAM"),
					uriObject);

				// also pass some text to the sharing site
				intentObject.Call<AndroidJavaObject>(
                    "putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT")
                                           ,text+" #voxelrush");

				
				// set intent type
				intentObject.Call<AndroidJavaObject>("setType","image/jpeg");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				// UnityPlayer.currentActivity supplies the Android context that startActivity is
				// called on.
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				
				// show intent panel
				AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share this awesome picture!");
				// Only this branch wraps the intent in createChooser, so the picker with this
				// title is always shown; the text branches start the intent directly.
				currentActivity.Call("startActivity", jChooser);
			} 
			else if (mode == sharingMode.textOnly){
				// Intent Class
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = 
					new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",intentClass.GetStatic<string>("ACTION_SEND"));

				

				// also pass some text to the sharing site
				intentObject.Call<AndroidJavaObject>(
                    "putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT")
                                           ,text+" #voxelrush");

				
				// set intent type
				intentObject.Call<AndroidJavaObject>("setType","text/plain");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				
				// show intent panel

				currentActivity.Call("startActivity", intentObject);
			}
			else if (mode == sharingMode.invitation){
				// generate txt
				string inviteLink = refLink;
				// The identifier goes on the link so the shared URL is tied to the sharing device.
				inviteLink+= SystemInfo.deviceUniqueIdentifier;
				inviteLink+="&c=YOUR_CAMPAIGN_ID";

				// Intent Class
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = 
					new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",intentClass.GetStatic<string>("ACTION_SEND"));

				
				// add an invite text

				intentObject.Call<AndroidJavaObject>(
                    "putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT")
                                           ,text+" #voxelrush\n"+inviteLink);
				
				// Apps that use a subject line, such as mail clients, take it from EXTRA_SUBJECT.
				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_SUBJECT"),
					"Awesome racer - Voxel Rush");

				
				// set intent type
				intentObject.Call<AndroidJavaObject>("setType","text/plain");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");			
				// show intent activity

				currentActivity.Call("startActivity", intentObject);

				

			}
			else if (mode == sharingMode.recruit){
				// generate txt
				string inviteLink = refLink;
				inviteLink+= SystemInfo.deviceUniqueIdentifier;
				// Matches the invitation link except for the extra p parameter.
				inviteLink+="&c=YOUR_CAMPAIGN_ID&p=a";

				// Intent Class
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = 
					new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",intentClass.GetStatic<string>("ACTION_SEND"));
				
				
				// add an invite text
				
				intentObject.Call<AndroidJavaObject>(
                    "putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT")
                                           ,recruitMsg+" #voxelrush\n"+inviteLink);
				
				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_SUBJECT"),
					"Join the racing war against iOS!");
				
				
				// set intent type
				intentObject.Call<AndroidJavaObject>("setType","text/plain");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");			
				// show intent activity
				
				currentActivity.Call("startActivity", intentObject);
			}
			else if (mode == sharingMode.score){
				// Capture has to wait for the end of the frame, so this mode runs as a coroutine
				// rather than inline.
				StartCoroutine(takePictureAndShare());
			}
		}
		else{
			log("Unsupported platform!");
		}
	}


	IEnumerator takePictureAndShare(){
		// The texture is sized to the screen at the moment of the click.
		Texture2D screenshot = new Texture2D(Screen.width, Screen.height);
		// Waiting until rendering finishes makes ReadPixels copy the completed frame rather than a
		// partly drawn one.
		yield return new WaitForEndOfFrame();
		screenshot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		screenshot.Apply();
		
		byte[] bytes = screenshot.EncodeToPNG();
		// Only the PNG bytes are needed from here on, so the texture is destroyed at once to free
		// its memory.
		Destroy(screenshot);
		// The name carries the time down to the second, so two captures in the same second write
		// to the same file.
		string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png"); 
		System.IO.File.WriteAllBytes(destination, bytes);
		
		// Intent Class
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = 
			new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>(
			"setAction",intentClass.GetStatic<string>("ACTION_SEND"));
		
		
		// URI class - to pass our attachment to intent
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject =
			uriClass.CallStatic<AndroidJavaObject>("parse","file://"+destination);
		
		// add the attachment itself
		
		intentObject.Call<AndroidJavaObject>(
			"putExtra",
			intentClass.GetStatic<string>("EXTRA_STREAM"),
			uriObject);
		
		// also pass some text to the sharing site
		
		intentObject.Call<AndroidJavaObject>(
            "putExtra",
            intentClass.GetStatic<string>("EXTRA_TEXT")
                                   ,justScoredText.Replace("<score>",score.ToString())+" #voxelrush\n"+shareLink);
		
		
		// set intent type
		intentObject.Call<AndroidJavaObject>("setType","image/png");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// As in picture mode, the intent is started without a chooser here.
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		// show intent panel
		currentActivity.Call("startActivity", intentObject);
	}

	void setText(string t){
		text = t;
	}

	void setScore(int s){
		score = s;
	}

	/// <summary>
	/// The "sharing: " prefix marks these lines in the Unity log.
	/// </summary>
	void log(string msg){
		if (debugMode) Debug.Log("sharing: "+msg);
	}

}
