/*
 * Runs one shop upgrade button. Its level is stored in CryptoPlayerPrefs under upgradePrefName and
 * capped at 15. A click pays the next level's price from "cash", raises the level, reports the
 * purchase to Dataspin under sku and refreshes the shown cash. Both Start and each click then
 * redraw the price, the progress bar and the effect text through Render.
 */
using System;
using System.Collections;
using UnityEngine;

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
    // The price of the next level is costs at the current level, so costs needs entries for levels
    // 0 to 14. At level 15 a click only redraws.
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
    // The bar fills as level over 15, so level 3 gives 0.2.
    progress.sliderValue = zmienna * 1f/15;
    info.text = textInfo;
	labels.Render();
    // The suffix scales with the level. At level 3, px10 reads "30%", pointsx500 reads "1500" and
    // time01 reads "0.15 sec".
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
        // Each level adds 0.4 s, so level 3 shows "1.2".
        float zm = prefLevel*0.4f;
        info.text += "lasts " + zm.ToString("f1") + " seconds longer";
    }
}

public virtual void Main (  ) { }
} // class upgradesFramework
