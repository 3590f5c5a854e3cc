using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class store_handler : MonoBehaviour
{

public GameObject stripes;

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



public virtual void executePowerupPack (  )  {
    StartCoroutine ( RenderPowerUps (  )  ) ;
    RenderCash (  ) ;
    return;
}

public virtual void Start (  )  {
    cash = CryptoPlayerPrefs . GetInt ( "cash" ) ;
    credits = CryptoPlayerPrefs . GetInt ( "c" ) ;

    exp_count = CryptoPlayerPrefs . GetInt ( "experience_doubler" ) ;
    score_count = CryptoPlayerPrefs . GetInt ( "score_doubler" ) ;
    StartCoroutine ( RenderPowerUps (  )  ) ;
    return;
}

public virtual IEnumerator RenderPowerUps (  )  {
    exp_count = CryptoPlayerPrefs . GetInt ( "experience_doubler" ) ;
    score_count = CryptoPlayerPrefs . GetInt ( "score_doubler" ) ;
    yield return new WaitForSeconds (0.3f);
    exp_count_label . GetComponent < UILabel > (  ) . text = exp_count . ToString (  ) ;
    score_count_label . GetComponent < UILabel > (  ) . text = score_count . ToString (  ) ;
}

public virtual void RenderCash (  )  {
    (cashLabel.GetComponent(typeof(UILabel)) as UILabel).text = "V$ " + przecinek.Dodaj(CryptoPlayerPrefs.GetInt("cash"));
    (creditsLabel.GetComponent(typeof(UILabel)) as UILabel).text = CryptoPlayerPrefs.GetInt("c") + " credits";
}

public virtual void NoElo (  )  {
    state = 0;
    Refresh ( 1 ) ;
    return;
}

public virtual void GottaShoppin (  )  {
    Refresh ( 4 ) ;
    return;
}

public virtual void Refresh ( int param )  {
    if(param != state)
    {
        StartCoroutine ( FadePanel (  )  ) ;
    }

    if(param == 1)
    {
        nguiSoundZagraj . Zagraj (  ) ;
        TweenAlpha . Begin ( upgrades_label , 0.2f , 1f ) ;
        TweenAlpha . Begin ( power_ups_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( codes_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( store_label , 0.2f , 0.5f ) ;
        TweenAlpha . Begin ( modules_label , 0.2f , 0.5f ) ;

        upgrades.GetComponent<UIPanel>().enabled = true;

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
    return;

}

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

[Serializable]
public class upgradesFramework : MonoBehaviour
{

public int[] costs;

public int[] levelsRequired;

public string upgradePrefName;

public UILabel cost_label;

public UISlider progress;

public UILabel info;

public string textInfo;

public string unitType;

public int prefLevel;

public string sku;

public GameObject purchasing;

public string data;

public int upgradeIndex;

public store_handler store_handler;

public virtual IEnumerator Start (  )  {
    data = System.DateTime.Now.DayOfYear + "_" + System.DateTime.Now.Year;
    yield return new WaitForSeconds (0.2f);
    StartCoroutine ( Render (  )  ) ;
}

public virtual IEnumerator OnClick (  )  {
    prefLevel = CryptoPlayerPrefs.GetInt(upgradePrefName);
    if(prefLevel < 15 && CryptoPlayerPrefs.GetInt("cash") >= costs[prefLevel])
    {
        CryptoPlayerPrefs.SetInt("cash", CryptoPlayerPrefs.GetInt("cash") - costs[prefLevel]);
        CryptoPlayerPrefs.SetInt(upgradePrefName, prefLevel + 1);
        StartCoroutine(DataspinManager.PurchaseItem(sku, 1));
        store_handler.RenderCash();
    }
    else if(prefLevel < 15)
        StartCoroutine(notif.ShowNotif("Not enough money", 3));
    yield return new WaitForSeconds (0.2f);
    StartCoroutine ( Render (  )  ) ;
}

public virtual IEnumerator Render (  )  {
    prefLevel = CryptoPlayerPrefs.GetInt(upgradePrefName);
    yield return new WaitForSeconds(0.7f);
    float zmienna = prefLevel;
    if(prefLevel == 15)
    cost_label.text = "Maxed out";
    else
    cost_label.text = "V$ " + przecinek.Dodaj(costs[prefLevel]);
    progress.sliderValue = zmienna * 1f/15;
    info.text = textInfo;
	labels.Render();
    if(unitType == "px10")
    info.text += "increased by " + 10*prefLevel + "%";
    else if(unitType == "p")
    info.text += "increased by " + prefLevel + "%";
    else if(unitType == "pointsx100")
    info.text += "increased by " + prefLevel*100;
    else if(unitType == "pointsx500")
    info.text += "increased by " + prefLevel*500;
    else if(unitType == "freq")
    info.text += "frequency increased by " + prefLevel + "%";
    else if(unitType == "time01")
    info.text += "increased by " + (prefLevel*1f/20f).ToString("f2") + " sec";
    else if(unitType == "nearmiss")
    info.text += "near miss chance increased";
    else if(unitType == "sec") {
        float zm;
        zm = 0;
        zm = prefLevel*0.4f;
        info.text += "lasts " + zm.ToString("f1") + " seconds longer";
    }
}

public virtual void Main (  ) { }
} // class upgradesFramework

[Serializable]
public class vsOrCr : MonoBehaviour
{

public GameObject vs;

public GameObject cr;

public int current;



public virtual void OnClick (  )  {
    VS (  ) ;
    return;
}

public virtual void VS (  )  {
    current = 1;
    (vs.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 0.7372f, 0f);
    (cr.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 1f, 1f);
}

public virtual void CR (  )  {
    current = 0;
    (cr.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 0.7372f, 0f);
    (vs.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 1f, 1f);
}

public virtual void Start (  )  {
    current = 1;
    VS (  ) ;
    return;
}

public virtual void Main (  ) { }
} // class vsOrCr

[Serializable]
public class widgetSwitcher : MonoBehaviour
{

public GameObject widget;



public virtual void Start (  )  {
    if(Application.internetReachability == NetworkReachability.NotReachable)
    {
        NGUITools.SetActive ( widget , false ) ;
        return;

    }
    return;
}

public virtual void Main (  ) { }
} // class widgetSwitcher

[Serializable]
public class wyjazdZPanelem : MonoBehaviour
{

public float czas;

public string axis;

public float to;

public GameObject co;


public virtual IEnumerator OnClick (  )  {
    this.CancelInvoke("OnClick");

    iTween.MoveTo ( co, iTween.Hash ( axis , to , "time" , czas , "ignoretimescale" , true , "easetype" , "easeInOutCubic" , "islocal" , true ) ) ;

    if(to == -500)
    {
        yield return new WaitForSeconds (czas/2);
        co . GetComponent < UIPanel > (  ) . enabled = false;
        yield break;
    }

    co . GetComponent < UIPanel > (  ) . enabled = true;
}

public virtual void Main (  ) { }
} // class wyjazdZPanelem

[Serializable]
public class wysunPanel : MonoBehaviour
{

public int stan;

public Vector3 wektor;

public float wartosc_1;

public float wartosc_2;

public GameObject co;

public float czas;


public virtual void OnClick (  )  {
    if(stan == 0)
    {
        iTween . MoveTo ( co , iTween . Hash ( "position" , wektor * wartosc_2 , "time" , czas , "islocal" , true , "ignoretimescale" , true , "easetype" , "easeInOutCubic" ) ) ;
        stan = 1;
        return;

    }
    else
    {
        stan = 0;
        iTween . MoveTo ( co , iTween . Hash ( "position" , wektor * wartosc_1 , "time" , czas , "islocal" , true , "ignoretimescale" , true , "easetype" , "easeInOutCubic" ) ) ;
    }
    return;
}

public virtual void Main (  ) { }
} // class wysunPanel

[Serializable]
public class obstacleSpawner : MonoBehaviour
{

public int total;

public int i;

public float xCap;

public float zStep;

public GameObject prefab;

public float zBase;


public virtual void Start (  )  {
    StartCoroutine ( "Spawn" ) ;
    return;
}

public virtual IEnumerator Spawn (  )  {
    while(i < total)
    {
        Instantiate ( prefab , new Vector3(UnityEngine.Random.Range(-xCap, xCap), 0, zBase + (zStep) * i) , Quaternion.identity ) ;
        yield return new WaitForSeconds (0.05f);
        i++;
    }
}

public virtual void Main (  ) { }
} // class obstacleSpawner
