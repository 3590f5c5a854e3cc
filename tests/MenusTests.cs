// U1-U5: Back and the menu panels, ads, notifications, the gamepad, the platform tools.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a phone past its first launch with Phone.Returning, then drives it through
/// Commands and checks the panels, prefs and platform stubs after fixed waits.
/// </summary>
public class MenusTests
{
    /// <summary>
    /// Sends a key through the command runner and then waits, one second by default, so the game
    /// has reacted before the next assertion reads it.
    /// </summary>
    static void Key(string key, float wait = 1) { Commands.Run("key " + key); Phone.Wait(wait); }

    /// <summary>
    /// Clicks the named object and then waits in the same way; the shop needs the longer
    /// four-second wait used below.
    /// </summary>
    static void Click(string name, float wait = 1) { Commands.Click(name); Phone.Wait(wait); }

    [Fact]
    public void BackLeadsUpThePanelsBackToTheMenuAfterTheShopAndQuitsFromTheTitle()
    {
        Phone.Returning();
        var esc = Phone.Get<escapeHW>();
        // activePanel numbers used here: the menu is 1 and settings is 3; Escape from settings
        // must go back to 1 and disable settings_panel.
        Click("menuButton");
        Assert.Equal(1, esc.activePanel);
        Click("settingsButton");
        Assert.Equal(3, esc.activePanel);
        Key("Escape");
        Assert.Equal(1, esc.activePanel);
        Assert.False(Phone.Panel("settings_panel").enabled);
        // Multiplayer is panel 20, and Escape from it also leads back to the menu.
        Click("multiplayerButton");
        Assert.Equal(20, esc.activePanel);
        Key("Escape");
        Assert.Equal(1, esc.activePanel);
        // The shop (panel 6) gets four seconds to open; Escape from it gets two.
        Click("shopButton", 4);
        Assert.Equal(6, esc.activePanel);
        Key("Escape", 2);
        // The handler is looked up again after leaving the shop, and the assertions read the one
        // found now, not the earlier reference.
        esc = Phone.Get<escapeHW>();
        Assert.Equal(1, esc.activePanel);
        Assert.True(Phone.Panel("menu_panel").enabled);
        Assert.Equal(0, applicationVariable.state);
        // From the menu, Escape goes to panel 0 with Start_Panel shown; one more Escape on the
        // title asks the engine loop to quit.
        Key("Escape");
        Assert.Equal(0, esc.activePanel);
        Assert.True(Phone.Panel("Start_Panel").enabled);
        Key("Escape", 2);
        Assert.True(EngineLoop.QuitRequested);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void EscapeHWsTableTakesEachPanelToItsParentAndCancelsTheRequests()
    {
        Phone.Returning();
        var esc = Phone.Get<escapeHW>();
        var challenges = Phone.Get<getChallenges>();
        // Each tuple is (panel set, panel Escape must lead to, whether gettingCancelled must
        // become 1). For example, 5 and 8 go to 2, 23 and 24 go to 21, 21 and 22 go to 100 and
        // cancel, 50 goes to 100 without cancelling, and 81, 82 and 666 stay where they are.
        foreach (var (from, to, cancels) in new[] { (2, 1, false), (3, 1, false), (4, 1, false), (5, 2, false), (8, 2, false), (9, 2, false),
            (10, 1, false), (11, 1, false), (20, 1, false), (21, 100, true), (22, 100, true), (23, 21, false), (24, 21, false), (31, 100, true),
            (32, 100, true), (40, 100, true), (50, 100, false), (100, 0, false), (81, 81, false), (82, 82, false), (666, 666, false) })
        {
            // Reset on every step, so a cancel counted in one step cannot make the next step pass.
            challenges.gettingCancelled = 0;
            esc.SetActive(from);
            Key("Escape", 0.6f);
            Assert.Equal(to, esc.activePanel);
            Assert.Equal(cancels ? 1 : 0, challenges.gettingCancelled);
        }
        // Panel 33 is not in the table: set on top of 5, Escape must return to 5 and must not
        // request a quit as Escape on the title does.
        esc.SetActive(5);
        esc.SetActive(33);
        Key("Escape");
        Assert.Equal(5, esc.activePanel);
        Assert.False(EngineLoop.QuitRequested);
    }

    [Fact]
    public void PanelScriptsShowHideAndMoveTheirPanelsTheToastPrintsAndTheCircleSpins()
    {
        Phone.Returning();
        // Within half a second the startHejka circle must show alpha 0.1 and a changed fill; after
        // Stop its fill must freeze and its alpha drop to 0.
        var circle = Phone.Find("startHejka").GetComponent<UISprite>();
        float fill = circle.fillAmount;
        Phone.Wait(0.5f);
        Assert.Equal(0.1f, circle.alpha, 3);
        Assert.NotEqual(fill, circle.fillAmount);
        Phone.Find("startHejka").SendMessage("Stop");
        fill = circle.fillAmount;
        Phone.Wait(0.5f);
        Assert.Equal(fill, circle.fillAmount);
        Assert.Equal(0, circle.alpha);
        // Each click exercises one panel script and checks only that script's effect.
        Click("showHidePanel");
        Assert.True(Phone.Panel("showHidePanel.panel").enabled);
        Click("onClickGameObjectEnable");
        Assert.False(Phone.Find("gameobject").activeSelf);
        Click("panelMoveVector3");
        // panelMoveVector3 moves its child to y = -500; wyjazdZPanelem slides its child to x =
        // -500, within one decimal, and disables that panel.
        Assert.Equal(-500, Phone.Find("panelMoveVector3.co").transform.localPosition.y);
        Click("wyjazdZPanelem");
        Assert.Equal(-500, Phone.Find("wyjazdZPanelem.co").transform.localPosition.x, 1);
        Assert.False(Phone.Panel("wyjazdZPanelem.co").enabled);
        Click("onClickShowToast");
        Assert.Equal("coming soon", EtceteraAndroid.LastToast);
    }

    // The first Random.seed whose rolls (Random.Range(0, 1000), then Random.Range(0, 100)) pass the test.
    static int Seed(System.Func<int, int, bool> rolls) =>
        Enumerable.Range(0, 1000).First(s => { var r = new System.Random(s); return rolls(r.Next(0, 1000), r.Next(0, 100)); });

    [Fact]
    public void AdsArePreloadedAndShownOnEvenPlaysUntilAPurchase()
    {
        using var b = new Backend();
        // The nine-second wait lets both ad networks finish preloading before the log is read.
        Phone.Returning(b);
        Phone.Wait(9);
        var log = new List<string>();
        // The handler is removed in finally so a failing assert cannot leave it attached for later
        // tests.
        Debug.Printed += log.Add;
        try
        {
            int shown = AdMobAndroid.InterstitialsShown;
            // The first reset must log a cached Chartboost interstitial and a loaded AdMob one;
            // the second must log loginPanel.
            Click("reset", 2);
            Assert.Contains("[ChartboostAndroid] interstitial cached: Default", log);
            Assert.Contains("[AdMobAndroid] interstitial loaded", log);
            Click("reset");
            Assert.Contains("loginPanel", log);
            Click("reset");
            // Seed makes the next Random.Range(0, 1000) roll not a multiple of 4; with it, the
            // fourth reset must show exactly one more AdMob interstitial.
            UnityEngine.Random.seed = Seed((r, _) => r % 4 != 0);
            Click("reset");
            Assert.Equal(shown + 1, AdMobAndroid.InterstitialsShown);
            Click("reset", 2);
            // Here both rolls are multiples of 4, and the test expects the house_1 panel instead;
            // its button must hide it and open the store link.
            UnityEngine.Random.seed = Seed((r, house) => r % 4 == 0 && house % 4 == 0);
            Click("reset");
            Assert.True(Phone.Panel("house_1").enabled);
            Click("house_1_button");
            Assert.False(Phone.Panel("house_1").enabled);
            Assert.Contains("[phone] open URL: market://details?id=house.ad.1", log);
            // Setting qwerty to 1 is what the rest of the test treats as a purchase: no house or
            // network ad is logged, and the interstitial count stays at shown + 1.
            PlayerPrefs.SetInt("qwerty", 1);
            Click("reset", 2);
            log.Clear();
            Click("reset");
            Assert.DoesNotContain(log, l => l.StartsWith("housead") || l.Contains("ad from network"));
            Click("UI Root/multiplayerGameOver_panel/playAgain");
            Assert.Contains("fake Ads Manager: no ads after a purchase", log);
            Assert.Equal(shown + 1, AdMobAndroid.InterstitialsShown);
            Assert.Equal(0, Debug.ExceptionCount);
        }
        finally { Debug.Printed -= log.Add; }
    }

    [Fact]
    public void TheWarCheckboxSchedulesTheWarNotificationAndCancelsIt()
    {
        using var b = new Backend();
        // Two hours from now in Unix seconds, set as the start of the platform-war challenge
        // (PlatformChallenge 1).
        long start = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7200;
        b.Server.Challenges.First(c => c.PlatformChallenge == 1).StartTime = start;
        Phone.Returning(b);
        Phone.Wait(2);
        Click("notificationCheckbox");
        // The id saved under pwNotificationId is the handle that finds, and later cancels, the
        // scheduled notification.
        int id = PlayerPrefs.GetInt("pwNotificationId");
        var n = EtceteraAndroid.ScheduledNotifications.Single(x => x.id == id);
        Assert.Equal("It's on!", n.title);
        // The fire time must fall between 5 seconds before the war start and one hour plus 5
        // seconds after it.
        Assert.InRange(n.fireAtUnix, start - 5, start + 3605);
        Click("notificationCheckbox");
        Assert.DoesNotContain(EtceteraAndroid.ScheduledNotifications, x => x.id == id);
        Assert.False(PlayerPrefs.HasKey("pwNotificationId"));
    }

    [Fact]
    public void AGamepadMovesTheMenuFocusPagesHowToPlayAndDrivesTheShop()
    {
        // A single joystick name is enough for the game to see a gamepad; the list is emptied in
        // finally.
        Input.joystickNames = new[] { "NVIDIA Controller v01.01" };
        try
        {
            Phone.Returning();
            var esc = Phone.Get<escapeHW>();
            // These objects make the gamepad code also run over a scroll with an empty button list
            // and a shop whose only category, panel and shop is one tab holding one button.
            Gra.Child(null, "emptyList", typeof(UIPanel), typeof(shieldUIScroll)).GetComponent<shieldUIScroll>().buttons = new List<GameObject>();
            var tab = Gra.Child(null, "bareTab");
            var bare = Gra.Child(null, "bareShop", typeof(shieldShopController)).GetComponent<shieldShopController>();
            (bare.categories, bare.categoriesPanels, bare.shop) = (new[] { tab }, new[] { tab }, tab);
            var first = Gra.Child(tab, "bareButton", typeof(UIButton));
            Assert.False(Phone.Find("sensitivity_bar").activeSelf);
            // DPadDown must hover menuButton and B must press it (menu, 1); three more downs and B
            // must open panel 10, which the stick then pages.
            Key("DPadDown");
            Assert.True(Phone.Find("menuButton").GetComponent<UIButton>().isHovered);
            Key("B");
            Assert.Equal(1, esc.activePanel);
            Key("DPadDown");
            Key("DPadDown");
            Key("DPadDown");
            Key("B");
            Assert.Equal(10, esc.activePanel);
            // Holding the stick right pages from howToPlay_1 to howToPlay_2; it is released
            // afterward so nothing pages further.
            Commands.Run("stick shieldHorizontal 1");
            Phone.Wait(1);
            Assert.True(Phone.Panel("howToPlay_2").enabled);
            Assert.False(Phone.Panel("howToPlay_1").enabled);
            Commands.Run("stick shieldHorizontal 0");
            Key("Escape");
            Click("shopButton", 4);
            var scroll = Phone.Get<shieldUIScroll>();
            // Stick down in the shop must focus slowmo_level and scroll parentPanel away from the
            // origin.
            Commands.Run("stick LeftStickY -1");
            Assert.Equal("slowmo_level", scroll.currentButton.name);
            Assert.True(scroll.currentButton.GetComponent<UIButton>().isHovered);
            Assert.NotEqual(Vector3.zero, Phone.Find("parentPanel").transform.localPosition);
            // DPadDown must set store_handler.state to 2; X must then focus the bare shop's first
            // button.
            Key("DPadDown");
            Assert.Equal(2, Phone.Get<store_handler>().state);
            Key("X");
            Assert.True(bare.currentButton == first && first.GetComponent<UIButton>().isHovered);
            Assert.Equal(0, Debug.ExceptionCount);
        }
        finally { Input.joystickNames = new string[0]; }
    }

    [Fact]
    public void TheCameraMarksTheNearestCubeAheadAndNoneWhenTheyGo()
    {
        Phone.Returning();
        var tool = Phone.Find("Game_Camera").GetComponent<nvidiaCameraVisibilityTool>();
        // Two cubes are placed 100 and 180 units ahead of the camera; cachedPos must become the
        // nearer one, cubes[0], and fall back to zero once the list is empty.
        tool.cubes.Clear();
        foreach (float z in new[] { 100f, 180f })
        {
            var cube = Gra.Child(null, "cube" + z).transform;
            cube.position = tool.transform.position + new Vector3(0, 0, z);
            tool.AddCube(cube);
        }
        Phone.Wait(0.3f);
        Assert.Equal(tool.cubes[0].position, tool.cachedPos);
        tool.cubes.Clear();
        Phone.Wait(0.3f);
        Assert.Equal(Vector3.zero, tool.cachedPos);
    }

    [Fact]
    public void ThePlatformToolsDoWhatTheyLog()
    {
        var log = new List<string>();
        Debug.Printed += log.Add;
        try
        {
            Phone.Returning();
            // Adding lerpTest must, within two seconds, log the VM, the device model and a hue,
            // and leave 200 plane clones in the scene.
            Gra.Child(null, "lerpTest", typeof(lerpTest));
            Phone.Wait(2);
            Assert.Contains("Virtual Machine: dalvik", log);
            Assert.Contains("deviceModel: StandIn Phone X1", log);
            Assert.Contains(log, l => l.StartsWith("hue: "));
            Assert.Equal(200, EngineLoop.Scene.Count(g => g.name == "plane(Clone)"));
            var pool = Phone.Get<obstaclesPool>();
            // After Rez, the pool's obstacles list must still be empty.
            pool.Rez(Vector3.zero, Quaternion.identity);
            Assert.Empty(pool.obstacles);
            // timeSwitcher must pause time (timeScale 0), and timescaleOnClick must restore it to
            // 1.
            Click("timeSwitcher");
            Assert.Equal(0, Time.timeScale);
            Click("timescaleOnClick");
            Assert.Equal(1, Time.timeScale);
            Click("onclickDebug");
            Assert.Contains("Clicked: onclickDebug", log);
        }
        finally { Debug.Printed -= log.Add; }
    }
}
