/*
 * Builds an invitation link from the configured link, the device id and two extra query parts,
 * then opens a prefilled mail draft that contains it.
 */
using UnityEngine;

[System.Serializable]
public class recruitMail : MonoBehaviour
{
	public string link;
	public string message;

	public void OnClick()
	{
		Debug.Log("Lets invite someone!");
		string link = this.link;
		link = (link + SystemInfo.deviceUniqueIdentifier);
		// %26 is a URL-encoded ampersand. These parts therefore stay inside the link text instead
		// of being read as separate parameters of the mailto URL.
		link = (link + "%26c=95842510");
		link = (link + "%26p=a");
		Debug.Log((("mailto:" + "pick@yourfriend.com" + "?subject=" + "Join%20the%20ultimate%20racing%20war%20against%20iGamers!" + "&body=" + "Hi%2c%0a%0aYour%20help%20needed%20in%20Platform%20Wars!%0aI'm%20playing%20Voxel%20Rush%20and%20I%20race%20for%20the%20Droid%20Army%20against%20iOS%20players.%0aJoin%20me!%0a" + link)));
		Application.OpenURL((("mailto:" + "pick@yourfriend.com" + "?subject=" + "Get%20Voxel%20Rush,%20awesome%203D%20racer!" + "&body=" + "Hi%2c%0a%0aYour%20help%20needed%20in%20Platform%20Wars!%0aI'm%20playing%20Voxel%20Rush%20and%20I%20race%20for%20the%20Droid%20Army%20against%20iOS%20players.%0aJoin%20me!%0a" + link)));
	}

	public void Main()
	{
	}
}
