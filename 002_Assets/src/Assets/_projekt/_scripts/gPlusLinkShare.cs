/*
 * Share button that sends a message and a link, chosen by typ, to a Java activity's share method.
 * The score type fills the message's placeholder with the score set through setScore and links the
 * store page. The invite and recruit types each use their own message with the invite link.
 */
using UnityEngine;

public class gPlusLinkShare : MonoBehaviour {
	public Type typ;
	public enum Type {score, invite, recruit};
	public string shareScoreMsg;
	public string inviteMsg;
	public string recruitMsg;
	public string inviteLink;
	public string storeLink;
	public int score;
	
	public string message = string.Empty;
	public string url = string.Empty;
    
    void Start () {
    	// Appends the device's unique identifier and two fixed query parameters, so the inspector
    	// value must end where an identifier can follow.
    	inviteLink += SystemInfo.deviceUniqueIdentifier;
    	inviteLink += "&c=95842510";
    	inviteLink += "&p=a";
    }
    
    void OnClick () {
    	switch(typ) {
    		case Type.score:
    			message = shareScoreMsg.Replace("<score>", score.ToString());
    			url = storeLink;
    			break;
    		case Type.invite:
    			message = inviteMsg;
    			url = inviteLink;
    			break;
    		case Type.recruit:
    			message = recruitMsg;
    			url = inviteLink;
    			break;
    	}
    	
	    Debug.Log("Login phase. (1/2) msg: " + message + ", url: " + url);
	    // Android only, since AndroidJavaClass needs the Android player.
	    AndroidJavaClass activityClass = new AndroidJavaClass( "com.bririnia.pl.GooglePlusActivity" );
        AndroidJavaObject activity = activityClass.CallStatic<AndroidJavaObject>("getGooglePlusActivity");
        activity.Call("shareOnGooglePlus", new object[] {null, null, message, url, "text/plain"});
    }
    
    void setScore(int s) {
    	score = s;
    }
}
