/*
 * Builds a link from the configured link plus the device id and opens a prefilled mail draft that
 * contains it.
 */
using UnityEngine;

[System.Serializable]
public class socialShare : MonoBehaviour
{
	public string link;
	public string message;

	public void OnClick()
	{
		Debug.Log("Lets invite someone!");
		string link = this.link;
		link = (link + SystemInfo.deviceUniqueIdentifier);
		link = (link + "&c=95842510");
		// Escapes the whole link, including its & separator, so it stays one piece inside the
		// mailto body parameter.
		link = WWW.EscapeURL(link);
		Debug.Log((("mailto:" + "pick@yourfriend.com" + "?subject=" + "Voxel%20Rush!" + "&body=" + "Just%20played%20Voxel%20Rush.%20Awesome%20game!%20Check%20it%20out!\n" + link)));
		Application.OpenURL((("mailto:" + "pick@yourfriend.com" + "?subject=" + "Get%20Voxel%20Rush,%20awesome%203D%20racer!" + "&body=" + "Just%20played%20Voxel%20Rush.%20Awesome%20game!%20Check%20it%20out!\n" + "%20" + link)));
	}

	public void Main()
	{
	}
}
