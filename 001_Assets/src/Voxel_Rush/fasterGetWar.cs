/// <summary>
/// Fetches the challenge list once and looks for entries whose platform_challenge is "1". A live
/// entry shows thereIsWarObject, and the slider shows the iOS share of average scores. A future
/// entry shows noWarObject and a countdown, and stores warStartDate. subscribeForWarNotification
/// uses warStartDate to schedule or cancel one Android notification whose id is kept under the
/// PlayerPrefs key "pwNotificationId". getnij drops that notification once it is stale and mirrors
/// its presence in pwCheckbox, so load should have set warStartDate before either is used.
/// </summary>
[System.Serializable]
public class fasterGetWar : UnityEngine.MonoBehaviour
{
    public json challengesArray;
    public UILabel statusLabel;
    public UnityEngine.GameObject loadingObject;
    public UnityEngine.GameObject noWarObject;
    public UnityEngine.GameObject thereIsWarObject;
    public UISlider slider;
    public loadingCircle loadingCircle;
    public bool thereIs;
    /// <summary>
    /// Set only after a response is parsed, so an offline or failed attempt leaves it false and a
    /// later load call retries.
    /// </summary>
    public bool downloaded;
    public UILabel noPWStatusLabel;
    public bool foundButDidNotStarted;
    public UnityEngine.GameObject notificationCheckbox;
    public UISprite pwCheckbox;
    /// <summary>
    /// Holds the start_time of the latest not-yet-started flagged challenge, in the same units as
    /// timeStamp.TimestampNow().
    /// </summary>
    public int warStartDate;
    public fasterGetWar()
    {
    }
    public virtual System.Collections.IEnumerator load()
    {
        // This local, not the field of the same name, records whether a future flagged challenge
        // was seen and decides the final label.
        bool foundButDidNotStarted = false;
        if (!this.downloaded)
        {
            this.thereIs = false;
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                this.statusLabel.text = "server unavailable";
                this.loadingCircle.Stop();
            }
            else
            {
                string url = "http://vr2.dataspin.io/entrypoint.php?data=";
                string js = "{";
                js = js + (DataspinManager.CreateJson("action", "challenges", 1));
                js = js + (DataspinManager.CreateJson("uid", UnityEngine.PlayerPrefs.GetInt("uid").ToString(), 0));
                js = js + ("}");
                // The request JSON carries the action and the stored uid, and goes through
                // DS_Encrypt.scrambleJson before being appended to the query.
                url = url + (DS_Encrypt.scrambleJson(js));
                UnityEngine.WWW w = new UnityEngine.WWW(url);
                yield return w;
                // On error the coroutine ends with downloaded still false and the panels left as
                // they were.
                if (!string.IsNullOrEmpty(w.error))
                {
                    iTween.Stop(this.gameObject);
                    this.loadingCircle.Stop();
                    this.statusLabel.text = "server unavailable";
                    this.loadingCircle.Stop();
                    yield break;
                }
                this.statusLabel.text = "loading...";
                this.loadingCircle.Stop();
                json parsed = json.fromString(w.text);
                this.challengesArray = parsed.getArray("challenges");
                // Flagged entries are handled in order, so when several are flagged the last one's
                // branch leaves its panels shown.
                for (int i = 0; i < this.challengesArray.length(); i++)
                {
                    json challenge = this.challengesArray.getObject(i);
                    if (challenge.getString("platform_challenge") == "1")
                    {
                        UnityEngine.Debug.Log("found platform war!");
                        // A start_time at or before now counts as live.
                        if (UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("start_time")) <= timeStamp.TimestampNow())
                        {
                            UnityEngine.Debug.Log("found platform war! its live");
                            this.thereIs = true;
                            NGUITools.SetActive(this.thereIsWarObject, true);
                            // Max(1, …) keeps zero players from dividing by zero. For example, 500
                            // iOS points over 10 players gives 50, and 300 Android points over 10
                            // gives 30, so the slider is 50/80 = 0.625. If both averages are 0,
                            // the slider is 0.
                            float iosSkill = (UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("score_total_ios")) * 1f) / UnityEngine.Mathf.Max(1, UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("players_no_ios")));
                            float androidSkill = (UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("score_total_android")) * 1f) / UnityEngine.Mathf.Max(1, UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("players_no_android")));
                            this.slider.sliderValue = (iosSkill + androidSkill > 0) ? iosSkill / (iosSkill + androidSkill) : 0;
                            NGUITools.SetActive(this.loadingObject, false);
                            NGUITools.SetActive(this.noWarObject, false);
                        }
                        else
                        {
                            NGUITools.SetActive(this.thereIsWarObject, false);
                            NGUITools.SetActive(this.loadingObject, false);
                            NGUITools.SetActive(this.noWarObject, true);
                            NGUITools.SetActive(this.notificationCheckbox, true);
                            this.noPWStatusLabel.text = timeStamp.timeToWarStart(UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("start_time")));
                            this.warStartDate = UnityScript.Lang.UnityBuiltins.parseInt(challenge.getString("start_time"));
                            // Refreshes the checkbox against the newly stored warStartDate.
                            this.getnij();
                            UnityEngine.Debug.Log("found platform war but not yet open");
                            foundButDidNotStarted = true;
                        }
                    }
                }
                // The countdown label set for a future war is kept, and the armistice text is used
                // only when no flagged entry was found.
                if (!this.thereIs)
                {
                    NGUITools.SetActive(this.thereIsWarObject, false);
                    NGUITools.SetActive(this.loadingObject, false);
                    NGUITools.SetActive(this.noWarObject, true);
                    if (!foundButDidNotStarted) this.noPWStatusLabel.text = "temporary armstice";
                }
                this.downloaded = true;
            }
        }
    }
    public virtual void subscribeForWarNotification()
    {
        if (!UnityEngine.PlayerPrefs.HasKey("pwNotificationId"))
        {
            // The delay is the time left to the start plus a random 0 to 3599. For example, 1000
            // left plus 200 gives 1200. The returned id is saved so a later call can cancel it.
            int id = EtceteraAndroid.scheduleNotification((long)(this.warStartDate - timeStamp.TimestampNow() + UnityEngine.Random.Range(0, 3600)), "It's on!", "Platform Wars started. Join now!", "Platform Wars started. Join now!", "platform_war");
            UnityEngine.PlayerPrefs.SetInt("pwNotificationId", id);
            UnityEngine.Debug.Log("subscribe!");
        }
        else
        {
            // A second call with an id stored cancels and forgets it, so the method toggles the
            // subscription.
            EtceteraAndroid.cancelNotification(UnityEngine.PlayerPrefs.GetInt("pwNotificationId"));
            UnityEngine.PlayerPrefs.DeleteKey("pwNotificationId");
            UnityEngine.Debug.Log("usuwam klucz");
        }
        this.getnij();
    }
    public virtual void getnij()
    {
        // The notification is dropped once the start is more than 4000 past. For example, start
        // 10000 and now 14001 gives 14000 < 14001, so it is removed.
        if (!(this.warStartDate + 4000 >= timeStamp.TimestampNow()))
        {
            UnityEngine.Debug.Log("obsolete notification, removing");
            EtceteraAndroid.cancelNotification(UnityEngine.PlayerPrefs.GetInt("pwNotificationId"));
            UnityEngine.PlayerPrefs.DeleteKey("pwNotificationId");
        }
        // Checkbox alpha 1 means a notification id is stored, and alpha 0 means none is.
        if (!UnityEngine.PlayerPrefs.HasKey("pwNotificationId"))
        {
            this.pwCheckbox.alpha = 0;
            UnityEngine.Debug.Log("no notification found, setting state to false");
        }
        else
        {
            this.pwCheckbox.alpha = 1;
            UnityEngine.Debug.Log("notification found!");
        }
    }
}
