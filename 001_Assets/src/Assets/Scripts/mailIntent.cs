/// <summary>
/// Opens a mailto help request whose body is pre-escaped text plus player details: the Play Games
/// name and ID when signed in, otherwise the device identifier, with the app version set in the
/// constructor.
/// </summary>
[System.Serializable]
public class mailIntent : UnityEngine.MonoBehaviour
{
   public void  OnClick() 
   {
  if (PlayGameServices.isSignedIn() == true)
  { 

// Only the player name and version are escaped here; the literal text already uses %20 and the ID
// is appended as is.
body = ((("Hi,%20I\'m%20" + System.Uri.EscapeDataString(PlayGameServices.getLocalPlayerName())) + ",%20my%20Google+%20ID%20is%20") + PlayGameServices.getLocalPlayerId()) + ",app%20version:" + System.Uri.EscapeDataString(version) + ".%20Please%20contact%20me.";
UnityEngine.Application.OpenURL((((((("mailto:" + "info@studio.example") + "?subject=") + "Voxel%20Rush%20Help") + "&body=") + body)));
	} else { 

body = (("Hi,%20Please%20contact%20me.%20My%20device%20ID:%20" + UnityEngine.SystemInfo.deviceUniqueIdentifier) + ",app%20version:") + System.Uri.EscapeDataString(version);
UnityEngine.Application.OpenURL((((((("mailto:" + "info@studio.example") + "?subject=") + "Voxel%20Rush%20Help") + "&body=") + body)));
	} 
	} 
   public string body;
   public string version;
   public mailIntent()
   {
  this.version = "1.4 (Android)";
   }
   
   public void  Main()
   {
   }
}
