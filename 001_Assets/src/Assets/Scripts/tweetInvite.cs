/*
 * On click, posts the configured message with the device id appended as a Twitter status update.
 */
using UnityEngine;

[System.Serializable]
public class tweetInvite : MonoBehaviour
{
	public string message;

	public void OnClick()
	{
		string message = (this.message + SystemInfo.deviceUniqueIdentifier);
		TwitterAndroid.postStatusUpdate(message);
	}

	public void Main()
	{
	}
}
