/*
 * Drives the multiplayer nickname flow. A click checks network reachability: if a nickname is
 * stored it opens the multiplayer menu, otherwise it sends OnClic to this object, and with no
 * network it flashes the checkInternetPanel. OnNicknameEntered sends the typed nickname and the
 * player's uid as scrambled JSON to the remote entry point and reports the outcome on
 * responseLabel. On success it saves the nickname locally, and Znikaj fades the panel out before
 * sending OnClic again.
 */
using UnityEngine;
using System.Collections;

public class nickname : MonoBehaviour 
{
	public GameObject nicknameLabel;
	public GameObject responseLabel;
	public GameObject panel;
	public GameObject multimenu_panel;
	public getChallenges getChallenges;
	public escapeHW escapeHW;
	
	public virtual void OnClick()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(PlayerPrefs.HasKey("multinickname"))
			{
				multimenu_panel.GetComponent<UIPanel>().enabled=true;
				TweenAlpha.Begin(multimenu_panel, 1, 1);
			} else this.gameObject.SendMessage("OnClic");
		}
		else StartCoroutine(PingPongTween.AlphaTween(GameObject.Find("checkInternetPanel"),0.5f,2,1,0));
	}
	
	/// <summary>
	/// This is a coroutine. Each status update first sets alpha to 1, so the label shows even if it
	/// was faded out earlier.
	/// </summary>
	public virtual IEnumerator OnNicknameEntered()
	{
		responseLabel.GetComponent<UILabel>().alpha=1;
		responseLabel.GetComponent<UILabel>().text="connecting...";
		
		string nick = nicknameLabel.GetComponent<UILabel>().text;
		
		string j = "{";
		
		j+=DataspinManager.CreateJson("action","nicknames",1);
		j+=DataspinManager.CreateJson("uid",PlayerPrefs.GetInt("uid").ToString(),1);
		j+=DataspinManager.CreateJson("nick",nick,0);
		j+="}";
		
        string url = "http://vr2.dataspin.io/entrypoint.php?data=";
        url += DS_Encrypt.scrambleJson(j);
        
       
        WWW w = new WWW(url);
        
        yield return w;
 
        // A transport error ends the coroutine here and leaves the stored nickname untouched.
        if(!string.IsNullOrEmpty(w.error))
        {
            responseLabel.GetComponent<UILabel>().alpha=1;
			responseLabel.GetComponent<UILabel>().text="check internet connection";
            yield break;
        }
        
        json parsed = json.fromString(w.text);
        Debug.Log(w.text);
        // An error_code of 1 means the name is taken, and any other value is treated as success.
        if (parsed.getNumber("error_code")==1)
		{
			 responseLabel.GetComponent<UILabel>().alpha=1;
			 responseLabel.GetComponent<UILabel>().text="nickname is already taken";
		}
		else 
		{
			 responseLabel.GetComponent<UILabel>().alpha=1;
			 responseLabel.GetComponent<UILabel>().text="nickname set";
			 PlayerPrefs.SetString("multinickname",nick);
			 StartCoroutine(Znikaj());
		}
	}
	
	public virtual IEnumerator Znikaj() 
	{
		// The half-second pause lets the success message show before the panel fades.
		yield return new WaitForSeconds(0.5f);
		TweenAlpha.Begin(panel, 0.5f, 0);
		this.gameObject.SendMessage("OnClic");
	}
}
