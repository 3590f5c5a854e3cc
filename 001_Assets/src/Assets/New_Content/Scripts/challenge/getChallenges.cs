/*
 * Fetches timed challenges, player-created duels and a platform war from a game server, builds
 * NGUI listings for them, and starts multiplayer runs and score submissions. Every request builds
 * a small JSON object with CreateJson, passes it through scrambleJson and appends it to a fixed
 * endpoint's data query parameter, then parses the reply with the json class. Listings are built
 * along one path: CheckInternetConnection, then Get or GetCustoms, then CreateChallengesGUI or
 * CreateCustomChallengesGUI. Picking an entry leads to challengeNumber or customChallengeNumber,
 * which configure mainSteering and start the run. Duel creation and score posting share state
 * through customChallengeCreated, lastChid, score and signature, and a score request is sent only
 * from a recieveSignature method once a signature arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] 
public class getChallenges : MonoBehaviour {

	public string pushText;
	public UILabel statusLabel;
	public GameObject challengesPanel;
	public GameObject challengesPanel2;
	public GameObject customChallengesPanel;
	public GameObject customChallengesPanel2;
	public GameObject recruitPanel;
	public GameObject challengeListing;
	public GameObject customChallengeListing;
	public string link;
	public int aid;
	public string scid;
	public string signature;
	public int your_uid;
	/// <summary>
	/// Holds the "challenges" array from the last Get or CreateWarGui reply; challengeNumber,
	/// WezNagrode, WezNick and WezRekord index into it.
	/// </summary>
	public json challengesArray;
	/// <summary>
	/// Holds the "challenges" array from the last GetCustoms reply; CreateCustomChallengesGUI pages
	/// through it and customChallengeNumber searches it.
	/// </summary>
	public json customChallengesArray;
	public mainSteering mainSteering;
	/// <summary>
	/// chid of the entry chosen in challengeNumber or customChallengeNumber; Send and SendPlatform
	/// submit scores against it.
	/// </summary>
	public string currentChid;
	/// <summary>
	/// Score kept as a string, set by the Post methods before a signature is requested and read by
	/// the Send methods once it arrives.
	/// </summary>
	public string score;
	public string sortingOrder = "timeleft";
	public UISprite uploadProgressSprite;
	/// <summary>
	/// Shared request handle for Get, GetCustoms and CreateWarGui; the other requests use locals of
	/// the same name.
	/// </summary>
	public WWW w;
	public loadingCircle loadingCircle;
	
	public GameObject platformPrize;
	public GameObject aAttempts;
	public GameObject aValue;
	public GameObject aSkill;
	public GameObject iAttempts;
	public GameObject iValue;
	public GameObject iSkill;
	public GameObject dominationBar;
	public GameObject scoreBar;
	public GameObject playersBar;
	public GameObject warTimeLeft;
	public GameObject warType;
	public GameObject dominatonLabel;
	
	public GameObject multiWarPanel;
	public GameObject loadingPanel;
	public GameObject joinWarButton;
	
	public string platform;
	
	/// <summary>
	/// Id of the duel most recently chosen, joined or created; SendCustom submits against it, and
	/// the fixed marker string passed to challengeNumber or customChallengeNumber reuses it.
	/// </summary>
	public string lastChid;
	
	public GameObject tooLowSkillPanel;
	public GameObject tooLowSkillLabel;
	public escapeHW escapeHW;
	
	
	//custom challenge mod
	
	public GameObject customMulti1_panel;
	public GameObject customMulti2_panel;
	
	public GameObject customName;
	public GameObject prizeSlider;
	public vsOrCr vsOrCr;
	public GameObject customType;
	public sliderToSkillVal customMinSkill;
	public sliderToSkillVal customMaxSkill;
	public GameObject customLoadingPanel;
	public GameObject customLoadingInfo;
	public loadingCircle customLoadingCircle;
	
	public GameObject customLoadingJoinPanel;
	public UILabel customLoadingJoinInfo;
	public loadingCircle customLoadingJoinCircle;
	
	public GameObject createCustomPanel;
	public GameObject createCustomPanel2;
	
	public GameObject customChallengeLoadMore;
	/// <summary>
	/// ii is the next index of customChallengesArray to examine, jj counts duel listings shown, ile
	/// is the listing target; GetCusthallenges resets them to 0, 0 and 25.
	/// </summary>
	public int ii;
	public int jj;
	public int ile;
	/// <summary>
	/// Set to 1 by Cancel and back to 0 when a fetch starts; a reply that arrives while it is 1 is
	/// dropped without building listings.
	/// </summary>
	public int gettingCancelled;
	
	public GameObject gotoShopLabel;
	public GameObject customLoadingBackLabel;
	
	public int customMaxSkillValue;
	
	/// <summary>
	/// customPrizeValue, customPrizeType, customTypeName, customMaxSkillValue and
	/// customChallengeSeed are captured by CreateCustomChallenge and sent by both create-duel
	/// requests.
	/// </summary>
	public int customPrizeValue;
	public int customPrizeType;
	public string customTypeName;
	public int customChallengeSeed;
	
	public int cash;
	public int cr;
	/// <summary>
	/// Player skill: the stored total_score per play divided by 100, floored at 1; computed in
	/// GetCusthallenges.
	/// </summary>
	public float skill;
	public UILabel submittingCustomScoreLabel;
	public loadingCircle submittingCustomCircle;
	
	/// <summary>
	/// Duel creation state: 0 nothing pending, 1 request in flight, 2 created, -1 network failure,
	/// -2 server returned error_code 1. PostCustom and PostFromSingle poll it.
	/// </summary>
	public int customChallengeCreated;
	public string customChallengeCreatedFailMsg;
	
	public UILabel yourSkillLabel;
	
	/// <summary>
	/// True when the duel is created from an already finished run; SendCustom then reports into the
	/// fromSingle panel and reloads the scene on success.
	/// </summary>
	public bool fromSingle;
	public GameObject fromSinglePanel;
	public UILabel fromSingleLabel;
	public loadingCircle fromSingleLoading;
	
	public GameObject fromCreateDuelBack;
	
	/// <summary>
	/// "chal", "duel" or "platform", set by the fetch and join methods; challengeNumber uses it to
	/// choose which panels to fade out when a run starts.
	/// </summary>
	public string lastType;
	
	public GameObject platformGameOver;
	public GameObject duelGameOver;
	public GameObject challengeGameOver;
	public GameObject singleGameOver;
	
	public GameObject briefing;
	public GameObject leaderboards;
	
	/// <summary>
	/// start_time of a platform war that has not begun, shown as a countdown when no war is
	/// running.
	/// </summary>
	public int warStartDate;
	
	/// <summary>
	/// CheckInternetConnection runs synchronously only up to its first network wait, so Clean
	/// removes old listings before Get can add new ones.
	/// </summary>
	public virtual void GetChallenges ()
	{
		this.statusLabel.text = "connecting...";
		this.showLoading();
		StartCoroutine(CheckInternetConnection("norm"));


		this.Clean();
	}

	public virtual  IEnumerator GetCusthallenges(){


		int total_plays = PlayerPrefs.GetInt("total_plays");
		yield return new WaitForSeconds (0.05f);
		// Guards the division below against zero plays.
		if(total_plays < 1 ) total_plays = 1;
		yield return new WaitForSeconds (0.05f);
		
		// The integer division happens before the value becomes a float, then it is scaled down by
		// 100; for example total_score 123456 over 10 plays gives 12345, then skill 123.45.
		// Raising anything under 1 to 1 keeps skill at least 1 for the ratio in RenderDifficulty.
		this.skill = PlayerPrefs.GetInt ("total_score") / total_plays;
		this.skill /= 100;
		if (this.skill < 1) this.skill = 1;
		this.yourSkillLabel.text = "your skill: " + this.skill;
		
		// Starts a fresh page: at most 25 duel listings, scanning from the first array entry.
		ile = 25;
		ii = 0;
		jj = 0;
		this.statusLabel.text = "connecting...";
		this.showLoading();
		StartCoroutine(CheckInternetConnection("custom"));
		
		
		
		this.CleanCustoms();
	}

	/// <summary>
	/// Raises the listing target by 25 without resetting ii or jj, so the scan resumes where the
	/// previous one stopped. CleanCustoms first removes the listings already shown, so the panel
	/// holds only the next batch. For example, after a first page of 25 listings ile becomes 50 and
	/// up to 25 more eligible entries are added.
	/// </summary>
	public virtual void LoadMoreCustoms(){
		ile += 25;
		this.CleanCustoms();
		this.CreateCustomChallengesGUI();
	}
	
	/// <summary>
	/// Sends the uid and the stored "yourname" under action "nicknames"; a failure ends quietly and
	/// the reply is only logged.
	/// </summary>
	public virtual IEnumerator NicknameRegistration(){
		

		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		// Every CreateJson call but the last passes true as its third argument; the same pattern
		// holds in each request below.
		js += DataspinManager.CreateJson ("action", "nicknames", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("nick", PlayerPrefs.GetString ("yourname"), false);
		js += "}";

		// The scrambled JSON is appended directly after "data=", so the whole payload travels in
		// the query string.
		url += DS_Encrypt.scrambleJson(js);
		WWW w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
		
		Debug.Log("nickname registration reponse: " + w.text);
	}

	/// <summary>
	/// Destroys instantiated copies named "parent 1(Clone)" under challengesPanel; Unity appends
	/// "(Clone)" to the names of objects created by Instantiate.
	/// </summary>
	public virtual void Clean()
    {
		Component[] tsfs = challengesPanel.GetComponentsInChildren(typeof(Transform));
		foreach (Transform ui in tsfs) 
		{
			if(ui.gameObject.name == "parent 1(Clone)"){
			 Destroy(ui.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Destroys every transform under customChallengesPanel whose name is not
	/// multiCustomChal_panel, so duel listings and the load-more button both go.
	/// GetComponentsInChildren also returns the panel's own transform, so the panel falls under the
	/// same name test.
	/// </summary>
	public virtual void CleanCustoms()
    {
		Component[] tsfs = customChallengesPanel.GetComponentsInChildren(typeof(Transform));
		foreach (Transform ui in tsfs) 
		{
			if(ui.gameObject.name != "multiCustomChal_panel"){
			 Destroy(ui.gameObject);
			}
		}
	}
		
	/// <summary>
	/// Hides the challenge panel, fetches under action "challenges" and, unless Cancel ran
	/// meanwhile, stores the array and builds listings.
	/// </summary>
	public virtual IEnumerator Get ()

    {
		lastType = "chal";
	    statusLabel.alpha = 1;
		statusLabel.text = "connecting...";
		challengesPanel.GetComponent<UIPanel>().alpha = 0;
		// Cleared here so that only a Cancel issued during this request suppresses its result.
		this.gettingCancelled = 0;
		escapeHW.SetActive(40);
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		js += DataspinManager.CreateJson ("action", "challenges", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), false);
		js += "}";
		
		
		url += DS_Encrypt.scrambleJson(js);
		w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			iTween.Stop(this.gameObject);
			statusLabel.text = "something went wrong...";
			yield break;
		}
		
		Debug.Log(w.text);

		if(this.gettingCancelled == 0){
		escapeHW.SetActive(21);
		statusLabel.text = "success!";
		this.loadingCircle.Stop();
		iTween.Stop(this.gameObject);
		// Short pause after stopping the loading tweens, before the listings are created.
		yield return new WaitForSeconds(0.1f);
		
		json parsed = json.fromString(w.text);
		challengesArray = parsed.getArray("challenges");
		CreateChallengesGUI();
		}
	}

	/// <summary>
	/// Takes effect only in the check that follows a reply; the request itself keeps running.
	/// </summary>
	public virtual void Cancel(){
		this.gettingCancelled = 1;
	}
	
	/// <summary>
	/// Same flow as Get, but under action "get_user_challenges", filling customChallengesArray and
	/// the duel panel.
	/// </summary>
	public virtual  IEnumerator GetCustoms(){
		statusLabel.alpha = 1;
		lastType = "duel";
		
		statusLabel.text = "connecting...";
		customChallengesPanel.GetComponent<UIPanel>().alpha = 0;
		this.gettingCancelled = 0;
		
		escapeHW.SetActive(40);
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		js += DataspinManager.CreateJson ("action", "get_user_challenges", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), false);
		js += "}";
		

		url += DS_Encrypt.scrambleJson(js);
		w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			iTween.Stop(this.gameObject);
			statusLabel.text = "something went wrong...";
			yield break;
		}
		if (this.gettingCancelled == 0){
		escapeHW.SetActive(32);
		Debug.Log(w.text);
		this.loadingCircle.Stop();
		iTween.Stop(this.gameObject);
		yield return new WaitForSeconds(0.1f);
		
		json parsed = json.fromString(w.text);
		customChallengesArray = parsed.getArray("challenges");
		CreateCustomChallengesGUI();
		}
		
	}
	
	/// <summary>
	/// Each of the three receivers stores the signature and starts its matching submit:
	/// SendPlatform, SendCustom or Send.
	/// </summary>
	public virtual void recieveSignaturePlatform(string msg){
		signature = msg;
		StartCoroutine( SendPlatform());
	}
	
	public virtual void recieveSignatureCustom(string msg){
		signature = msg;
		StartCoroutine( SendCustom());
	}

	public virtual void recieveSignature(string msg){
		signature = msg;
		StartCoroutine( Send());
    }

	/// <summary>
	/// Stores score for Send and passes chid and score through SendMessage, which calls a method of
	/// that name on every component of this GameObject. Send submits currentChid, not the chid
	/// given here.
	/// </summary>
	public virtual void Post(int chid, int wynik){
		score = wynik.ToString();
		gameObject.SendMessage("getChid", chid.ToString());
		gameObject.SendMessage("getScore", wynik.ToString());
	}
	
	/// <summary>
	/// Rates a duel by the ratio of the creator's skill to this player's skill, tested from the top
	/// band down. For example, opponent 300 with skill 100 gives 3, which clears none of the bands
	/// above 5 and lands on "normal". Opponent 40 with skill 100 gives 0.4, "very easy". A value
	/// that is not an integer gets white "unsupported name".
	/// </summary>
	public virtual void RenderDifficulty(string opponentNumber, UILabel label)
    {
       int opponentSkill;
        if(int.TryParse(opponentNumber, out opponentSkill)){
			var difPercent = opponentSkill*1f/ skill;
			if(difPercent > 100){
				label.text = "impossible";
				label.color = new Color(1,0,0);
				
			} else
			if(difPercent > 50){
				label.text = "hardcore";
				label.color = new Color(1,0.315f,0);
			}else
			if(difPercent > 10){
				label.text = "challenging";
				label.color = new Color(1,0.63f,0);
			}else
			if(difPercent > 5){
				label.text = "tough";
				label.color = new Color(1,1,0);
			}else
			if(difPercent > 0.75f){
				label.text = "normal";
				label.color = new Color(0.7f,1,0);
			}else
			if(difPercent > 0.5f){
				label.text = "easy";
				label.color = new Color(0.35f,1,0);
			}else
			if(difPercent > 0.1f){
				label.text = "very easy";
				label.color = new Color(0.1f,1,0);
			}else
			if(difPercent < 0.1f){
				label.text = "Child's Play";
				label.color = new Color(0,1,0);
			}
		}else{
			 label.text = "unsupported name";
			 label.color = new Color(1,1,1);
		}
   }
   
   /// <summary>
   /// With no duel creation pending (state 0), the score goes out at once for lastChid. Otherwise
   /// it waits one frame at a time while creation is in flight (state 1). It then shows "error!
   /// (-3)" for -1 or the server message for -2. On 2 it sends the score for the duel just created,
   /// whose id is now in lastChid.
   /// </summary>
   public virtual IEnumerator PostCustom(int chid, int wynik){
		score = wynik.ToString();
		
		if(this.customChallengeCreated == 0)
		{
			Debug.Log("wynik oponenta!");
			submittingCustomScoreLabel.text = "submitting your score...";
			submittingCustomCircle.Hejka();
			Debug.Log("tworze sygnature z chid: " + lastChid + " oraz score: " + wynik.ToString());
			gameObject.SendMessage("getChid", lastChid);
			gameObject.SendMessage("getScoreForCustom", wynik.ToString());
		}else{
			while(this.customChallengeCreated == 1){
				Debug.Log("waiting for creation of duel");
				yield return null;
			}
			
			if(this.customChallengeCreated == -1){
				Debug.Log("duel created unsuccessfully");
				this.submittingCustomScoreLabel.text = "error! (-3)";
				this.submittingCustomCircle.Stop();
			}
			if (this.customChallengeCreated == -2){
				Debug.Log("duel created unsuccessfully");
				this.submittingCustomScoreLabel.text = this.customChallengeCreatedFailMsg;
				this.submittingCustomCircle.Stop();
			}else
			if(this.customChallengeCreated == 2){
				Debug.Log("duel created! sending score...");
				this.submittingCustomScoreLabel.text = "submitting your score..";
				score = wynik.ToString();

				Debug.Log("tworze sygnature z chid: " + lastChid + " oraz score: " + wynik.ToString());
				gameObject.SendMessage("getChid", lastChid);
				gameObject.SendMessage("getScoreForCustom", wynik.ToString());
			}
		}
   }
   
   /// <summary>
   /// Waits like PostCustom but reports in the fromSingle panel and fades it out after a failure.
   /// It has no state-0 branch, so if started while the state is 0 it sends nothing.
   /// </summary>
   public virtual IEnumerator PostFromSingle(int wynik){
   
  	while(this.customChallengeCreated == 1){
				Debug.Log("waiting for creation of duel");
				yield return null;
			}
			
			if(this.customChallengeCreated == -1){
				Debug.Log("duel created unsuccessfully");
				this.fromSingleLabel.text = "error! (-3)";
				this.fromSingleLoading.Stop();
				TweenAlpha.Begin(this.fromSinglePanel, 1.5f, 0);
			}
			if (this.customChallengeCreated == -2){
				Debug.Log("duel created unsuccessfully");
				this.fromSingleLabel.text = this.customChallengeCreatedFailMsg;
				this.fromSingleLoading.Stop();
				TweenAlpha.Begin(this.fromSinglePanel, 1.5f, 0);
			}else
			if(this.customChallengeCreated == 2){
				Debug.Log("duel created! sending score...");
				this.fromSingleLabel.text = "submitting your score..";
				score = wynik.ToString();

				Debug.Log("tworze sygnature z chid: " + lastChid + " oraz score: " + wynik.ToString());
				gameObject.SendMessage("getChid", lastChid);
				gameObject.SendMessage("getScoreForCustom", wynik.ToString());
			}
   }
   
   /// <summary>
   /// Like Post, but sends getScoreForPlatform instead of getScore.
   /// </summary>
   public virtual void PostPlatform(int chid, int wynik){
		score = wynik.ToString();
		gameObject.SendMessage("getChid", chid.ToString());
		gameObject.SendMessage("getScoreForPlatform", wynik.ToString());
    }

	/// <summary>
	/// Submits currentChid, score, signature and platform under action "challenges"; the outcome is
	/// only logged.
	/// </summary>
	public virtual IEnumerator SendPlatform(){
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		js += DataspinManager.CreateJson ("action", "challenges", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("chid", currentChid.ToString(), true);
		js += DataspinManager.CreateJson("score", score.ToString(), true);
		js += DataspinManager.CreateJson("signature", signature, true);
		js += DataspinManager.CreateJson("p", platform, false);
		js += "}";
		

		
		url += DS_Encrypt.scrambleJson(js);
		Debug.Log(url);
		WWW w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			Debug.Log("sth went wrong");
			yield break;
		}
		Debug.Log("ok. score submitted: " + w.text);
	}
	
	/// <summary>
	/// Submits the same fields as SendPlatform without the platform field. On success it stores
	/// your_uid as myMultiUid, which CreateChallengesGUI compares with winner0 to show the
	/// dominating text.
	/// </summary>
	public virtual IEnumerator Send(){
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		js += DataspinManager.CreateJson ("action", "challenges", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("chid", currentChid.ToString(), true);
		js += DataspinManager.CreateJson("score", score.ToString(), true);
		js += DataspinManager.CreateJson("signature", signature, false);
		js += "}";
		
	
		
		url += DS_Encrypt.scrambleJson(js);
		WWW w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		PlayerPrefs.SetInt("myMultiUid", int.Parse(parsed.getString("your_uid")));
	}
	
	/// <summary>
	/// Submits score for lastChid under "user_challenge". Results go to the fromSingle panel or to
	/// the duel submission label, depending on fromSingle. The label shows -1 for a network failure
	/// and -2 for a nonzero error_code.
	/// </summary>
	public virtual IEnumerator SendCustom(){
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		js += DataspinManager.CreateJson ("action", "user_challenge", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("chid", lastChid.ToString(), true);
		js += DataspinManager.CreateJson("score", score.ToString(), true);
		js += DataspinManager.CreateJson("signature", signature, false);
		js += "}";
		
		Debug.Log("sendCustomJson: " + js);
		
		url += DS_Encrypt.scrambleJson(js);
		
		WWW w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			Debug.Log("error sending score!");
			if(!this.fromSingle){
			this.submittingCustomScoreLabel.text = "error! (-1)";
			this.submittingCustomCircle.Stop();
			}else{
				this.fromSingleLabel.text = "error! (-1)";
				this.fromSingleLoading.Stop();
				TweenAlpha.Begin(this.fromSinglePanel, 1.5f, 0);
			}
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code") == 0){
		if(!this.fromSingle){
			// customChallengeCreated stays 2 after a creation, so this label separates a
			// just-created duel from a score sent to another player's duel.
			if(this.customChallengeCreated == 2)
				submittingCustomScoreLabel.text = "duel created!";
			else
				submittingCustomScoreLabel.text = "score sent!";
			this.submittingCustomCircle.Stop();
		}else{
			this.fromSingleLabel.text = "duel created!";
			this.fromSingleLoading.Stop();
			
			// After success from a finished run, the text shows for half a second. A half-second
			// fade to black follows, ignoring Time.timeScale, and then the current scene is
			// reloaded.
			yield return new WaitForSeconds(0.5f);
			
			iTween.CameraFadeAdd();

			Hashtable fadeArgs = new Hashtable();
			fadeArgs.Add("amount", 1);
			fadeArgs.Add("time", 0.5f);
			fadeArgs.Add("ignoretimescale", true);
			iTween.CameraFadeTo(fadeArgs);
			
			yield return new WaitForSeconds(0.5f);
			
			Application.LoadLevel (Application.loadedLevel);
			
		}
			Debug.Log("ok. score submitted: " + w.text);
			
		}else{
			
			if(!this.fromSingle){
			submittingCustomScoreLabel.text = "error! (-2)";
			Debug.Log("error parameters: " + w.text);
			submittingCustomCircle.Stop();
			}else{
				this.fromSingleLabel.text = "error! (-2)";
				TweenAlpha.Begin(this.fromSinglePanel, 1.5f, 0);
				Debug.Log("error parameters: " + w.text);
				fromSingleLoading.Stop();
			}
		}

	}
	
	 /// <summary>
	 /// Display text for each type code; any other type returns null.
	 /// </summary>
	 public virtual string ChallengeName(string type){
        
       switch(type){
            case "score":
				return "Score";
			case "distance":
				return "distance";
			case "nearmiss":
				return "near miss";
			case "time":
				return "time";
			case "topspeed":
			    return "top speed";
			default:
			    return null;
        }
   }
    
    /// <summary>
    /// Returns everything after the first '=', so "x=500" gives "500". Without '=', IndexOf returns
    /// -1 and the whole string comes back.
    /// </summary>
    public virtual string RenderPrize(string msg){
        int marker = msg.IndexOf("=");

        return msg.Substring(marker+1, msg.Length-(marker+1));
    }
    
	/// <summary>
	/// Parses the end time as an int and formats it with timeStamp.CalcTimeLeft; a string that is
	/// not an integer throws FormatException.
	/// </summary>
	public virtual string GetTimeLeft(string endTime){
      return timeStamp.CalcTimeLeft(int.Parse(endTime));
    }

	/// <summary>
	/// Enables the loading panel and fades it in over 0.2 s; hideLoading undoes this by disabling
	/// the panel and zeroing its alpha at once.
	/// </summary>
	public virtual void showLoading(){
		this.loadingCircle.Hejka();
		(loadingPanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
	    TweenAlpha.Begin(loadingPanel, 0.2f, 1.0f);
	}
	
	/// <summary>
	/// Prize text for entry index of challengesArray, through RenderPrize.
	/// </summary>
	public virtual string WezNagrode(int index){
		json singleChallenge = challengesArray.getObject(index);
	    return RenderPrize(singleChallenge.getString("prize"));
	}
	
	/// <summary>
	/// Reads the key "nick" plus pozycja, for example "nick0", and falls back to "undefined..."
	/// when getString returns null.
	/// </summary>
	public virtual string WezNick(int index, int pozycja){
		json singleChallenge = challengesArray.getObject(index);
		
		string playerNick = singleChallenge.getString("nick" + pozycja);
		
		if(playerNick != null)  return playerNick;
		else return "undefined...";

	}
	
	/// <summary>
	/// Reads "record" plus pozycja the same way and returns it unchanged.
	/// </summary>
	public virtual string WezRekord(int index, int pozycja){
		json singleChallenge = challengesArray.getObject(index);

	    return singleChallenge.getString("record" + pozycja);
	}
	
	public virtual void hideLoading(){
		this.loadingCircle.Stop();
	    (loadingPanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = false;
		(loadingPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
	}
	
	public virtual IEnumerator CreateCustomChallenge(){
		
		// Balances are read before the wait, so the funds check below uses values from 0.8 s
		// earlier.
		this.cash = CryptoPlayerPrefs.GetInt("cash");
		this.cr = CryptoPlayerPrefs.GetInt("c");
		
		yield return new WaitForSeconds(0.8f);
		
		// Maps the six slider stops 0, 0.2, 0.4, 0.6, 0.8 and 1 to stakes. With vsOrCr.current 1
		// they are the cash stakes 20000 to 5000000; otherwise they are the "c" stakes 1 to 50. A
		// slider value matching none of the stops leaves prize at 0.
		int prize = 0;
		if(this.vsOrCr.current == 1){
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0){
		prize = 20000;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.2f){
		prize = 50000;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.4f){
		prize = 100000;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.6f){
		prize = 500000;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.8f){
		prize = 1000000;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 1){
		prize = 5000000;
		}
		}else{
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0){
		prize = 1;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.2f){
		prize = 2;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.4f){
		prize = 5;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.6f){
		prize = 10;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 0.8f){
		prize = 25;
		}
		if(prizeSlider.GetComponent<UISlider>().sliderValue == 1){
		prize = 50;
		}
		}
		
		this.customPrizeValue = prize;
		// customPrizeType copies vsOrCr.current, so 1 means the "cash" balance and 0 means "c".
		// The create-duel replies use the same mapping when deducting.
		this.customPrizeType = this.vsOrCr.current;
		this.customTypeName = this.customType.GetComponent<UILabel>().text;
		this.customMaxSkillValue = this.customMaxSkill.value;
		
		// A finished run leaves its seed in mainSteering, and the duel is created with that seed.
		// Otherwise a fresh seed is drawn from 1234567 up to 9999998, since Random.Range with ints
		// excludes the maximum.
		if(this.mainSteering.seed != 0){
			this.customChallengeSeed = this.mainSteering.seed;
		}else{
			this.customChallengeSeed = UnityEngine.Random.Range(1234567, 9999999);
		}
		
		// The stake must not exceed the matching balance. On failure the loading panel shows the
		// message with the back and shop labels, and nothing is sent.
		if(vsOrCr.current == 1 && cash < prize){
			this.customLoadingPanel.GetComponent<UIPanel>().enabled = true;
			this.customLoadingCircle.Stop();
			TweenAlpha.Begin (this.customLoadingPanel, 1.0f, 1.0f);
			customLoadingInfo.GetComponent<UILabel>().text = "not enough money!";
			customLoadingBackLabel.GetComponent<UILabel>().alpha = 1;
			gotoShopLabel.GetComponent<UILabel>().alpha = 1;
			Debug.Log("gtfo");
		}else
		if(vsOrCr.current == 0 && cr < prize){
			this.customLoadingCircle.Stop();
			this.customLoadingPanel.GetComponent<UIPanel>().enabled = true;
			TweenAlpha.Begin (this.customLoadingPanel, 1.0f, 1.0f);
			customLoadingInfo.GetComponent<UILabel>().text = "not enough money!";
			customLoadingBackLabel.GetComponent<UILabel>().alpha = 1;
			gotoShopLabel.GetComponent<UILabel>().alpha = 1;
			Debug.Log("gtfo");
		}else
		if(this.mainSteering.seed == 0){
			this.mainSteering.challengeType =  SetChallengeType(this.customTypeName);
			this.mainSteering.customPrizeType = this.customPrizeType;
			this.mainSteering.customPrize = this.customPrizeValue;
			this.mainSteering.thisIsCustom();
			this.mainSteering.IamCreator();
			this.mainSteering.multiplayerGame = 1;
			this.mainSteering.seed = this.customChallengeSeed;
		
			StartCoroutine( this.mainSteering.MultiStart (this.customChallengeSeed));
			this.customChallengeCreated = 1;
			TweenAlpha.Begin (this.createCustomPanel, 0.5f, 0);
			TweenAlpha.Begin (this.createCustomPanel2, 0.5f, 0);
			
			
		}else{
			// A run has already been played, so the duel is created and the existing result posted
			// together. State 1 is set before either coroutine starts, so PostFromSingle waits for
			// SendCreateDuelFromSingle instead of reading an old state.
			fromSingle = true;
			this.customChallengeCreated = 1;
			NGUITools.SetActive (fromSinglePanel, true);
			(fromSinglePanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
			TweenAlpha.Begin ( this.fromSinglePanel, 1.0f, 1.0f );
			fromSingleLoading.Hejka();
			
			int tryb = SetChallengeType(this.customTypeName);
			StartCoroutine(SendCreateDuelFromSingle());
			
			// Picks the run statistic for the type code from SetChallengeType; for code 0 no score
			// is posted.
			if (tryb == 1)
				StartCoroutine(PostFromSingle(this.mainSteering.score));
		else
		if (tryb == 2)
			StartCoroutine(PostFromSingle((int)this.mainSteering.distance));
		else
		if (tryb == 3)
			StartCoroutine(PostFromSingle(this.mainSteering.near_miss_count));
		else
		if (tryb == 4)
			StartCoroutine(PostFromSingle((int)this.mainSteering.multiTimer));
		else
		if (tryb == 5)
			StartCoroutine(PostFromSingle((int)this.mainSteering.top_speed));
		}
		
	}
	
	/// <summary>
	/// Creates the duel under "create_user_challenge" and reports in the fromSingle panel. The
	/// "name" field carries the player's skill rounded to a whole number, which
	/// CreateCustomChallengesGUI later hands to RenderDifficulty. level_min is always "0".
	/// </summary>
	public virtual IEnumerator SendCreateDuelFromSingle(){
		
		Debug.Log("creating custom challenge...");
		
		fromSingleLoading.Hejka();
		fromSingleLabel.text = "connecting...";
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string js = "{";
		
		js += DataspinManager.CreateJson ("action", "create_user_challenge", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("amount", this.customPrizeValue.ToString(), true);
		js += DataspinManager.CreateJson("currency", this.customPrizeType.ToString(), true);
		js += DataspinManager.CreateJson("type", this.customTypeName, true);
		js += DataspinManager.CreateJson("name", this.skill.ToString("f0"), true);
		js += DataspinManager.CreateJson("level_min", "0", true);
		js += DataspinManager.CreateJson("level_max", this.customMaxSkillValue.ToString("f0"), true);
		js += DataspinManager.CreateJson("seed", this.customChallengeSeed.ToString(), false);
		
		js += "}";
		

		
		url += DS_Encrypt.scrambleJson(js);

		WWW w = new WWW(url);
		yield return w;
		
		if(!string.IsNullOrEmpty(w.error))
		{
			Debug.Log(w.error);
			this.fromSingleLoading.Stop();
			this.customChallengeCreated = -1;
			this.fromSingleLabel.GetComponent<UILabel>().text = "server error\n try again";
		}else{
			
			json parsed = json.fromString(w.text);
			// Only error_code 1 is treated as a failure; any other value takes the success path.
			if(parsed.getNumber("error_code") == 1){
				Debug.Log(w.text);
				this.fromSingleLoading.Stop();
				this.customChallengeCreated = -2;
				this.fromSingleLabel.GetComponent<UILabel>().text = "not enough money!";
				this.customChallengeCreatedFailMsg = "server says " + parsed.getString("message");
				
			}else{
			// The stake is deducted from the local balance chosen by customPrizeType: 0 uses the
			// "c" key, anything else "cash". The returned challenge_id is stored in lastChid
			// before the state becomes 2, so waiting coroutines read the new id.
			this.fromSingleLoading.Stop();
			if(customPrizeType == 0){
			CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c")- customPrizeValue);
			}else{
			CryptoPlayerPrefs.SetInt("cash", CryptoPlayerPrefs.GetInt("cash")- customPrizeValue);
			}
			Debug.Log("duel created");
			this.fromSingleLabel.GetComponent<UILabel>().text = "success!";
			lastChid = parsed.getNumber("challenge_id").ToString();
			this.customChallengeCreated = 2;
		  }
		}
	}
	
	/// <summary>
	/// Sends the same request as SendCreateDuelFromSingle but reports through the submission label
	/// and the custom loading panel, and fades that panel out on success.
	/// </summary>
	public virtual IEnumerator SendCreateCustomChallenge(){
		
		Debug.Log("creating custom challenge...");
		
		submittingCustomCircle.Hejka();
		submittingCustomScoreLabel.text = "connecting...";
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string js = "{";
		
		js += DataspinManager.CreateJson ("action", "create_user_challenge", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("amount", this.customPrizeValue.ToString(), true);
		js += DataspinManager.CreateJson("currency", this.customPrizeType.ToString(), true);
		js += DataspinManager.CreateJson("type", this.customTypeName, true);
		js += DataspinManager.CreateJson("name", this.skill.ToString("f0"), true);
		js += DataspinManager.CreateJson("level_min", "0", true);
		js += DataspinManager.CreateJson("level_max", this.customMaxSkillValue.ToString("f0"), true);
		js += DataspinManager.CreateJson("seed", this.customChallengeSeed.ToString(), false);
		js += "}";
		
		Debug.Log("createCustomChallengeJson: " + js);
		
		url += DS_Encrypt.scrambleJson(js);
		
		WWW w = new WWW(url);
		yield return w;
		
		if(!string.IsNullOrEmpty(w.error))
		{
			Debug.Log(w.error);
			customLoadingCircle.Stop();
			customLoadingBackLabel.GetComponent<UILabel>().alpha = 1;
			this.customChallengeCreated = -1;
			customLoadingInfo.GetComponent<UILabel>().text = "server error\n try again";
		}else{
			
			json parsed = json.fromString(w.text);
			if(parsed.getNumber("error_code") == 1){
				Debug.Log(w.text);
				customLoadingCircle.Stop();
				customLoadingBackLabel.GetComponent<UILabel>().alpha = 1;
				gotoShopLabel.GetComponent<UILabel>().alpha = 1;
				this.customChallengeCreated = -2;
				customLoadingInfo.GetComponent<UILabel>().text = "not enough money!";
				this.customChallengeCreatedFailMsg = "server says " + parsed.getString("message");
				
			}else{
			customLoadingCircle.Stop();
			if(customPrizeType == 0){
			CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c")- customPrizeValue);
			}else{
			CryptoPlayerPrefs.SetInt("cash", CryptoPlayerPrefs.GetInt("cash")- customPrizeValue);
			}
			Debug.Log("duel created");
			this.customLoadingInfo.GetComponent<UILabel>().text = "success!";
			TweenAlpha.Begin (this.customLoadingPanel, 0.5f, 0);
			lastChid = parsed.getNumber("challenge_id").ToString();
			this.customChallengeCreated = 2;
		  }
		}
	}
	
	/// <summary>
	/// Asks the server to take duel chid. On error_code 1 the server's message shows for 1.5 s
	/// before the panel fades. Otherwise the stake is deducted locally, type 0 from "c" and any
	/// other value from "cash", and the run starts with the seed from the reply.
	/// </summary>
	public virtual IEnumerator WannaJoinCustom(string chid, int type, int prize){
		
		customLoadingJoinCircle.Hejka();
		escapeHW.SetActive(666);
		lastType = "duel";
		
		TweenAlpha.Begin ( this.customLoadingJoinPanel, 0.2f, 1.0f );
		this.customLoadingJoinPanel.GetComponent<UIPanel>().enabled = true;
		
		Debug.Log("WannaJoinCustom");
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string js = "{";
		

		js += DataspinManager.CreateJson ("action", "take_user_challenge", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), true);
		js += DataspinManager.CreateJson("chid", chid, false);

		js += "}";
		
		url += DS_Encrypt.scrambleJson(js);
		
		WWW w = new WWW(url);
		yield return w;
 
 		if(!string.IsNullOrEmpty(w.error))
		{
			customLoadingJoinInfo.text = "server connection error";
			customLoadingJoinCircle.Stop();
			TweenAlpha.Begin ( this.customLoadingJoinPanel, 0.5f, 0);
			
		}else{
			
			Debug.Log("WannaJoinCustom polonczono");
			
			json parsed = json.fromString(w.text);
			if(parsed.getNumber("error_code") ==1){
				customLoadingJoinInfo.text = parsed.getString("message");
				Debug.Log(parsed.getString("message"));
				escapeHW.SetActive(32);
				customLoadingJoinCircle.Stop();
				yield return new WaitForSeconds(1.5f);
				TweenAlpha.Begin ( this.customLoadingJoinPanel, 0.5f, 0);
			}else{
			if(type != 0) CryptoPlayerPrefs.SetInt("cash", CryptoPlayerPrefs.GetInt("cash")-prize);
			else  CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c")-prize);
			
			this.mainSteering.multiplayerGame = 1;
			// SendCustom later submits the score against this id.
			this.lastChid = chid;

			TweenAlpha.Begin ( this.customLoadingJoinPanel, 0.5f, 0);
			
			this.mainSteering.thisIsCustom();
			
			int seed = int.Parse(parsed.getString("seed"));
			StartCoroutine(this.mainSteering.MultiStart(seed));
			}
		}
	}
	
	/// <summary>
	/// The fixed marker string stands for the previous choice and reuses lastChid; any other value
	/// becomes the new lastChid. The loop does not stop at a match, so every entry with that chid
	/// is applied to mainSteering.
	/// </summary>
	public virtual void challengeNumber(string chid){
		
		int i;
		Debug.Log(chid);
		string czid = null;
		if(chid == "guwno"){
			czid = this.lastChid;
			Debug.Log(" czid gunwo zatem czid: " + czid);
		}else{
			this.lastChid = chid;
			czid = chid;

		}
		Debug.Log("szukany: " + czid);
		for(i = 0; i < challengesArray.length(); i++){
			
			json singleChallenge = challengesArray.getObject(i);
			
			
			if(singleChallenge.getString("chid") == czid){
				
				this.currentChid = singleChallenge.getString("chid");
				
				// Copies the type code, the goal from record0, the prize through RenderPrize and
				// the time left into mainSteering.
				this.mainSteering.challengeType = SetChallengeType(singleChallenge.getString("type"));
				this.mainSteering.multiChid = int.Parse(singleChallenge.getString("chid"));
				this.mainSteering.multiGoalValue = int.Parse(singleChallenge.getString("record0"));
				this.mainSteering.multiPrizeValue = RenderPrize(singleChallenge.getString("prize"));
				this.mainSteering.multiTimeLeft_s = timeStamp.CalcTimeLeft(int.Parse(singleChallenge.getString("end_time")));
				// A player above the entry's level_max is blocked. For example, level_max 150 with
				// skill 200 shows the too-low-skill panel and no run starts.
				if(allToInt.Parse(singleChallenge.getString("level_max"))< this.skill){
				 tooLowSkillPanel.GetComponent<UIPanel>().enabled = true;
				 TweenAlpha.Begin(this.tooLowSkillPanel, 0.5f, 1f);
				 tooLowSkillLabel.GetComponent<UILabel>().text = "Skill lower than " + singleChallenge.getString("level_max") + " required to join";
				 escapeHW.SetActive(24);
				}else{
					// The run starts first, then the panels for lastType fade out over 0.5 s; an
					// unrecognised lastType is only logged.
					StartCoroutine(this.mainSteering.MultiStart(int.Parse(singleChallenge.getString("seed"))));
					if(lastType == "duel"){
					TweenAlpha.Begin(this.customMulti1_panel, 0.5f, 0);
					TweenAlpha.Begin(this.customMulti2_panel, 0.5f, 0);
					TweenAlpha.Begin(this.duelGameOver, 0.5f, 0);
					}else if(lastType == "platform"){
					Debug.Log("platformwar");
					TweenAlpha.Begin(this.multiWarPanel, 0.5f, 0);
					TweenAlpha.Begin(this.recruitPanel, 0.5f, 0);
					TweenAlpha.Begin(this.platformGameOver, 0.5f, 0);
					}else if(lastType == "chal"){
					 TweenAlpha.Begin(this.challengesPanel, 0.5f, 0);
					 TweenAlpha.Begin(this.challengesPanel2, 0.5f, 0);
					 TweenAlpha.Begin(this.challengeGameOver, 0.5f, 0);
					}else Debug.Log("unsupported multiplayer game type");
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Searches customChallengesArray the same way and copies the opponent score, prize and
	/// currency into mainSteering. If the level check passes, it joins through WannaJoinCustom
	/// instead of starting the run directly.
	/// </summary>
	public virtual void customChallengeNumber(string chid){
		
		int i;
		Debug.Log(chid);
		string czid = null;
		if(chid == "guwno"){
			czid = this.lastChid;
			Debug.Log(" czid gunwo zatem czid: " + czid);
		}else{
			this.lastChid = chid;
			czid = chid;

		}
		Debug.Log("szukany: " + czid);
		for(i = 0; i < this.customChallengesArray.length(); i++){
			
			json singleChallenge = customChallengesArray.getObject(i);
			
			
			if(singleChallenge.getString("chid") == czid){
				
				this.currentChid = singleChallenge.getString("chid");
				
				this.mainSteering.challengeType = SetChallengeType(singleChallenge.getString("type"));
				this.mainSteering.multiChid = int.Parse(singleChallenge.getString("chid"));
				this.mainSteering.customOpScore = int.Parse(singleChallenge.getString("record0"));
				this.mainSteering.customPrize = int.Parse(singleChallenge.getString("prize"));
				this.mainSteering.customPrizeType = int.Parse(singleChallenge.getString("currency"));
				if(int.Parse(singleChallenge.getString("level_max"))< this.skill){
				 tooLowSkillPanel.GetComponent<UIPanel>().enabled = true;
				 TweenAlpha.Begin(this.tooLowSkillPanel, 0.5f, 1f);
				 tooLowSkillLabel.GetComponent<UILabel>().text = "Skill lower than " + singleChallenge.getString("level_max") + " required to join";
				 escapeHW.SetActive(24);
				}else{
					StartCoroutine(WannaJoinCustom(this.currentChid, int.Parse(singleChallenge.getString("currency")), int.Parse(singleChallenge.getString("prize"))));
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Codes 1 to 5 follow the same type order as ChallengeName; anything else, null included,
	/// gives 0.
	/// </summary>
	public virtual int SetChallengeType(string type){
		switch (type){
			case "score":
				return 1;
			case "distance":
				return 2;
			case "nearmiss":
			    return 3;
			case "time":
			    return 4;
			case "topspeed":
			    return 5;
		}
		return 0;
	}
	
	/// <summary>
	/// Builds the target line: distance, near-miss and time records get units, while score and
	/// topspeed show the bare record. An unknown type returns null.
	/// </summary>
	public virtual string ParseRecord(string record, string type){
		string resultMessage = null;
		switch (type){
			case "score":
				resultMessage = "target: " + record;
			break;
			case "distance":
				resultMessage = "target: " + record +" meters";
			break;
			case "nearmiss":
				resultMessage = "target: " + record + " near misses";
			break;
			case "time":
				resultMessage = "target: survive " + record + " secs";
			break;
			case "topspeed":
				resultMessage = "target: " + record;
			break;
		}
		return resultMessage;
	}
	
	/// <summary>
	/// Fetches under "challenges" like Get, but fills the platform-war panel from entries whose
	/// platform_challenge is "1" and that have started. Every running entry writes the same labels,
	/// so the last such entry in the array is the one shown. The error check sits inside the cancel
	/// check, so a cancelled request is ignored even when it failed.
	/// </summary>
	public virtual  IEnumerator CreateWarGui(){
		
		this.showLoading();
		this.gettingCancelled = 0;
		statusLabel.text = "connecting...";
		//czy dostep android/ios
			if( Application.internetReachability == NetworkReachability.NotReachable )
			{
				statusLabel.text = "check internet connection";
			}else
			{
		lastType = "platform";
		statusLabel.text = "connecting...";
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		string js = "{";
		js += DataspinManager.CreateJson ("action", "challenges", true);
		js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt ("uid").ToString(), false);
		js += "}";
		

		url += DS_Encrypt.scrambleJson(js);
		
			w = new WWW(url);
			yield return w;
		
		if(this.gettingCancelled == 0){
	 		if(!string.IsNullOrEmpty(w.error))
			{
				iTween.Stop(this.gameObject);
				this.loadingCircle.Stop();
				statusLabel.text = "server unavailable";
				yield break;
			}

			statusLabel.text = "success!";
			this.loadingCircle.Stop();
			iTween.Stop(this.gameObject);
			
			yield return new WaitForSeconds(0.1f);
			
			json parsed = json.fromString(w.text);
			challengesArray = parsed.getArray("challenges");
			statusLabel.text = "loading";
			
			(multiWarPanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
			 
			
			int i;
			bool thereIs = false;
			bool foundButDidNotStarted = false;
			for(i = 0; i < challengesArray.length(); i++){
				json singleChallenge = challengesArray.getObject(i);
				if(singleChallenge.getString("platform_challenge") == "1") {
				if(int.Parse(singleChallenge.getString("start_time")) <= timeStamp.TimestampNow()) {
				thereIs = true;
				NGUITools.SetActive(multiWarPanel, true);
				platformPrize.GetComponent<UILabel>().text = "Prize: " + RenderPrize(singleChallenge.getString("prize")) + " credits!";
				iAttempts.GetComponent<UILabel>().text = singleChallenge.getString("players_no_ios");
				Debug.Log(singleChallenge.getString("players_no_ios"));
				iValue.GetComponent<UILabel>().text = singleChallenge.getString("score_total_ios");
				aAttempts.GetComponent<UILabel>().text = singleChallenge.getString("players_no_android");
				aValue.GetComponent<UILabel>().text = singleChallenge.getString("score_total_android");
				warTimeLeft.GetComponent<UILabel>().text =  timeStamp.CalcTimeLeft(int.Parse(singleChallenge.getString("end_time")));
				joinWarButton.name = singleChallenge.getString("chid");
				
				// Average score per player on each platform. For example, iOS 6000 over 10 players
				// gives 600 and Android 2000 over 5 gives 400. A total of "0" forces 0, which also
				// covers 0/0, a NaN in float division.
				float iosSkill = int.Parse(singleChallenge.getString("score_total_ios"))/ (float)int.Parse(singleChallenge.getString("players_no_ios"));
				Debug.Log(singleChallenge.getString("players_no_ios"));
				float androidSkill = int.Parse(singleChallenge.getString("score_total_android"))/ (float)int.Parse(singleChallenge.getString("players_no_android"));
				
				if(singleChallenge.getString("score_total_ios") == "0") iosSkill = 0;
				if(singleChallenge.getString("score_total_android") == "0") androidSkill = 0;
				
				iSkill.GetComponent<UILabel>().text = przecinek.Dodaj(iosSkill.ToString("f0"));
				aSkill.GetComponent<UILabel>().text = przecinek.Dodaj(androidSkill.ToString("f0"));
				
				mainSteering.platformWarAvgScore_1 = iosSkill;
				mainSteering.platformWarAvgScore_2 = androidSkill;
				mainSteering.platformWarPrize = RenderPrize(singleChallenge.getString("prize"));
				
				// iOS share of the summed averages, 600/(600+400) = 0.6, or 0 when the sum is 0.
				// The players bar uses head counts instead, 10/max(1, 15) ≈ 0.67, where the max
				// keeps an empty war from dividing by zero.
				dominationBar.GetComponent<UISlider>().sliderValue = iosSkill + androidSkill > 0 ? (iosSkill/(iosSkill*1f + androidSkill*1f)) : 0;
				playersBar.GetComponent<UISlider>().sliderValue = (int.Parse(singleChallenge.getString("players_no_ios"))/Mathf.Max(1f, int.Parse(singleChallenge.getString("players_no_ios"))*1f+int.Parse(singleChallenge.getString("players_no_android"))*1f));
				scoreBar.GetComponent<UISlider>().sliderValue = iosSkill + androidSkill > 0 ? (iosSkill/(iosSkill*1f + androidSkill*1f)) : 0;
				
				// Ties, including both averages at zero, get the Android text.
				if(iosSkill > androidSkill) dominatonLabel.GetComponent<UILabel>().text = "Come on droid gamers! igamers are dominating!"; else dominatonLabel.GetComponent<UILabel>().text = "droid gamers are dominating!";
				} else {
					// An entry that has not started records its start_time; if several exist, the
					// last one read sets the countdown.
					foundButDidNotStarted = true;
					warStartDate = int.Parse(singleChallenge.getString("start_time"));
				}
				}
			}
			// With no running war the status reads "temporary armistice", unless an upcoming war
			// was found, in which case timeToWarStart formats the wait.
			if(!thereIs){
				if(!foundButDidNotStarted){
				statusLabel.text = "temporary armistice";
				}else{
					statusLabel.text = timeStamp.timeToWarStart(this.warStartDate);
				}
			}else{
			
			this.hideLoading();
			TweenAlpha.Begin ( this.multiWarPanel, 1f, 1f );
			(recruitPanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
			TweenAlpha.Begin ( this.recruitPanel, 1f, 1f );
			
			} 
		
		}
		
		}
	}
	
	/// <summary>
	/// Adds one listing for each entry with platform_challenge "0" whose start_time is before now
	/// and end_time after now. Children are matched by name and filled. "background" and "ranking"
	/// are renamed to the chid and the array index, so those objects' names carry the data.
	/// </summary>
	public virtual void CreateChallengesGUI(){
		int i = 0;
		bool foundAny = false;
		for(i = 0; i < challengesArray.length(); i++){
			json singleChallenge = challengesArray.getObject(i);
			if(singleChallenge.getString("platform_challenge") == "0"){
			if(allToInt.Parse((singleChallenge.getString("start_time"))) < timeStamp.TimestampNow()){
			if(allToInt.Parse((singleChallenge.getString("end_time"))) > timeStamp.TimestampNow()){
				GameObject challenge = (GameObject)Instantiate(challengeListing, this.transform.position, Quaternion.identity);
				challenge.transform.parent = challengesPanel.transform;
				challenge.transform.localScale = new Vector3(1, 1, 1);
				challenge.transform.localPosition = new Vector3(1, 1, 1);
				
				foundAny = true;
				
				Component[] tsfs = challenge.GetComponentsInChildren(typeof(Transform));
				foreach (Transform ui in tsfs) 
				{
				 if(ui.gameObject.name == "creditsToWin"){
				    ui.gameObject.GetComponent<UILabel>().text = RenderPrize(singleChallenge.getString("prize"));
				 }else if(ui.gameObject.name == "challengeType"){
					ui.gameObject.GetComponent<UILabel>().text = ChallengeName(singleChallenge.getString("type"));
				 }else if(ui.gameObject.name == "toBeat"){
					ui.gameObject.GetComponent<UILabel>().text = ParseRecord(przecinek.Dodaj(singleChallenge.getString("record0")), singleChallenge.getString("type"));
					// When the stored myMultiUid equals winner0, the target text is replaced by
					// the player's own record.
					if (singleChallenge.getString("winner0") == PlayerPrefs.GetInt("myMultiUid").ToString())
						ui.gameObject.GetComponent<UILabel>().text = "I'm dominating! (" + singleChallenge.getString("record0") + ")";
				  }else if(ui.gameObject.name == "background"){
				    ui.gameObject.name = singleChallenge.getString("chid");
				  }else if(ui.gameObject.name == "ranking"){
					ui.gameObject.name = i.ToString();
				  }else if(ui.gameObject.name == "timeLeft"){
					ui.gameObject.GetComponent<UILabel>().text = timeStamp.CalcTimeLeft(int.Parse(singleChallenge.getString("end_time")));
				  }else if(ui.gameObject.name == "playersNumber"){
					ui.gameObject.GetComponent<UILabel>().text = "attempts so far: " + singleChallenge.getString("players_no");
				  }
				   // This call runs once per child transform, but its per-chid PlayerPrefs flag
				   // keeps repeat calls from scheduling a second notification.
				   calculatePushTime(singleChallenge.getString("chid"), int.Parse(singleChallenge.getString("end_time")));
				}
			}
			}
			}
		}
		// With no live challenge the status label says so and the loading panel stays; the grid is
		// repositioned and faded in either way.
		if(!foundAny){
			statusLabel.alpha = 1;
			statusLabel.text = "no challenges\nsorry :(\nStay tuned!";
		}else{
		challengesPanel.GetComponent<UIGrid>().Reposition();
		TweenAlpha.Begin ( this.challengesPanel, 1f, 1f );
		(challengesPanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
		(challengesPanel2.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
		TweenAlpha.Begin ( this.challengesPanel2, 1f, 1f );
		this.hideLoading();}
		
		challengesPanel.GetComponent<UIGrid>().Reposition();
		TweenAlpha.Begin ( this.challengesPanel, 1f, 1f );
	}
	
	/// <summary>
	/// Scans from ii and adds a listing for each live entry whose level_max exceeds skill, until jj
	/// reaches ile or the array ends.
	/// </summary>
	public virtual void CreateCustomChallengesGUI(){
		bool foundAny = false;
		Debug.Log("rezuje custów: " + this.ile + ", ilosc czelendzow: " + this.customChallengesArray.length());
		
		// Clamps the target to the array size, so with 10 entries ile becomes 10 even right after
		// LoadMoreCustoms.
		if (ile > this.customChallengesArray.length()) ile = this.customChallengesArray.length();
		
		while(jj < ile && ii < this.customChallengesArray.length()){
			
			if (ile > this.customChallengesArray.length()) ile = this.customChallengesArray.length();
			
			json singleChallenge = customChallengesArray.getObject(ii);
			if(allToInt.Parse((singleChallenge.getString("start_time"))) < timeStamp.TimestampNow()){
			if(allToInt.Parse((singleChallenge.getString("end_time"))) > timeStamp.TimestampNow()){
			
			// An entry whose level_max is not above the player's skill is skipped and does not
			// count toward jj.
			if(allToInt.Parse((singleChallenge.getString("level_max"))) > skill){
			
			jj++;
				GameObject customChallenge = (GameObject)Instantiate(customChallengeListing, this.transform.position, Quaternion.identity);
				customChallenge.transform.parent = customChallengesPanel.transform;
				customChallenge.transform.localScale = new Vector3(1, 1, 1);
				customChallenge.transform.localPosition = new Vector3(1, 1, 1);
				
				foundAny = true;
				
				Component[] tsfs = customChallenge.GetComponentsInChildren(typeof(Transform));
				foreach (Transform ui in tsfs) 
				{
					// trueStake appends to the prefab's existing text: "V$ " goes before the prize
					// for any currency other than "0", and " credits" goes after it for "0".
					if(ui.gameObject.name == "trueStake"){
					
					if(singleChallenge.getString("currency") != "0")
					ui.gameObject.GetComponent<UILabel>().text += "V$ ";
				    ui.gameObject.GetComponent<UILabel>().text += singleChallenge.getString("prize");
				    if(singleChallenge.getString("currency") == "0")
				    ui.gameObject.GetComponent<UILabel>().text += " credits";
				 
				 }else if(ui.gameObject.name == "challengeType"){
					ui.gameObject.GetComponent<UILabel>().text = ChallengeName(singleChallenge.getString("type")) + " challenge";
				  }else if(ui.gameObject.name == "toBeat"){
					// The "name" field holds the creator's skill as sent by the create-duel
					// requests.
					RenderDifficulty(singleChallenge.getString("name"), ui.gameObject.GetComponent<UILabel>());
				  }else if(ui.gameObject.name == "background"){
				    ui.gameObject.name = singleChallenge.getString("chid");
				  }else if(ui.gameObject.name == "timeLeft"){
					ui.gameObject.GetComponent<UILabel>().text = timeStamp.CalcTimeLeft(int.Parse(singleChallenge.getString("end_time")));
				  }else if(ui.gameObject.name == "playerNick"){
					ui.gameObject.GetComponent<UILabel>().alpha = 0;
				   }
				}
				// After the ile-th listing, a load-more button is added unless this entry is the
				// last in the array. For example, with 60 eligible entries and ile 25, the 25th
				// listing comes at ii 24; 25 is not 60, so the button appears.
				if(jj == ile)
				if(ii + 1 != this.customChallengesArray.length()){
					Debug.Log("rezuje guwno do loadowania more");
					GameObject loadMore = (GameObject)Instantiate(this.customChallengeLoadMore, this.transform.position, Quaternion.identity);
					loadMore.transform.parent = customChallengesPanel.transform;
					loadMore.transform.localScale = new Vector3(32, 32, 1);
					loadMore.transform.localPosition = new Vector3(1, 1, 1);
				}
				
				
				
			}
			}
			}
			
			// ii advances for every entry examined, eligible or not, so LoadMoreCustoms resumes
			// right after the last one checked.
			ii++;
		}
		if(!foundAny){
			statusLabel.alpha = 1;
			statusLabel.text = "no challenges\nsorry :(\nStay tuned!";
		}else{
		customChallengesPanel.GetComponent<UIGrid>().Reposition();
		TweenAlpha.Begin ( this.customChallengesPanel, 1f, 1f );
		(customChallengesPanel.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
		(customChallengesPanel2.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
		TweenAlpha.Begin ( this.customChallengesPanel2, 1f, 1f );
		this.hideLoading();}
		
		customChallengesPanel.GetComponent<UIGrid>().Reposition();
		TweenAlpha.Begin ( this.customChallengesPanel, 1f, 1f );
	}
	
	/// <summary>
	/// Runs only when gcmNotificationsState is 0. It schedules one local notification 10800 s
	/// before end_time, and the chid itself is the PlayerPrefs key that marks it scheduled. For
	/// example, end_time 100000 and now 80000 give 89200 and a delay of 9200 s. At now 95000 that
	/// moment has passed and nothing is scheduled.
	/// </summary>
	public virtual void calculatePushTime(string chid, int end_time){

		if(PlayerPrefs.GetInt("gcmNotificationsState") == 0){
			 int timeminus = 10800; // 3 hours
			 
			 int mathEndTime = end_time-timeminus;
		
			 if(PlayerPrefs.GetInt(chid) == 0 && mathEndTime > timeStamp.TimestampNow()){
				int delay = (int)(mathEndTime-timeStamp.TimestampNow());
				EtceteraAndroid.scheduleNotification(delay, "Voxel Rush Challenge!", "Current challenge closes in 3 hours. Hurry!", "Current challenge closes in 3 hours. Hurry!", null);
				PlayerPrefs.SetInt(chid, 1);
			}
		}
	}
	/// <summary>
	/// Checks device reachability, then requests a public site and the game server's host in turn.
	/// Only if both succeed does it start Get for "norm" or GetCustoms for "custom". Any failure
	/// shows the check-connection text and stops the loading tweens, and other param values start
	/// nothing.
	/// </summary>
	public virtual IEnumerator CheckInternetConnection(string param){
		if( Application.internetReachability == NetworkReachability.NotReachable )
				{
					statusLabel.text = "Check internet connection";
					statusLabel.alpha = 1;
					this.loadingCircle.Stop();
					iTween.Stop(this.gameObject);
				}else{
					WWW testPing = new WWW("http://www.google.com");
					yield return testPing;

					if( string.IsNullOrEmpty(testPing.error))
					{
						testPing = new WWW("http://www.dataspin.io");
						yield return testPing;
						
						if( string.IsNullOrEmpty(testPing.error))
						{
							challengesPanel.GetComponent<UIPanel>().alpha = 0;
							if(param == "norm")StartCoroutine(Get());
							else if(param == "custom")StartCoroutine(GetCustoms());
						} else
						{
							statusLabel.text = "Check internet connection";
							statusLabel.alpha = 1;
							this.loadingCircle.Stop();
							iTween.Stop(this.gameObject);
						}
					} else
					{
						statusLabel.text = "Check internet connection";
						statusLabel.alpha = 1;
						this.loadingCircle.Stop();
						iTween.Stop(this.gameObject);
					}
				}
     
    }
	public virtual void Main () {}
}
