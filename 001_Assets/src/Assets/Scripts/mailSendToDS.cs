/// <summary>
/// Registers the email typed in label for this device: it starts loadingCircle, sends a GET request
/// with the escaped email and device ID, and waits for it. Either way statusLabel shows the result
/// and the circle stops; on success the email is saved as cloudAccount before addDeviceManager
/// refreshes.
/// </summary>
[System.Serializable]
public class mailSendToDS : UnityEngine.MonoBehaviour
{
   public UILabel label;
   public UILabel statusLabel;
   public loadingCircle loadingCircle;
   public addDeviceManager addDeviceManager;
   
   public System.Collections.IEnumerator OnClick() 
   {
  // Hidden first so an earlier result is not visible while the request runs.
  statusLabel.alpha = 0;
  this.loadingCircle.Hejka();
    string url = "http://prod.dataspin.io/entrypoint.php?action=register_email";
    url += "&email=";
    url += UnityEngine.WWW.EscapeURL(label.text);
    url += "&device_id=";
    url += UnityEngine.SystemInfo.deviceUniqueIdentifier;
    UnityEngine.WWW w = new UnityEngine.WWW(url);
    yield return w;
   if ((!string.IsNullOrEmpty(w.error)))  { 

statusLabel.alpha = 1;
UnityEngine.Debug.Log("PROBLEM SZERLOKU");
statusLabel.text = "there was a problem";
this.loadingCircle.Stop();
	} else { 

statusLabel.alpha = 1;
statusLabel.text = "submitted\ncheck your mail for confirmation";
UnityEngine.PlayerPrefs.SetString("cloudAccount",this.label.text);
this.addDeviceManager.Refresh();
UnityEngine.Debug.Log("poszlo");
this.loadingCircle.Stop();
	} 
    }
    
   public  void Main() {
   }
}
