// The scene's part for a single run: the HUD and the run's panels with what they show, the pre-run grab cells, the
// quick shops' pack (the pre-run grab's and the second chance's), the buttons the scene wires to the car by NGUI's
// UIButtonMessage, and the sensitivity sliders.
using UnityEngine;

public static partial class Gra
{
    static partial void Run()
    {
        foreach (var hud in new[] { "score_label", "distance_label", "speed_label", "tp_label", "throttle_value", "throttle_circle", "evolveBar",
            "shield_count", "realtimeInGameMyScore" })
            under[hud] = "UI";
        foreach (var label in new[] { "miss_label", "equation_label" }) under[label] = "near_miss_panel";
        foreach (var label in new[] { "nearMissesLabel", "eventsSurvivedLabel", "bonusesGainedLabel", "agresivenessLabel", "topSpeedLabel",
            "and_flew", "amount_cash", "highscore_label", "totalCash", "totalCr", "doubler", "doubler_b", "highscoreLabel" })
            under[label] = "gameoverpanel_gameObject";
        foreach (var label in new[] { "event_name_label", "event_timer", "event_progress" }) under[label] = "inc_event_panel";
        under["event_now_label"] = "event_now_panel";
        under["event_points_label"] = "event_survived_panel";
        under["slowmo_timer"] = under["slowmo_progress"] = "slowmo_panel";
        under["immune_timer"] = under["immune_progress"] = "immune_panel";
        foreach (var label in new[] { "scoreCountLabel", "expCountLabel", "headstartCountLabel", "timerBar", "scoreGrabCell", "expGrabCell",
            "headstartGrabCell" })
            under[label] = "grabPowerupPanel";
        under["quickShopTimer"] = under["quickShopCircle"] = "QuickShopPanel";
        under["shieldInfoLabel"] = under["notSoDeadCircle"] = "notSoDeadPanel";
        parts["evolveBar"] = "UISlider";
        parts["throttle_circle"] = "UISprite";

        var car = GameObject.Find("vehicle");
        foreach (var (cell, type) in new[] { ("scoreGrabCell", "score"), ("expGrabCell", "exp"), ("headstartGrabCell", "headstart") })
        {
            var click = Child(uiRoot, cell, typeof(powerUpClick)).GetComponent<powerUpClick>();
            click.type = type;
        }
        foreach (var panel in new[] { "QuickShopPanel", "quickShopPanel" })   // the quick shops' pack (IABManager's quick-shop sku)
            Child(Named(null, panel, null), "medium_pack_steroids", typeof(IABClick)).GetComponent<IABClick>().sku = "medium_pack_steroids";
        Panel("tutorialthrottle").AddComponent<tutorialThrottle>();   // on the tutorial's throttle panel: it writes the HUD's throttle while on
        ButtonMessage(Child(uiRoot, "skipGrab"), car, "SkipGrab");
        ButtonMessage(Child(uiRoot, "useShield"), car, "BoughtSecondChance");
        foreach (var (bar, handler) in new[] { ("sensitivity_bar", "OnSliderChange"), ("sensitivity_bar2", "OnSliderChangeTwo") })
        {
            var slider = Child(uiRoot, bar, typeof(UISlider)).GetComponent<UISlider>();
            slider.sliderValue = 0.5f;   // where the car's sensitivity stands
            slider.eventReceiver = car;
            slider.functionName = handler;
        }
    }
}
