/*
 * Runs a five-tab store screen and shows the player's cash, credits and two power-up counts read
 * from CryptoPlayerPrefs. Refresh switches tabs: it brings the chosen label to full alpha, dims
 * the other four to 0.5, enables the tab's UIPanel and fades it in, along with its extra
 * "additions" panel where one exists. FadePanel fades out the panels of the tab recorded in state
 * and disables them 0.2 seconds later. The shared state field ties the two together, and Refresh
 * only overwrites it after FadePanel has read it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class store_handler : MonoBehaviour
{

public GameObject stripes;

/// <summary>
/// Index of the tab on screen: 1 upgrades, 2 power ups, 3 modules, 4 store, 5 codes. A value of 0
/// means no tab, and FadePanel then has nothing to hide.
/// </summary>
public int state;
public float pos_1;
public float pos_2;
public float pos_3;
public float pos_4;

public GameObject upgrades_label;
public GameObject power_ups_label;
public GameObject store_label;
public GameObject modules_label;
public GameObject codes_label;

public GameObject store;
public GameObject modules;
public GameObject upgrades;
public GameObject power_ups;
public GameObject codes;

public GameObject storeAdditions;
public GameObject modulesAdditions;
public GameObject powerUpsAdditions;

public nguiSoundZagraj nguiSoundZagraj;

public int cash;
public int credits;
public GameObject cashLabel;
public GameObject creditsLabel;

public int exp_count;
public int score_count;
public GameObject exp_count_label;
public GameObject score_count_label;



/// <summary>
/// Updates both power-up counters and the cash/credits labels. The counters change only after
/// RenderPowerUps' 0.3 second delay, while the cash labels change at once.
/// </summary>
public virtual void executePowerupPack (  )  {
    StartCoroutine ( RenderPowerUps (  )  ) ;
    RenderCash (  ) ;
}

public virtual void Start (  )  {
    // These values are only a first read: RenderPowerUps reloads the two counts itself, and
    // RenderCash reads the prefs directly, not these fields.
    cash = CryptoPlayerPrefs . GetInt ( "cash" ) ;
    credits = CryptoPlayerPrefs . GetInt ( "c" ) ;

    exp_count = CryptoPlayerPrefs . GetInt ( "experience_doubler" ) ;
    score_count = CryptoPlayerPrefs . GetInt ( "score_doubler" ) ;
    StartCoroutine ( RenderPowerUps (  )  ) ;
}

public virtual IEnumerator RenderPowerUps (  )  {
    exp_count = CryptoPlayerPrefs . GetInt ( "experience_doubler" ) ;
    score_count = CryptoPlayerPrefs . GetInt ( "score_doubler" ) ;
    // The labels are written only after this 0.3 second wait, using the values read just before
    // it.
    yield return new WaitForSeconds (0.3f);
    exp_count_label . GetComponent < UILabel > (  ) . text = exp_count . ToString (  ) ;
    score_count_label . GetComponent < UILabel > (  ) . text = score_count . ToString (  ) ;
}

/// <summary>
/// Cash is shown as "V$ " followed by przecinek.Dodaj of the stored value; credits are shown as the
/// raw number followed by " credits".
/// </summary>
public virtual void RenderCash (  )  {
    (cashLabel.GetComponent(typeof(UILabel)) as UILabel).text = "V$ " + przecinek.Dodaj(CryptoPlayerPrefs.GetInt("cash"));
    (creditsLabel.GetComponent(typeof(UILabel)) as UILabel).text = CryptoPlayerPrefs.GetInt("c") + " credits";
}

public virtual void NoElo (  )  {
    // Resetting state to 0 first means the FadePanel started by Refresh(1) matches no branch, so
    // nothing is faded out and upgrades simply appears.
    state = 0;
    Refresh ( 1 ) ;
}

public virtual void GottaShoppin (  )  {
    Refresh ( 4 ) ;
}

public virtual void Refresh ( int param )  {
    // StartCoroutine runs FadePanel up to its first yield straight away, so it still sees the old
    // state and hides the previous tab before the branch below stores the new one. Selecting the
    // tab already shown skips the fade and only replays the fade-in tweens.
    if(param != state)
    {
        StartCoroutine ( FadePanel (  )  ) ;
    }

    // Each branch follows the same pattern: play the sound, set the label alphas, enable the
    // target panel and fade it to 1 over 0.2 s, then fade the other additions panels to 0. A param
    // outside 1 to 5 matches no branch and leaves state unchanged.
    if(param == 1)
    {
        nguiSoundZagraj . Zagraj (  ) ;
        TweenAlpha . Begin ( upgrades_label , 0.2f , 1f ) ;
        TweenAlpha . Begin ( power_ups_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( codes_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( store_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( modules_label , 0.2f , 0.5f ) ;

        upgrades.GetComponent<UIPanel>().enabled = true;

        // storeAdditions is hidden at once, without a tween, for tabs 1 to 3.
        storeAdditions.GetComponent<UIPanel>().enabled = false;
        storeAdditions.GetComponent<UIPanel>().alpha = 0;
        TweenAlpha . Begin ( modulesAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( upgrades , 0.2f , 1f ) ;
        TweenAlpha . Begin ( powerUpsAdditions , 0.2f , 0 ) ;

        state = 1;
        return;

    }
    else if(param == 2)
    {
        nguiSoundZagraj . Zagraj (  ) ;
        TweenAlpha . Begin ( upgrades_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( power_ups_label , 0.2f , 1f ) ;
        TweenAlpha . Begin ( store_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( codes_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( modules_label , 0.2f , 0.5f ) ;

        power_ups.GetComponent<UIPanel>().enabled = true;

        storeAdditions.GetComponent<UIPanel>().enabled = false;
        storeAdditions.GetComponent<UIPanel>().alpha = 0;
        TweenAlpha . Begin ( power_ups , 0.2f , 1f ) ;
        powerUpsAdditions . GetComponent < UIPanel > (  ) . enabled = true;
        TweenAlpha . Begin ( modulesAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( powerUpsAdditions , 0.2f , 1f ) ;

        state = 2;
        return;

    }
    else if(param == 3)
    {
        nguiSoundZagraj . Zagraj (  ) ;
        TweenAlpha . Begin ( upgrades_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( power_ups_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( store_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( modules_label , 0.2f , 1f ) ;
        TweenAlpha . Begin ( codes_label , 0.2f , 0.5f ) ;

        modules.GetComponent<UIPanel>().enabled = true;
        storeAdditions.GetComponent<UIPanel>().enabled = false;

        // The modules additions panel is re-enabled only while the "allbought" pref is 0. If the
        // pref is not 0, that panel keeps whatever enabled state it already had.
        if(CryptoPlayerPrefs.GetInt("allbought") == 0)
        {
            modulesAdditions.GetComponent<UIPanel>().enabled = true;
            TweenAlpha . Begin ( modulesAdditions , 0.2f , 1f ) ;
        }

        storeAdditions.GetComponent<UIPanel>().alpha = 0;
        TweenAlpha . Begin ( modulesAdditions , 0.2f , 1f ) ;
        TweenAlpha . Begin ( powerUpsAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( modules , 0.2f , 1f ) ;

        state = 3;
        return;

    }
    else if(param == 4)
    {
        nguiSoundZagraj . Zagraj (  ) ;
        TweenAlpha . Begin ( upgrades_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( power_ups_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( store_label , 0.2f , 1f ) ;
        TweenAlpha . Begin ( modules_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( codes_label , 0.2f , 0.5f ) ;

        store.GetComponent<UIPanel>().enabled = true;
        storeAdditions.GetComponent<UIPanel>().enabled = true;

        // The store additions fade in over 0.5 s, longer than the 0.2 s used for every other
        // panel.
        TweenAlpha . Begin ( storeAdditions , 0.5f , 1f ) ;
        TweenAlpha . Begin ( modulesAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( powerUpsAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( store , 0.2f , 1f ) ;

        state = 4;
        return;

    }
    else if(param == 5)
    {
        nguiSoundZagraj . Zagraj (  ) ;
        TweenAlpha . Begin ( upgrades_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( power_ups_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( store_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( modules_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( codes_label , 0.2f , 1f ) ;

        codes . GetComponent < UIPanel > (  ) . enabled = true;

        TweenAlpha . Begin ( storeAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( modulesAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( powerUpsAdditions , 0.2f , 0 ) ;
        TweenAlpha . Begin ( codes , 0.2f , 1f ) ;

        state = 5;
        return;

    }
}

/// <summary>
/// Each branch tweens the old tab's panels to alpha 0 and then waits 0.2 s, the same length as the
/// tween. The panel is disabled only after that wait, so the fade-out is seen before the panel is
/// switched off.
/// </summary>
public virtual IEnumerator FadePanel (  )  {
    if(state == 1)
    {
        TweenAlpha . Begin ( upgrades , 0.2f , 0 ) ;
        yield return new WaitForSeconds (0.2f);
        upgrades . GetComponent < UIPanel > (  ) . enabled = false;
    }
    else if(state == 2)
    {
        TweenAlpha . Begin ( power_ups , 0.2f , 0 ) ;
        TweenAlpha . Begin ( powerUpsAdditions , 0.2f , 0 ) ;
        yield return new WaitForSeconds (0.2f);
        power_ups . GetComponent < UIPanel > (  ) . enabled = false;
    }
    else if(state == 3)
    {
        TweenAlpha . Begin ( modules , 0.2f , 0 ) ;
        TweenAlpha . Begin ( modulesAdditions , 0.2f , 0 ) ;
        yield return new WaitForSeconds (0.2f);
        modules . GetComponent < UIPanel > (  ) . enabled = false;
        modulesAdditions . GetComponent < UIPanel > (  ) . enabled = false;
    }
    else if(state == 4)
    {
        TweenAlpha . Begin ( store , 0.2f , 0 ) ;
        TweenAlpha . Begin ( storeAdditions , 0.2f , 0 ) ;
        yield return new WaitForSeconds (0.2f);
        store . GetComponent < UIPanel > (  ) . enabled = false;
        storeAdditions . GetComponent < UIPanel > (  ) . enabled = false;
    }
    else if(state == 5)
    {
        TweenAlpha . Begin ( codes , 0.2f , 0 ) ;
        yield return new WaitForSeconds (0.2f);
        codes . GetComponent < UIPanel > (  ) . enabled = false;
        codes.GetComponent<UIPanel>().enabled = false;
    }
}

public virtual void Main (  ) { }
} // class store_handler
