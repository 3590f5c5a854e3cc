using UnityEngine;

/// <summary>
/// Drives Google+ sharing through a native activity class. publish branches on sharingMode: 0
/// shares a referral link, 1 the score, 2 a picture.
/// </summary>
public class GPlusManager : MonoBehaviour {

	// share text
	string message;
	// share url
	public string url;

	public string displayName;

	public int sharingMode;

	public string refLink;
	public string normLink;
	public string picLink;

	public string score;

	public string picture;
	public string linkToImg;
	public takePic take;

	public string publishID;


	public void setSharingMode(int i){
		sharingMode = i;
	}

	/// <summary>
	/// Mode 2 picks a message and hands take.screenshot to GetPic on this object. The other modes
	/// start the native activity with a scene object name.
	/// </summary>
	public void Init(){
		if (sharingMode == 2){
			//set share text
			int k = Random.Range(0,3);
			if (k == 0){
				message = "Just played Voxel Rush. Awesome! Check it out. #voxelrush";
			}
			else if (k == 1){
				message = "Wow! Rush indeed! A must-play game! #voxelrush";
			}
			else {
				message = "Had loads of fun playing this! Awesome game! #voxelrush";
			}
			// linkToImg must already have been received through recieveLinkToPic, or url is left
			// without a link.
			url = linkToImg;
			gameObject.SendMessage("GetPic",take.screenshot);
			
		}
		else if (sharingMode == 1){

			// GameObject.Find skips inactive objects, so this object must be active in the scene,
			// or this line throws.
			GameObject.Find("uruchamiaczSharowania").GetComponent<gplusinit>().mode = "gunwo";
			AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
			manager.CallStatic("createGooglePlusActivity","uruchamiaczSharowania");
		}
		else{
			Debug.Log("G+ login started");
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
			manager.CallStatic("createGooglePlusActivity","gPlusSocialListener");

		}

	}



	
	//this event listener is sent by the native android activity the connection is initiated
	//after the connection has finished, we should check if the app requires an 
	public void onConnectionCallback(string msg){
		Debug.Log("onConnectionCallback:" + msg);
	}
	
	
	//this event listener is sent by the android OS by the native activity after querying
	//the google+ library for the user info for the currently logged on users.
	//This message will be send only once when the data is receieved.
	// The userId param, uniquely identifies the person
	// the displayName param refers to First Name + LAST Name
	// The publicProfileUrl param is used to open the Users Google+ Page
	// the image url is the public url of the users google plus avatar which can be read and used to download a picture.
	public void getGooglePlusUserInfo(string msg){
		// The forwarded name differs by one letter from this method, so the message does not come
		// back here. In mode 1 the data is dropped.
		if (sharingMode != 1) {
			Debug.Log("getGooglePlusUserInfo:"+ msg); 
			gameObject.SendMessage("getGooglePlusUserInf",msg);
		}
	}
	
	

	//there can be users that the logged on user can see but not the app, so we need to insure those users
	//have joined the app before offering sharing
	public void getGooglePlusProfilesCallback(string msg){
		if (sharingMode != 1) {
			Debug.Log("getGooglePlusProfilesCallbac:"+ msg); 
			// Same rule as above: the forwarded name differs by one letter, and mode 1 drops it.
			gameObject.SendMessage("getGooglePlusProfilesCallbac",msg);
		}
	}

	// get passed in user info. already passed in getGooglePlusUserInfo
	public void recieveDisplayName(string msg){
		displayName = msg;
	}

	public void recieveLinkToPic(string msg){
		linkToImg = msg;
	}

	public void getPoints(string msg){
		// Kept as the received string and inserted verbatim into the score message.
		score = msg;
	}

	/// <summary>
	/// id is used only in mode 0; mode 1 passes null user data.
	/// </summary>
	public void publish(string id){
		// Create Google Plus Activity
		AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
		AndroidJavaObject activity = manager.CallStatic<AndroidJavaObject>("getGooglePlusActivity");

		// Message - random

		if (sharingMode == 0){
			int k = Random.Range(0,3);
			if (k == 0){
				message = "Just played Voxel Rush. Awesome! Check it out. #voxelrush";
			}
			else if (k == 1){
				message = "Wow! Rush indeed! A must-play game! #voxelrush";
				
			}
			else {
				message = "Had loads of fun playing this! Awesome game! #voxelrush";
			}		
			url = refLink;
			// Referral url is refLink + device id + campaign parameter, the same layout
			// sharingIntent uses.
			url += SystemInfo.deviceUniqueIdentifier;
			url += "&c=YOUR_CAMPAIGN_ID";
			activity.Call("shareOnGooglePlus",id, displayName, message, url,"text/plain");
	
		}
		else if (sharingMode == 1){
			// Message - score
			message = "Just scored "+score+" points in Voxel Rush. Can you beat me? #voxelrush";
			url = normLink;
			activity.Call("shareOnGooglePlus",null, null, message, url,"text/plain");
		}
		else if (sharingMode == 2){
			//set share text
			int k = Random.Range(0,3);
			if (k == 0){
				message = "Just played Voxel Rush. Awesome! Check it out. #voxelrush";
			}
			else if (k == 1){
				message = "Wow! Rush indeed! A must-play game! #voxelrush";
			}
			else {
				message = "Had loads of fun playing this! Awesome game! #voxelrush";
			}
			// Mode 2 does not set url here, so the value from the last Init or PublishPic stays in
			// use.
			gameObject.SendMessage("GetPic",take.screenshot);
			
		}



	}
	//opens the Android share dialog allowing the user to send a pic to circles
	public void PublishPic(){
		url = linkToImg;
		GameObject.Find("uruchamiaczSharowania").GetComponent<gplusinit>().mode = "ss";
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
		manager.CallStatic("createGooglePlusActivity","uruchamiaczSharowania");
	}
	//opens the Android share dialog allowing the user to send a score to circles
	public void PublishScore(){
		AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
		AndroidJavaObject activity = manager.CallStatic<AndroidJavaObject>("getGooglePlusActivity");
		message = "Just scored "+score+" points in Voxel Rush. Can you beat me? #voxelrush";
		url = normLink;
		activity.Call("shareOnGooglePlus",null, null, message, url,"text/plain");
	}
	/// <summary>
	/// Shares whatever message and url are currently stored, as image/jpeg, so one of the setters
	/// above must run first.
	/// </summary>
	public void Publikuj(){
		AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
		AndroidJavaObject activity = manager.CallStatic<AndroidJavaObject>("getGooglePlusActivity");
		activity.Call("shareOnGooglePlus",null, null, message, url,"image/jpeg");
	}

	public void ShowPlusOne(Vector2 vector){
		AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
		// The first argument is 1 to show and 0 to hide, as HidePlusOne uses. Coordinates are
		// truncated to int.
		manager.CallStatic("showGPlusOneButton", 1, (int)vector.x, (int)vector.y);
	}

	public void HidePlusOne(){
		AndroidJavaClass manager = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
		manager.CallStatic("showGPlusOneButton", 0, 0, 0);
	}

}
