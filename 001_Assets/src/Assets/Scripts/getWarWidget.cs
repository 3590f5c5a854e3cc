/*
 * Fetches the challenge list once at start, but only when the network is reachable, and uses the
 * platform challenges in it to set up a war widget. A platform challenge whose start time has
 * passed shows the war panel and sets the slider. The first one that has not started yet shows a
 * countdown panel instead and ends the scan. If no platform challenge is found, the widget is
 * hidden. If the request fails, the panels are left as they are.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class getWarWidget : MonoBehaviour
{
 public json challengesArray;

 public GameObject thereIsWarObject;

 public UISlider slider;

 public bool thereIs;

 public bool downloaded;

 public Vector3 toPosition;

 public bool foundButDidNotStarted;

 public int warStartDate;

 public GameObject warObject;

 public GameObject noWarObject;

 public UILabel toStartDateLabel;

 public getWarWidget() {
 }

 public IEnumerator Start()
 {
  if (!(this.downloaded))
  {
   int i = 0;
   this.thereIs = false;
   if (Application.internetReachability != NetworkReachability.NotReachable)
   {
    string url = "http://vr2.dataspin.io/entrypoint.php?data=";
    string js = "{";
    js = (js + DataspinManager.CreateJson("action", "challenges", 1));
    js = (js + DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 0));
    js = (js + "}");
    // The request JSON is passed through DS_Encrypt.scrambleJson and appended as the data
    // parameter.
    url = (url + DS_Encrypt.scrambleJson(js));
    WWW w = new WWW(url);
    yield return w;

    if (w.error == null)
    {
     json parsed = json.fromString(w.text);
     this.challengesArray = parsed.getArray("challenges");
     while (i < this.challengesArray.length())
     {
      json challenge = this.challengesArray.getObject(i);
      if (challenge.getString("platform_challenge") == "1")
      {
       if (UnityBuiltins.parseInt(challenge.getString("start_time")) <= timeStamp.TimestampNow())
       {
        this.thereIs = true;
        NGUITools.SetActive(this.thereIsWarObject, true);
        // This is the average score per player on each platform; Mathf.Max(1, ...) keeps a zero
        // player count from dividing by zero. Example: iOS 300 over 3 players gives 100 and
        // Android 100 over 1 gives 100, so the slider reads 0.5. When both averages are 0, the
        // slider is 0.
        float iosSkill = UnityBuiltins.parseInt(challenge.getString("score_total_ios")) * 1f / Mathf.Max(1, UnityBuiltins.parseInt(challenge.getString("players_no_ios")));
        float androidSkill = UnityBuiltins.parseInt(challenge.getString("score_total_android")) * 1f / Mathf.Max(1, UnityBuiltins.parseInt(challenge.getString("players_no_android")));
        this.slider.sliderValue = iosSkill + androidSkill > 0 ? iosSkill * 1f / (iosSkill * 1f + androidSkill * 1f) : 0;
       }
       else
       {
        // Every started challenge rewrites the slider, so the last one scanned wins. This break
        // means challenges after a not-yet-started one are never checked.
        this.foundButDidNotStarted = true;
        this.warStartDate = UnityBuiltins.parseInt(challenge.getString("start_time"));
        NGUITools.SetActive(this.thereIsWarObject, true);
        NGUITools.SetActive(this.noWarObject, true);
        NGUITools.SetActive(this.warObject, false);
        TweenPosition.Begin(this.thereIsWarObject, 1f, this.toPosition);
        this.toStartDateLabel.text = timeStamp.timeToWarStart(UnityBuiltins.parseInt(challenge.getString("start_time")));
        break;
       }
      }

      i = i + 1;
     }

     if (!(this.thereIs))
     {
      if (this.foundButDidNotStarted)
      {
       NGUITools.SetActive(this.thereIsWarObject, true);
       NGUITools.SetActive(this.noWarObject, true);
       NGUITools.SetActive(this.warObject, false);
      }
      else
      {
       NGUITools.SetActive(this.thereIsWarObject, false);
      }
     }
     else
     {
      NGUITools.SetActive(this.noWarObject, false);
      NGUITools.SetActive(this.warObject, true);
      NGUITools.SetActive(this.thereIsWarObject, true);
      TweenPosition.Begin(this.thereIsWarObject, 1f, this.toPosition);
     }
    }

    // This is reached only when the network was reachable, even if the request failed. An
    // unreachable network leaves downloaded false.
    this.downloaded = true;
   }
  }
 }
}
