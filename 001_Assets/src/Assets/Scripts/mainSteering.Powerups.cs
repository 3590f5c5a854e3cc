/*
 * Handles the three pre-run powerups: score doubler, experience doubler and headstart. GrabPowerup
 * shows the owned counts for five seconds, then SkipGrab fades the panel out. Each Use method
 * spends one stored unit from CryptoPlayerPrefs. When none is left, it records the item in
 * wantedToBuy and starts ShowQuickShopPanel by name, which pauses the game for a four-second
 * offer. BoughtFromQuickShop ends that offer, resumes time and grants whatever wantedToBuy names,
 * while the scoreUsed, expUsed and headUsed flags limit each powerup to one activation.
 */
using System.Collections;
using UnityEngine;

public partial class mainSteering : MonoBehaviour
{
    public virtual IEnumerator ShowQuickShopPanel()
    {
        if (!quickShopShown)
        {
            quickShopShown = true;
            // Game time is frozen while the offer is open, so the countdown below reads
            // realtimeSinceStartup, which keeps advancing at a time scale of zero.
            Time.timeScale = 0f;
            NGUITools.SetActive(QuickShopPanel, true);
            ((UIPanel)QuickShopPanel.GetComponent(typeof(UIPanel))).enabled = true;
            ((UIPanel)QuickShopPanel.GetComponent(typeof(UIPanel))).alpha = 1f;
            float startTime = Time.realtimeSinceStartup;
            while (startTime + 4f > Time.realtimeSinceStartup)
            {
                // The fill drops from 1 to 0 over four real seconds; one second in it is 1 - 1/4 =
                // 0.75, and the timer label shows "3.00".
                float fill = 1 - (Time.realtimeSinceStartup - startTime) / 4f;
                quickShopCircle.fillAmount = fill;
                quickShopTimer.text = (fill * 4f).ToString("f2");
                yield return null;
            }
            // The time scale is restored before WaitForSeconds, which counts scaled time and would
            // never finish at a scale of zero.
            Time.timeScale = 1;
            TweenAlpha.Begin(QuickShopPanel, 0.25f, 0f);
            yield return new WaitForSeconds(0.25f);
            ((UIPanel)QuickShopPanel.GetComponent(typeof(UIPanel))).enabled = false;
            NGUITools.SetActive(QuickShopPanel, false);
        }
    }

    public virtual IEnumerator BoughtFromQuickShop()
    {
        // Stopping by name matches the string overload the Use methods start the offer with, so
        // its countdown ends before time is resumed here.
        StopCoroutine("ShowQuickShopPanel");
        Time.timeScale = 1;
        TweenAlpha.Begin(QuickShopPanel, 0.25f, 0f);
        yield return new WaitForSeconds(0.25f);
        ((UIPanel)QuickShopPanel.GetComponent(typeof(UIPanel))).enabled = false;
        NGUITools.SetActive(QuickShopPanel, false);
        // wantedToBuy was set by whichever Use method opened the offer, and any value other than
        // "score" or "exp" falls through to the headstart branch.
        if (wantedToBuy == "score")
        {
            Debug.Log("score doubler bought through quickshop");
            // Each quickshop purchase deducts 2 from the value stored under "c"; the owned
            // score_doubler count is left unchanged and the doubler is activated directly.
            CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 2);
            scoreUsed = true;
            StartCoroutine_Auto(global::DataspinManager.PurchaseItem("vs_doubler_1", 1));
            scoreCountLabel.text = "activated!";
            CreateSound(cashSound, 1, 1 * soundVolume, 0);
            scoreCountLabel.color = new Color(1f, 0.7f, 0f);
        }
        else if (wantedToBuy == "exp")
        {
            Debug.Log("exp doubler bought through quickshop");
            CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 2);
            StartCoroutine_Auto(global::DataspinManager.PurchaseItem("exp_doubler_1", 1));
            expUsed = true;
            expCountLabel.text = "activated!";
            CreateSound(cashSound, 1, 1 * soundVolume, 0);
            expCountLabel.color = new Color(1f, 0.7f, 0f);
        }
        else
        {
            Debug.Log("headstart bought through quickshop");
            StartCoroutine_Auto(global::DataspinManager.PurchaseItem("headstart_1", 1));
            CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 2);
            StartCoroutine_Auto(Headstart(5000));
            CreateSound(cashSound, 1, 1 * soundVolume, 0);
        }
    }

    public virtual IEnumerator GrabPowerup()
    {
        NGUITools.SetActive(grabPowerupPanel, true);
        ((UIPanel)grabPowerupPanel.GetComponent(typeof(UIPanel))).enabled = true;
        TweenAlpha.Begin(grabPowerupPanel, 0.5f, 1f);
        scoreCountLabel.text = "x" + CryptoPlayerPrefs.GetInt("score_doubler");
        expCountLabel.text = "x" + CryptoPlayerPrefs.GetInt("experience_doubler");
        headstartCountLabel.text = "x" + CryptoPlayerPrefs.GetInt("headstart_count");
        float startTime = Time.time;
        // Unlike the quickshop timer, this loop uses scaled time, so the five-second window
        // stretches if the time scale drops.
        while (startTime + 5f > Time.time)
        {
            timerBar.fillAmount = 1 - (Time.time - startTime) / 5f;
            yield return null;
        }
        // When the window runs out without a skip, the panel is closed the same way as a manual
        // skip.
        StartCoroutine_Auto(SkipGrab());
    }

    public virtual void UseScoreDoubler()
    {
        // Once activated, further calls return at once, so no second unit is spent while scoreUsed
        // stays true.
        if (scoreUsed) return;
        if (CryptoPlayerPrefs.GetInt("score_doubler") > 0)
        {
            CryptoPlayerPrefs.SetInt("score_doubler", CryptoPlayerPrefs.GetInt("score_doubler") - 1);
            scoreUsed = true;
            scoreCountLabel.text = "activated!";
            CreateSound(cashSound, 1, 1 * soundVolume, 0);
            scoreCountLabel.color = new Color(1f, 0.7f, 0f);
        }
        else
        {
            wantedToBuy = "score";
            StartCoroutine("ShowQuickShopPanel");
        }
    }

    public virtual void UseExpDoubler()
    {
        if (expUsed) return;
        if (CryptoPlayerPrefs.GetInt("experience_doubler") > 0)
        {
            CryptoPlayerPrefs.SetInt("experience_doubler", CryptoPlayerPrefs.GetInt("experience_doubler") - 1);
            expUsed = true;
            expCountLabel.text = "activated!";
            CreateSound(cashSound, 1, 1 * soundVolume, 0);
            expCountLabel.color = new Color(1f, 0.7f, 0f);
        }
        else
        {
            wantedToBuy = "exp";
            StartCoroutine("ShowQuickShopPanel");
        }
    }

    public virtual void UseHeadstart()
    {
        // headUsed is set inside Headstart, which runs up to its first yield as soon as it is
        // started, so the flag is already true when this method returns.
        if (headUsed) return;
        if (CryptoPlayerPrefs.GetInt("headstart_count") > 0)
        {
            headstart1 = CryptoPlayerPrefs.GetInt("headstart_count") - 1;
            CryptoPlayerPrefs.SetInt("headstart_count", headstart1);
            headstartCountLabel.text = "activated!";
            CreateSound(cashSound, 1, 1 * soundVolume, 0);
            StartCoroutine_Auto(Headstart(5000));
        }
        else
        {
            wantedToBuy = "headstart";
            StartCoroutine("ShowQuickShopPanel");
        }
    }

    public virtual IEnumerator Headstart(int dystans)
    {
        headUsed = true;
        headstartInProgress = true;
        // Collisions between layers 9 and 10 are ignored for the length of the boost and switched
        // back on at its end.
        Physics.IgnoreLayerCollision(9, 10, true);
        // meta is the distance at which the boost ends; with distance 1200 and dystans 5000 it is
        // 6200.
        double meta = distance + dystans;
        double predkosc = fwd_speed;
        // The speed is multiplied by five, so 20 becomes 100, and predkosc keeps the old value for
        // the restore below.
        fwd_speed = predkosc * 5;
        // The boost also ends early on game over, so speed and collisions are restored in either
        // case.
        while (distance < meta && !isGameover)
            yield return null;
        fwd_speed = predkosc;
        Physics.IgnoreLayerCollision(9, 10, false);
        headstartInProgress = false;
    }

    public virtual IEnumerator SkipGrab()
    {
        StopCoroutine("GrabPowerup");
        TweenAlpha.Begin(grabPowerupPanel, 0.5f, 0f);
        rozbiegowka = false;
        yield return new WaitForSeconds(0.5f);
        ((UIPanel)grabPowerupPanel.GetComponent(typeof(UIPanel))).enabled = false;
        NGUITools.SetActive(grabPowerupPanel, false);
    }
}
