// The scene's part for the game over, the settings and progress: the settings' checkboxes (NGUI saves them in
// PlayerPrefs) and effect buttons, the stereo camera, the HUD the colour changer recolours, the briefing panel's slide,
// the buttons that lead from a house ad or the login panel on to the run, and the highscore tabs.
using System.Linq;
using UnityEngine;

public static partial class Gra
{
    static partial void GameOver()
    {
        var car = GameObject.Find("vehicle");
        foreach (var (box, key, message) in new[] { ("soundCheckbox", "sounds", "OnCheckbox"), ("musicCheckbox", "music", "OnCheckbox"),
            ("vibrationCheckbox", "vibrations", null), ("invertCheckbox", "axis_invert", "OnActivate") })
        {
            var g = Child(uiRoot, box, typeof(UICheckbox));
            g.GetComponent<UICheckbox>().eventReceiver = message == null ? null : car;
            g.GetComponent<UICheckbox>().functionName = message;
            g.GetComponent<UICheckbox>().isChecked = key != "axis_invert";
            g.AddComponent<UISavedOption>().keyName = key;
        }
        var camera = GameObject.Find("Game_Camera");
        foreach (var effect in new[] { "MotionBlur", "FastBloom", "Bloom" }) Send(Child(uiRoot, effect + "Button"), camera, effect);
        var stereo = camera.AddComponent<stereoscopicSwicther>();
        stereo.leftEye = camera.GetComponent<Camera>();
        stereo.rightEye = Child(camera, "Game_Camera_right", typeof(Camera)).GetComponent<Camera>();
        stereo.rightEye.enabled = false;

        var ui = GameObject.Find("UI");
        ui.GetComponent<UIColorChanger>().components = new[] { "score_label", "distance_label", "speed_label", "tp_label", "throttle_value" }
            .Select(label => Child(ui, label, typeof(UILabel)).transform).ToArray();

        var briefing = Child(uiRoot, "briefing_panel", typeof(UIPanel));
        var slide = Child(uiRoot, "briefingWyjazd", typeof(leaderBoardWyjazd)).GetComponent<leaderBoardWyjazd>();
        slide.panel = briefing;
        slide.czas = 0.5f;
        Get<mainSteering>().briefingWyjazd = slide;
        foreach (var panel in new[] { "house_1", "house_2", "house_3", "house_4", "loginPanel" })
        {
            var g = ShutPanel(Child(uiRoot, panel, typeof(UIPanel)));
            var play = Child(g, panel + "_play", typeof(panelpokasz));
            Send(play, car, "StartRestart");
            (play.GetComponent<panelpokasz>().panel, play.GetComponent<panelpokasz>().czy_schowac) = (g, true);   // and hides its panel
        }

        var name = Child(uiRoot, "UIInput_label", typeof(UILabel), typeof(UIInput)).GetComponent<UIInput>();
        name.label = name.GetComponent<UILabel>();
        name.eventReceiver = car;

        var tabs = Child(uiRoot, "panelSelector", typeof(panelSelector)).GetComponent<panelSelector>();
        (tabs.x1, tabs.x2) = (-150, 150);
        foreach (var (tab, source) in new[] { ("distancesTab", 1), ("scoresTab", 2) })
        {
            var k = Child(uiRoot, tab, typeof(klikacz)).GetComponent<klikacz>();
            k.panelSelector = tabs;
            k.source = source;
        }
    }

    // A button that sends a named message to an object (submitnick, as the scene wires it).
    static void Send(GameObject button, GameObject target, string method)
    {
        var s = button.AddComponent<submitnick>();
        s.objekt = target;
        s.methodName = method;
    }
}
