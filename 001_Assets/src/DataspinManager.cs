/*
 * Talks to a remote analytics and save service for the game. Every request is built the same way:
 * a flat JSON string is assembled with CreateJson, scrambled by DS_Encrypt, appended to an
 * entrypoint query string and sent as a WWW GET inside a coroutine. Start fetches a user id, which
 * opens a session, then checks credit eligibility and balance, and the balance step finally asks a
 * sibling component to replay queued requests. Static senders push failed URLs onto that queue
 * through SaveRequest, while CloudSave, DataSync and CloudLoad move coins and upgrade levels
 * between local encrypted prefs and the server, with CloudLoad filling the fields that
 * LoadProgress later commits.
 */
using System.Collections;

using UnityEngine;
using System;

using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

[System.Serializable]

public class DataspinManager : MonoBehaviour
{
	public string appdataUrl		= "http://prod.dataspin.io/appdata.php";
	public int aid					= 0;
	public string scid;
	public int version				= 0;
	/// <summary>
	/// Set to 1 or 0 by isElgibleForCredits from the server reply; Start resets it to 0 before any
	/// reply arrives.
	/// </summary>
	public int elgibleForCredits	= 0;
	public GetCountry GetCountry;
	
	/// <summary>
	/// Day-of-year plus year key built in Start, used by GetBalance as a suffix so the invitation
	/// count is stored separately for each calendar day.
	/// </summary>
	public string data;
	public bool inProgress			= false;
	
	public mainSteering mainSteering;
	
	public GameObject cloudSaveSuccessPanel;
	public UILabel cloudSaveInfoLabel;
	
	/// <summary>
	/// Shared with SaveItem and SaveCoins: each successful save adds 0.1 here, and CloudSave polls
	/// it to draw the progress label.
	/// </summary>
	public float saveProgress		= 0;
	/// <summary>
	/// Raised by any SaveItem or SaveCoins network error; CloudSave stops its wait loop and shows
	/// the failure text when it sees it.
	/// </summary>
	public bool saveFailed			= false;
	
	public json purchasesArray;
	
	/// <summary>
	/// The level fields below are filled only by CloudLoad from the server purchase list and are
	/// written to local prefs only by LoadProgress.
	/// </summary>
	public int immune_level	= 0;
	public int slowmo_level	= 0;
    public int freq_level	= 0;
    public int points_level	= 0;
    public int event_level	= 0;
    public int event_b_level	= 0;
    public int nearMiss_level	= 0;
    public int comboWait_level	= 0;
    public int accel_level	= 0;
    /// <summary>
    /// Coin total read back from the server by CloudLoad; LoadProgress stores it as local cash.
    /// </summary>
    public int coins_b		= 0;
	
	public GameObject progressLoadPanel;
	
	public GameObject progressInfo;
	public loadingCircle progressLoading;
	public loadingCircle progressLoading_2;
	/// <summary>
	/// Player level computed by levelSystem from the server distance in CloudLoad.
	/// </summary>
	public int lLevel = 0;
	
	public string[] requests;
	public string stringRequests;
	public int requestsNumber;
	public int requestsMax;
	
	public escapeHW escapeHW;
	
	public GameObject dataSyncPanel;
	public loadingCircle dataSyncCircle;
	public UILabel dataSyncInfo;
	
	public levelSystem levelSystem;
	
	/// <summary>
	/// Guards RozpoczecieSesji so a second call after a successful start sends nothing.
	/// </summary>
	public bool sessionInProgress;
	
	public cashAndCreditsLevel cashWidget;
	
	public static void log(string msg)
	{
		// Every log line carries the same prefix so these messages can be filtered in the console.
		DebugToConsole.log("DS: " + msg);
	}
	
	public static string CreateJson(string pref, string value, bool comma)
	{
		// Maps the bool form onto the int form: true appends a trailing comma, false leaves the
		// pair as the last one in the object.
		return CreateJson(pref, value, comma ? 1 : 0);
	}
	public static string CreateJson(string pref, string value, int type)
	{
		// Both key and value are wrapped in quotes, so numbers are sent as strings too; for
		// example CreateJson("uid", "42", 1) yields "uid" : "42", with the comma, ready for the
		// next pair.
		string tempstring = "\"" + pref + "\" : \"" + value + "\"";
		
		// Only type 1 appends a comma; callers pass 0 for the final pair so the closing brace
		// follows directly.
		if(type == 1)
		{
			tempstring = tempstring + ",";
		}
		
		return tempstring;
	}
	
	void Start()
	{
		// The uid request runs first because every later request carries the uid; on success it
		// starts the session itself.
		StartCoroutine(GetUid());
		
		elgibleForCredits = 0;
		
		// For example day 45 gives "45_" followed by the year.
		data = DateTime.Now.DayOfYear + "_" + DateTime.Now.Year;
	}
	
	public IEnumerator GetUid()
	{
		log("getting uid...");
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "getuid", 1);
		jsonstring += DataspinManager.CreateJson("device_id", SystemInfo.deviceUniqueIdentifier, 1);
		jsonstring += DataspinManager.CreateJson("device_type", SystemInfo.deviceModel, 1);
		
		// The GCM id is added only when one was stored, so the pair is simply absent otherwise.
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("gcm")))
		{
			jsonstring += DataspinManager.CreateJson("GCM_device_id", PlayerPrefs.GetString("gcm"), 1);
			Debug.Log("GCM_device_id: " + PlayerPrefs.GetString("gcm"));
		}

		// The IP pair is skipped when the device reports no network at all.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			jsonstring += DataspinManager.CreateJson("ip", Network.player.ipAddress, 1);
		}
		
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("playerId")))
		{
			jsonstring += DataspinManager.CreateJson("gpuid", PlayerPrefs.GetString("playerId"), 1);
		}
		
		jsonstring += DataspinManager.CreateJson("av", version.ToString(), 1);
		// Platform is the last pair and so is written without a comma.
		jsonstring += DataspinManager.CreateJson("platform", "a", 0);
		jsonstring += "}";

		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		// The scrambled JSON becomes the data query parameter of the GET request.
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW (url);
	
		// Yielding the WWW object suspends the coroutine until the download finishes or fails.
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			log("uid get failed");
			Debug.Log(w.error);
			yield break;
		}
		else
		{
			Debug.Log("GetUid_response: " + w.text);

			json parsed = json.fromString(w.text);
			
			// A reply is accepted only when error_code is 0; other values are logged and no uid is
			// stored.
			if (parsed.getNumber("error_code") == 0)
			{
				log("uid set!");
				// The numeric uid is stored as an int in PlayerPrefs; every later request reads it
				// back from there.
				PlayerPrefs.SetInt("uid", (int)parsed.getNumber("uid"));
				Debug.Log("uid set");
				
				// The session is started by name, so it runs as a separate coroutine after the uid
				// is known.
				StartCoroutine("RozpoczecieSesji");
			}
			else
			{
				log("uid get failed");
				Debug.Log("failed to get uid: " + w.text);
			}
		}
	}
	
	public IEnumerator RozpoczecieSesji()
	{
		if(sessionInProgress == false)
		{
			log("session start...");
			
			// PlayerPrefs returns 0 for a missing key, so 0 means no uid yet; GetUid is started
			// instead, and its success path calls back into this method.
			if(PlayerPrefs.GetInt("uid")==0)
			{
				StartCoroutine(GetUid());
			}
			else
			{
				string jsonstring = "{";
				jsonstring += DataspinManager.CreateJson("action", "appdata", 1);
				jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
				jsonstring += DataspinManager.CreateJson("av", version.ToString(), 0);
				jsonstring += "}";
				
				string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
				url += DS_Encrypt.scrambleJson (jsonstring);
				
				WWW w = new WWW(url);
				
				yield return w;
				
				if (!string.IsNullOrEmpty(w.error))
				{
					// On a network error the session flag stays false, so a later call can retry.
					yield break;
				}

				log("sess started");
				sessionInProgress = true;
				// Stores the session id from the reply before the follow-up requests run;
				// ZakonczenieSesji later sends it back.
				Przetworzenie(w.text);
				
				StartCoroutine(isElgibleForCredits());
				StartCoroutine(GetBalance());
				
				// SendMessage delivers GetPrices to every component on this GameObject that
				// defines it.
				gameObject.SendMessage("GetPrices");
			}
		}
	}
	
	public IEnumerator isElgibleForCredits()
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "getcoinsamount", 1);
		jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		// With error_code 1 eligibility depends on the device_id number: 0 makes the player
		// eligible, anything else does not.
		if(parsed.getNumber("error_code")==1)
		{
			if(parsed.getNumber("device_id") ==  0)
			{
				elgibleForCredits = 1;
			}
			else
			{
				elgibleForCredits = 0;
			}
		}
		else if(parsed.getNumber("error_code")==0)
		{
			// With error_code 0 the player is eligible only when purchases_no is exactly the
			// string "0"; any other value, including a missing one, clears eligibility.
			if(parsed.getString("purchases_no")=="0")
			{
				elgibleForCredits = 1;
			}
			else
			{
				elgibleForCredits = 0;
			}
		}
	}
	
	/// <summary>
	/// message[0] is the queue index of the request and message[1] the full URL that was saved
	/// earlier, so the request is resent unchanged.
	/// </summary>
	public IEnumerator executeRequestFromTape(string[] message)
	{
		WWW w = new WWW(message[1]);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			Debug.Log("tape: server unreachable");
			// Failure is reported back to the queue owner on this GameObject instead of removing
			// the entry, so it stays queued.
			gameObject.SendMessage("reportUnsuccesfulRequest");
			
			yield break;
		}
		else
		{
			json parsed = json.fromString(w.text);
			Debug.Log(w.text);
			
			if(parsed.getNumber("error_code") == 0)
			{
				Debug.Log("tape: request successfuly executed!");
				// int.Parse turns the stored index back into a number; a non-numeric index would
				// throw here before removeRequest is sent.
				gameObject.SendMessage("removeRequest", int.Parse(message[0]));
			}
			else
			{
				Debug.Log("tape: corrupted url: " + message[1]);
				gameObject.SendMessage("reportUnsuccesfulRequest");
			}
		}
	}
	
	public IEnumerator DataSync(bool isManual)
	{
		// Only a manual sync shows the panel and spinner; automatic syncs run silently but follow
		// the same server logic.
		if(isManual)
		{
			(dataSyncPanel.GetComponent("UIPanel") as UIPanel).enabled =true;
			TweenAlpha.Begin(dataSyncPanel, 0.5f, 1);
			dataSyncCircle.Hejka();
		}
	
		int total_coins_b = 0;
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
		
			string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
			string jsonstring = "{";
			jsonstring += DataspinManager.CreateJson("action", "getcoinsamount", 1);
			jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 0);
			jsonstring += "}";
		
			url += DS_Encrypt.scrambleJson (jsonstring);
		
			WWW w = new WWW(url);
		
			yield return w;
		
			if (!string.IsNullOrEmpty(w.error))
			{
		
				dataSyncInfo.text = "there was a network related problem, please check your internet connection and try again later";
			
				if(isManual)
				{
					dataSyncCircle.Stop();
					yield return new WaitForSeconds(3);
					TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
				}
			
				yield break;
			}
		
			json parsed = json.fromString(w.text);
		
			Debug.Log(w.text);
		
			if(parsed.getNumber("error_code")==0)
			{
				// The server total arrives as a string and may carry a decimal part; it is parsed
				// with invariant culture and truncated, so "120.0" becomes 120 on any device
				// locale.
				total_coins_b = (int)float.Parse(parsed.getString("total_coins_B"), CultureInfo.InvariantCulture.NumberFormat);
			
				Debug.Log("stan sucessfully get: " + total_coins_b);
		
			}
			else
			{
				if(isManual)
				{
					dataSyncInfo.text = "there was a uncommon problem, please try again later";
					dataSyncCircle.Stop();
					yield return new WaitForSeconds(3);
					TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
				}
			
				yield break;
			}
		
			// Local cash is taken as an absolute value before it is compared with the server
			// total.
			int kasa = Mathf.Abs(CryptoPlayerPrefs.GetInt("cash"));
			
			yield return new WaitForSeconds(0.5f);
			
			// Reconciliation keeps the larger of the two totals: if the server holds more, local
			// cash is raised to match; if local holds more, the difference is uploaded. For
			// example local 200 and server 300 sets local cash to 300.
			if(kasa < total_coins_b)
			{
				cashWidget.SetVS(total_coins_b);
				Debug.Log("za malo lokalnie");
				
				CryptoPlayerPrefs.SetInt("cash", total_coins_b);
			}
			else if(kasa == total_coins_b)
			{
				Debug.Log("rowno");
				cashWidget.SetVS(kasa);
			}
			else
			{		
				cashWidget.SetVS(kasa);
				
				Debug.Log("za malo serverowo");
				Debug.Log("lokalnie: "+kasa+", server: "+total_coins_b);
			
				// Upload path, for example local 500 and server 300 sends addcoins with coins
				// "200" and source GAME so the server total rises to 500.
				url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
				jsonstring = "{";
				jsonstring += DataspinManager.CreateJson("action", "addcoins", 1);
				jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
				jsonstring += DataspinManager.CreateJson("coins", Mathf.Abs(kasa-total_coins_b).ToString(), 1);
				jsonstring += DataspinManager.CreateJson("source", "GAME", 0);
				jsonstring += "}";
		
				url += DS_Encrypt.scrambleJson (jsonstring);
		
				WWW ww = new WWW(url);
		
				yield return ww;
		
				if (!string.IsNullOrEmpty(ww.error))
				{
					if(isManual)
					{
						dataSyncInfo.text = "there was a network related problem, please check your internet connection and try again later";
						dataSyncCircle.Stop();
						yield return new WaitForSeconds(3);
						TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
					}

					yield break;
				}
		
				parsed = json.fromString(ww.text);
		
				if(parsed.getNumber("error_code")==0)
				{
					if(isManual)
					{
						print("DS addbalance success!: " + ww.text);
					
						dataSyncInfo.text = "success!";
						dataSyncCircle.Stop();
						TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
					}
			
					// lastSync is recorded only after a successful upload, as whole Unix seconds.
					PlayerPrefs.SetInt("lastSync", (int)GetUnixTime());
				}
				else
				{
					if(isManual)
					{
						dataSyncInfo.text = "there was a uncommon problem, please try again later";
						dataSyncCircle.Stop();
						yield return new WaitForSeconds(3);
						TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
					}
				}
			}
			// The upload branch already closes the panel itself, so this closing step covers only
			// the cases where nothing was uploaded.
			if(isManual && kasa <= total_coins_b)
			{
				dataSyncInfo.text = "success!";
				dataSyncCircle.Stop();
				TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
			}
		}	
		else
		{
			if(isManual)
			{
				dataSyncInfo.text = "please check your internet connection";
				dataSyncCircle.Stop();
				yield return new WaitForSeconds(3);
				TweenAlpha.Begin(dataSyncPanel, 0.5f, 0);
			}
		}
	}
	
	public IEnumerator CloudSave(bool isManual)
	{
		// Progress and failure state are reset here because SaveItem and SaveCoins only add to
		// them.
		saveProgress = 0;
		saveFailed = false;
	
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(isManual)
			{
				(cloudSaveSuccessPanel.GetComponent("UIPanel") as UIPanel).enabled =true;
				TweenAlpha.Begin(cloudSaveSuccessPanel, 0.5f, 1);
				cloudSaveInfoLabel.text = "your progress in being saved";
			}
			

		
			// All saves are started in parallel and not awaited; cash plus one item per upgrade,
			// where the item id is a prefix joined to the current level, for example slomo_3.
			// These prefixes are the ones CloudLoad splits apart again.
			StartCoroutine(SaveCoins(CryptoPlayerPrefs.GetInt("cash"), "GAME", "true"));
			StartCoroutine(SaveItem("inv_"+mainSteering.immune_level, 1));
			StartCoroutine(SaveItem("slomo_"+mainSteering.slowmo_level, 1));
			StartCoroutine(SaveItem("bonus_"+mainSteering.points_level, 1));
			StartCoroutine(SaveItem("spawn_"+mainSteering.freq_level, 1));
			StartCoroutine(SaveItem("acc_"+mainSteering.accel_level, 1));
			StartCoroutine(SaveItem("erate_"+mainSteering.event_level, 1));
			StartCoroutine(SaveItem("epoints_"+mainSteering.event_b_level, 1));
			StartCoroutine(SaveItem("combot_"+mainSteering.comboWait_level, 1));
			StartCoroutine(SaveItem("near_"+mainSteering.nearMiss_level, 1));
			
			// After a short pause the cash total is sent a second time, making eleven requests
			// that can each add 0.1 to saveProgress.
			yield return new WaitForSeconds(0.8f);
			
			StartCoroutine(SaveCoins(CryptoPlayerPrefs.GetInt("cash"), "GAME", "true"));
			
			if(isManual)
			{
				// Waits until enough saves succeed to push the total above 1 or any of them fails;
				// nothing else ends this loop, so it keeps polling while requests are still
				// pending.
				while(saveProgress <= 1 && !saveFailed)
				{
					cloudSaveInfoLabel.text = "progress: "+saveProgress*100+"%";
					yield return new WaitForSeconds(0.1f);
				}
				
				if(saveFailed)
				{
					cloudSaveInfoLabel.text = "there was a network related problem, please check your internet connection and try again later";
					yield return new WaitForSeconds(3);
					TweenAlpha.Begin(cloudSaveSuccessPanel, 0.5f, 0);
					yield break;
				}
			
				cloudSaveInfoLabel.text = "save complete";
				(cloudSaveSuccessPanel.GetComponent("UIPanel") as UIPanel).enabled =true;
				TweenAlpha.Begin(cloudSaveSuccessPanel, 0.5f, 0);
				
				// lastSaveDate is written only on a manual save that completed without a failure.
				PlayerPrefs.SetInt("lastSaveDate", (int)GetUnixTime());
			}
		}
		else
		{
			if(isManual)
			{
				cloudSaveInfoLabel.text = "check internet connection";
				
				// PingPongTween fades the panel in, holds it, and fades it out, so the message
				// disappears by itself.
				StartCoroutine(PingPongTween.AlphaTween(cloudSaveSuccessPanel, 0.5f, 2, 1, 0));
			}
		}
	}

	public IEnumerator CloudLoad()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			progressLoading.Hejka();

            string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
			string jsonstring = "{";
			jsonstring += DataspinManager.CreateJson("action", "getappitems", 1);
			jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
			// with_purchases asks for the purchase list, which is the only source of the upgrade
			// levels read below.
			jsonstring += DataspinManager.CreateJson("with_purchases", "1", 0);
			jsonstring += "}";

			url += DS_Encrypt.scrambleJson (jsonstring);
		
			WWW w = new WWW(url);
			
			yield return w;
			
			if (!string.IsNullOrEmpty(w.error))
			{
				progressLoading.Stop();
				yield break;
			}
			else
			{
				
				print("prices: "+w.text);
				
				json parsed = json.fromString(w.text);
				
				purchasesArray = parsed.getArray("purchases");
				
				int i= 0;
				json k = null;
				string id = null;
				int index = 0;
				string sku = null;
				string param = null;
				int value = 0;
				
				// Each purchase internal_id is split at its first underscore into a sku and a
				// parameter, for example slomo_3 gives sku slomo and level 3, and 3d_module gives
				// the 3d module flag.
				while( i < purchasesArray.length() )
				{
					k = purchasesArray.getObject(i);
					
					id = k.getString("internal_id");
					
					index = id.IndexOf("_");
					
					// Ids without an underscore are skipped without any log.
					if(index>-1)
					{
						sku = id.Substring(0, index);
						Debug.Log("sku: "+sku);
						param = id.Substring(index+1, id.Length-index-1);
						Debug.Log("level: "+param);
						
						// Module entries set a local unlock flag to 1; an unknown sku with module
						// as its parameter changes nothing.
						if(param == "module")
						{
							if(sku == "3d")
							{
								CryptoPlayerPrefs.SetInt("3d_module", 1);
							}
							else if(sku == "rave")
							{
								CryptoPlayerPrefs.SetInt("rave_module", 1);
							}
							else if(sku == "score")
							{
								CryptoPlayerPrefs.SetInt("score_module", 1);
							}
							else if(sku == "shield")
							{
								CryptoPlayerPrefs.SetInt("shield_module", 1);
							}
							else if(sku == "experience")
							{
								CryptoPlayerPrefs.SetInt("experience_module", 1);
							}
							else if(sku == "harvest")
							{
								CryptoPlayerPrefs.SetInt("harvest_module", 1);
							}
						}
						else if(int.TryParse(param, out value))
						{
							value = int.Parse(id.Substring(index+1, id.Length-index-1));
						
							if(sku == "inv")
							{
								immune_level = value;
							}
							else if(sku == "slomo")
							{
								slowmo_level = value;
							}
							else if(sku == "spawn")
							{
								freq_level = value;
							}
							else if(sku == "erate")
							{
								event_level = value;
							}
							else if(sku == "epoints")
							{
								event_b_level = value;
							}
							else if(sku == "bonus")
							{
								points_level = value;
							}
							else if(sku == "near")
							{
								nearMiss_level = value;
							}
							else if(sku == "combot")
							{
								comboWait_level = value;
							}
							else if(sku == "acc")
							{
								accel_level = value;
							}
						}
						else
						{
							// Anything that is neither module nor a number is logged and ignored.
							Debug.Log("unsupported item: "+sku+" : "+param);
						}
					}
					++i;
				}
				
				
				url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
				jsonstring = "{";
				jsonstring += DataspinManager.CreateJson("action", "getcoinsamount", 1);
				// uid is the last pair here, so it is written without a trailing comma.
				jsonstring += DataspinManager.AddUidInfo(0);
				jsonstring += "}";
		
				url += DS_Encrypt.scrambleJson (jsonstring);
		
				w = new WWW(url);
		
				yield return w;
		
				if (!string.IsNullOrEmpty(w.error))
				{
					print("DS Error: "+w.error);
					progressLoading.Stop();
					yield break;
				}
		
				parsed = json.fromString(w.text);
		
				if(parsed.getNumber("error_code")!=0)
				{
					progressLoading.Stop();
					yield break;
				}
		
				// Same invariant-culture parse and truncation as in DataSync; the value is held in
				// coins_b until LoadProgress stores it.
				coins_b = (int)float.Parse(parsed.getString("total_coins_B"), CultureInfo.InvariantCulture.NumberFormat);
		
				//Distance
                url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
				jsonstring = "{";
				jsonstring += DataspinManager.CreateJson("action", "scores", 1);
				jsonstring += DataspinManager.AddUidInfo();
				// A scores request carrying only a timestamp, with no score or distance, is used
				// here to read back the stored distance.
				jsonstring += DataspinManager.CreateJson("et", GetUnixTime().ToString(), 0);
				jsonstring += "}";
		
				url += DS_Encrypt.scrambleJson (jsonstring);
		
				w = new WWW(url);
		
				yield return w;
		
				if (!string.IsNullOrEmpty(w.error))
				{
					print("DS Error: "+w.error);
					progressLoading.Stop();
					yield break;
				}
		
				parsed = json.fromString(w.text);
		
				// The distance is passed to levelSystem, and the level it returns is kept for both
				// the summary label and LoadProgress.
				int distance = (int)parsed.getNumber("distance");
				
				lLevel = levelSystem.SetLevel(distance);
				
				// The spinner stops and the summary panel appears only after all three requests
				// succeed; any earlier failure just stops the spinner and keeps the current local
				// progress.
				progressLoading.Stop();
				TweenAlpha.Begin(progressLoadPanel, 0.5f, 1);
				escapeHW.activePanel = 82;
				
				(progressLoadPanel.GetComponent("UIPanel") as UIPanel).enabled =true;
				
				(progressInfo.GetComponent("UILabel") as UILabel).text = "invulnerability level: "+immune_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nslow motion level: "+slowmo_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nbonus spawn level: "+freq_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nevent frequency level: "+event_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nevent points level: "+event_b_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nbonus points level: "+points_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nnear miss level: "+nearMiss_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\ncombo time level: "+comboWait_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nacceleration level: "+accel_level;
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\ncash: "+przecinek.Dodaj(coins_b)+" V$";
				(progressInfo.GetComponent("UILabel") as UILabel).text += "\nlevel: "+lLevel;
			}
		}
		else
		{
			// Without a network only the cloud save panel shows the message; the load spinner is
			// never started.
			cloudSaveInfoLabel.text = "check internet connection";
				
			StartCoroutine(PingPongTween.AlphaTween(cloudSaveSuccessPanel, 0.5f, 2, 1, 0));
		}
	}
	
	/// <summary>
	/// Writes the values fetched by CloudLoad into local prefs, so it must run after a successful
	/// CloudLoad; otherwise the field defaults of 0 overwrite local progress.
	/// </summary>
	public IEnumerator LoadProgress()
	{
		progressLoading_2.Hejka();

		CryptoPlayerPrefs.SetInt("immune_level", immune_level);
		CryptoPlayerPrefs.SetInt("slowmo_level", slowmo_level);
		CryptoPlayerPrefs.SetInt("freq_level", freq_level);
		// Some local keys differ from the field names, for example event_level is stored under
		// event_f_level and comboWait_level under comboTime_level.
		CryptoPlayerPrefs.SetInt("event_f_level", event_level);
		CryptoPlayerPrefs.SetInt("event_b_level", event_b_level);
		CryptoPlayerPrefs.SetInt("points_level", points_level);
		CryptoPlayerPrefs.SetInt("comboTime_level", comboWait_level);
		CryptoPlayerPrefs.SetInt("nearMiss_level", nearMiss_level);
		CryptoPlayerPrefs.SetInt("accel_level", accel_level);
		CryptoPlayerPrefs.SetInt("cash", coins_b);
		PlayerPrefs.SetInt("player_level", lLevel);
		
		// The three second wait keeps the spinner visible before the fade and the scene change.
		yield return new WaitForSeconds(3);
		
		progressLoading_2.Stop();
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", 1, "ignoretimescale", true));

        // Loads the scene named gra, which reads the progress just written.
        Application.LoadLevel("gra");
    }
	
	public IEnumerator ZakonczenieSesji()
	{
		log("ending sess...");
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "appdata", 1);
		jsonstring += DataspinManager.AddUidInfo();
		// Sends back the session id that Przetworzenie stored when the session started.
		jsonstring += DataspinManager.CreateJson("sid", PlayerPrefs.GetInt("sessid").ToString(), 1);
		jsonstring += DataspinManager.CreateJson("GCM_device_id", PlayerPrefs.GetString("gcm"), 1);
		jsonstring += DataspinManager.CreateJson("av", version.ToString(), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW (url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
		
		log("sess ended!");
	}
	
	/////// extern functions
	
	public static IEnumerator PostRace(int score, int distance)
	{
		// Static, so it can be started by other components without a reference to this one.
		log("posting score...");
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "scores", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("et", GetUnixTime().ToString(), 1);
		jsonstring += DataspinManager.CreateJson("s", score.ToString(), 1);
		jsonstring += DataspinManager.CreateJson("d", distance.ToString(), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		print(url);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			// On a network error the whole scrambled URL is queued, so it can later be resent byte
			// for byte by executeRequestFromTape.
			SaveRequest(url);
			log("postscore error");
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code")==0) 
		{
			print("DS postrace sucess!: "+w.text);
			log("score posted!");
		}
		else
		{
			log("postscore error!");
			// A reply with a non-zero error_code is queued the same way as a network failure.
			SaveRequest(url);
		}
	}
	
	public static void SaveRequest(string url)
	{
		// Requires an active GameObject with that exact name holding a component that handles
		// addRequest; GameObject.Find returns null otherwise, and the call then throws.
		GameObject.Find("DataspinManager").SendMessage("addRequest", url);
	}
	
	/// <summary>
	/// Fire-and-forget event: neither a network error nor a server error is queued.
	/// </summary>
	public static IEnumerator CustomEvent(int id, int param)
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "register_event", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("id", id.ToString(), 1);
		jsonstring += DataspinManager.CreateJson("param", param.ToString(), 0);
		jsonstring += "}";

		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
	}
	
	public static IEnumerator CustomEvent(int id)
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "register_event", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("id", id.ToString(), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		// This overload queues only on a server error_code other than 0; a network error just ends
		// the coroutine.
		if(parsed.getNumber("error_code")!=0) SaveRequest(url);
	}
	
	public IEnumerator _NvidiaCustomEvent(List<string> info)
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "register_event", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("id", "nvidia", 1);
		// The list entries are joined with semicolons into a single param string.
		jsonstring += DataspinManager.CreateJson("param", string.Join(";", info.ToArray()), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code")!=0) SaveRequest(url);
	}
	
	public static string AddUidInfo()
	{
		// Default form ends with a comma, for use when more pairs follow.
		return DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
	}
	
	public static string AddUidInfo(int i)
	{
		// Pass 0 when uid is the last pair of the object.
		return DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), i);
	}
	
	public IEnumerator GetBalance()
	{
		log("getting balance...");
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "getcoinsamount", 1);
		jsonstring += DataspinManager.AddUidInfo(0);
		jsonstring += "}";
		
		Debug.Log("getbalance_json: " + jsonstring);

		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			log("getbalance_err");
			print("DS getbalance error: "+w.error);
			yield break;
		}
		
		log("balance get success");
		
		json parsed = json.fromString(w.text);

		// Both counts arrive as strings and are truncated to ints with invariant culture.
		int total_coins = (int)float.Parse(parsed.getString("total_coins"), CultureInfo.InvariantCulture.NumberFormat);
		int invs = (int)float.Parse(parsed.getString("invitations"), CultureInfo.InvariantCulture.NumberFormat);
		
		PlayerPrefs.SetInt("friendsInvited" + data, invs);
		Debug.Log("getbalance");

		// The total is stored under the key c, separate from the cash key used by DataSync and
		// CloudSave.
		CryptoPlayerPrefs.SetInt("c", total_coins);
		
		GameObject invitesGameObject = GameObject.Find("invitesCount");
				
		// The invitation label is updated only when a GameObject named invitesCount exists in the
		// scene.
		if(invitesGameObject!=null)			
			(invitesGameObject.GetComponent("UILabel") as UILabel).text = invs.ToString();
		
		// Only after a successful balance read is the request queue opened on this GameObject, so
		// queued requests wait until the session has started.
		gameObject.SendMessage("openTape");
	}
	
	public static IEnumerator AddBalance(string coinpack_id, string source)
	{
		log("addbalance: "+coinpack_id+"_"+source);
	
		Debug.Log("purchasing " + coinpack_id + " pack");
	
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
	
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "coinpackpurchased", 1);
		jsonstring += DataspinManager.CreateJson("coinpack_id", coinpack_id, 1);
		jsonstring += DataspinManager.CreateJson("source", source, 1);
		// Timestamp is written as whole seconds; the f0 format rounds the fractional Unix time,
		// for example 1234.6 becomes "1235".
		jsonstring += DataspinManager.CreateJson("timestamp", GetUnixTime().ToString("f0"), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			log("addbalance failed");
			
			SaveRequest(url);
			
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code")==0)
		{
			log("addbalance OK!");

			print("DS addbalance success!: "+w.text);
			
		}
		else
		{
			log("addbalance failed");
			SaveRequest(url);
		}
	}
	
	/// <summary>
	/// Purchase report with uid, order id and verification flag; purchase_token is added only when
	/// it is not null.
	/// </summary>
	public static IEnumerator AddBalance(string coinpack_id, string source, string orderId, string purchaseToken, int verificationFlag)
	{
		log("purchased: "+coinpack_id+"_"+source);
	
		Debug.Log("purchasing " + coinpack_id + " pack");
	
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
	
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "coinpackpurchased", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("coinpack_id", coinpack_id, 1);
		jsonstring += DataspinManager.CreateJson("source", source, 1);
		jsonstring += DataspinManager.CreateJson("order_id", orderId, 1);
		if(purchaseToken!=null) jsonstring += DataspinManager.CreateJson("purchase_token", purchaseToken, 1);
		// The int flag is sent as a string like every other value.
		jsonstring += DataspinManager.CreateJson("verified", verificationFlag.ToString(), 1);
		jsonstring += DataspinManager.CreateJson("timestamp", GetUnixTime().ToString("f0"), 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			log("purchase failed");
			
			SaveRequest(url);
			
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code")==0)
		{
			log("purchase OK!");

			print("DS addbalance success!: "+w.text);
		}
		else
		{
			log("purchase failed!");
			SaveRequest(url);
		}
	}
	
	/// <summary>
	/// Same request shape as SaveItem, but failures are queued for replay instead of being counted
	/// by CloudSave.
	/// </summary>
	public static IEnumerator PurchaseItem(string sku, int quantity)
	{
		log("purchaseitem: "+sku);
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "purchaseitem", 1);
		jsonstring += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
		jsonstring += DataspinManager.CreateJson("iid", sku, 1);
		jsonstring += DataspinManager.CreateJson("quantity", quantity.ToString(), 0);
		jsonstring += "}";

		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			log("purchaseitem_err");
			SaveRequest(url);
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code")==0)
		{
			print("DS purchase success!: "+w.text);
			log("purchaseitem OK!");
		}
		else
		{
			log("purchaseitem_err!");
			SaveRequest(url);
		}
	}
	
	/// <summary>
	/// Used by CloudSave; a network error raises saveFailed, while any reply that arrives, whatever
	/// its error_code, counts as 0.1 of progress.
	/// </summary>
	public IEnumerator SaveItem(string sku, int quantity)
	{
		log("saving purchase: "+sku);
		
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "purchaseitem", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("iid", sku, 1);
		jsonstring += DataspinManager.CreateJson("quantity", quantity.ToString(), 0);
		jsonstring += "}";

		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			saveFailed = true;
			yield break;
		}
		
		Debug.Log("item "+sku+" saved. info: "+w.text);
		saveProgress += 0.1f;
	}
	
	public static IEnumerator AddCoins(int coins, string source, string asTotal)
	{
		// Zero or negative amounts send nothing at all.
		if(coins>0)
		{
		log("addcoins: "+coins+"_"+source);
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "addcoins", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("coins", coins.ToString(), 1);
		jsonstring += DataspinManager.CreateJson("source", source, 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			log("addcoins err");
			// Queued on network failure and on a non-zero error_code alike.
			SaveRequest(url);
			yield break;
		}
		
		json parsed = json.fromString(w.text);
		
		if(parsed.getNumber("error_code")==0) 
		{
			print("DS addcoins success!: "+w.text);
			log("addcoins OK!");
		}
		else
		{
			log("addcoins err!");
			SaveRequest(url);
		}
		}
	}
	
	/// <summary>
	/// Used by CloudSave; unlike AddCoins it passes astotal through to the server and reports into
	/// saveProgress and saveFailed instead of queuing.
	/// </summary>
	public IEnumerator SaveCoins(int coins, string source, string asTotal)
	{
		string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
		string jsonstring = "{";
		jsonstring += DataspinManager.CreateJson("action", "addcoins", 1);
		jsonstring += DataspinManager.AddUidInfo();
		jsonstring += DataspinManager.CreateJson("coins", coins.ToString(), 1);
		jsonstring += DataspinManager.CreateJson("source", source, 1);
		jsonstring += DataspinManager.CreateJson("astotal", asTotal, 0);
		jsonstring += "}";
		
		url += DS_Encrypt.scrambleJson (jsonstring);
		
		WWW w = new WWW(url);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error))
		{
			print("Error: "+w.error);
			saveFailed = true;
			yield break;
		}
		
		Debug.Log("cash saved. info: "+w.text);
		saveProgress += 0.1f;
	}
	
	public static IEnumerator RegisterID()
	{
		// Runs only when a player id is stored in PlayerPrefs; otherwise the coroutine ends at
		// once.
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("playerId")))
		{
			log("gpgs register...");
			string jsonstring = "{";
			jsonstring += DataspinManager.CreateJson("action", "register_gplus_user_id", 1);
			jsonstring += DataspinManager.AddUidInfo();
			jsonstring += DataspinManager.CreateJson("gpuid", PlayerPrefs.GetString("playerId"), 0);
			jsonstring += "}";
		
			string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
			url += DS_Encrypt.scrambleJson (jsonstring);
			WWW w = new WWW(url);
		
			yield return w;
		
			if (!string.IsNullOrEmpty(w.error))
			{
				log("gpgs register err");
				yield break;
			}
			
			log("gpgs register OK");
		}
	}
	
	/// <summary>
	/// Same request as RegisterID, as an instance method for callers that start coroutines on this
	/// component.
	/// </summary>
	public IEnumerator nonStaticRegisterID()
	{
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("playerId")))
		{
			log("gpgs register...");
			string jsonstring = "{";
			jsonstring += DataspinManager.CreateJson("action", "register_gplus_user_id", 1);
			jsonstring += DataspinManager.AddUidInfo();
			jsonstring += DataspinManager.CreateJson("gpuid", PlayerPrefs.GetString("playerId"), 0);
			jsonstring += "}";
		
			string url = "http://vr2.dataspin.io/entrypoint.php?data=";
		
			url += DS_Encrypt.scrambleJson (jsonstring);
			WWW w = new WWW(url);
		
			yield return w;
		
			if (!string.IsNullOrEmpty(w.error))
			{
				log("gpgs register err");
				yield break;
			}
			
			log("gpgs register OK");
		}
	}
	
	public void Przetworzenie(string odpowiedz)
	{
		json parsed = json.fromString(odpowiedz);
		
		// The session id is stored only when error_code is 0; otherwise the previous value stays
		// in PlayerPrefs.
		if(parsed.getNumber("error_code")==0) PlayerPrefs.SetInt("sessid", (int)parsed.getNumber("sessid"));
	}

	void OnApplicationQuit()
	{
		// Starts the session-end request while the application is quitting.
		StartCoroutine(ZakonczenieSesji());
	}
	
	public static double GetUnixTime()
	{
		// Seconds since the Unix epoch in UTC as a double, including fractions; callers cast to
		// int or format with f0.
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
	
	public void ClearTape()
	{
		// Deletes the whole stored request queue in one step.
		CryptoPlayerPrefs.DeleteKey("tape");
	}
	
	public void PrintTape()
	{
		// Logs the raw stored queue; null is passed as the fallback when the key is missing.
		Debug.Log(CryptoPlayerPrefs.GetString("tape", null));
	}
}
