// Issue 3: a single run from the start button to the crash (G2-G9, G11) and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests start a returning player's run with Run.Start, then call Run.Clear so that no
/// obstacle appears except the ones the test places with Run.Ahead.
/// </summary>
public class RunTests
{
    // The prefabs the car's script spawns, by its field's name.
    static GameObject Prefab(string field)
    {
        var car = Phone.Get<mainSteering>();
        // The "obstacle" field holds a component, so its gameObject is taken. Any other name is
        // read by reflection, so it must be a public instance field of mainSteering that holds a
        // GameObject.
        return field == "obstacle" ? car.obstacle.gameObject : (GameObject)typeof(mainSteering).GetField(field).GetValue(car);
    }

    [Fact]
    public void TheGrabUsesAnOwnedDoublerAndOpensTheQuickShopForOneThePlayerLacks()
    {
        // The phone is started without Run.Begin so that a doubler can be owned before the grab
        // screen opens.
        Phone.Start(Phone.NewFolder());
        PlayerPrefs.SetInt("the_first_play", 1);
        Phone.Wait(2);
        CryptoPlayerPrefs.SetInt("score_doubler", 1);
        Commands.Click("start");
        Phone.Wait(1.5f);
        var car = Phone.Get<mainSteering>();
        // The grab cell shows the one doubler owned as "x1".
        Assert.Equal("x1", car.scoreCountLabel.text);
        Commands.Click("scoreGrabCell");
        Assert.True(car.scoreUsed);
        Assert.Equal(0, CryptoPlayerPrefs.GetInt("score_doubler"));
        // The experience doubler is not owned, so tapping its cell opens the quick shop with the
        // game frozen at timeScale 0.
        Commands.Click("expGrabCell");
        Assert.True(car.QuickShopPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // 4.5 s later the shop has closed. The rozbiegowka flag is still set, and it is cleared 5
        // s after that, after which obstacles lie ahead of the car.
        Phone.Wait(4.5f);
        Assert.False(car.QuickShopPanel.activeSelf);
        Assert.True(car.rozbiegowka);
        Phone.Wait(5);
        Assert.False(car.rozbiegowka);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Obstacle"), o => o.transform.position.z > car.transform.position.z);
    }

    [Fact]
    public void TiltSteersAndThrottlesAndTheSlidersSetTheSensitivity()
    {
        Run.Start();
        var car = Run.Clear();
        // A positive x tilt moves the car toward lower x, more than 10 units in 1 s; the opposite
        // tilt then carries it over 10 units past its starting x.
        Input.acceleration = new Vector3(0.3f, -0.5f, -0.866f);
        float x = car.transform.position.x;
        Phone.Wait(1);
        Assert.True(car.transform.position.x < x - 10);
        Input.acceleration = new Vector3(-0.3f, -0.5f, -0.866f);
        Phone.Wait(2);
        Assert.True(car.transform.position.x > x + 10);
        double speed = car.fwd_speed;
        int score = car.score;
        // Level is 30° past the calibration. Over 2 s it gives angle 15, the "High Speed!" label,
        // at least 90 points and a higher forward speed.
        Input.acceleration = new Vector3(0, 0, -1);
        Phone.Wait(2);
        Assert.Equal(15, car.angle);
        Assert.StartsWith("High Speed!", car.tp_label.text);
        Assert.True(car.score >= score + 90);
        Assert.True(car.fwd_speed > speed);
        score = car.score;
        Input.acceleration = new Vector3(0, -0.375f, -0.927f);   // 8° past the calibration: 0.8 points a frame
        Phone.Wait(1);
        // At about 0.8 points a frame, 1 s brings in at least 35 points.
        Assert.True(car.score >= score + 35);
        Commands.Run("slide sensitivity_bar 0.8");
        // Moving one slider sets the sensitivity and moves the second bar to the same 0.8.
        Assert.Equal(0.8f, car.sensitivity, 3);
        Assert.Equal(0.8f, car.sensitivity_bar2.GetComponent<UISlider>().sliderValue, 3);
    }

    [Fact]
    public void ThreeNearMissesInTheComboWindowGiveBonusPointsAndTheAchievement()
    {
        Run.Start();
        var car = Run.Clear();
        // Signing in lets the combo achievement be recorded.
        PlayGameServices.authenticate();
        Phone.Wait(1);
        foreach (float z in new[] { 60f, 110f, 160f })
        {
            var side = Run.Ahead(Prefab("obstacle"), z);
            Phone.Wait(0.02f);
            // The obstacle is shifted sideways by 4 plus half its width, so its near edge is 4
            // from the car's line: a near miss, not a hit.
            side.transform.position += new Vector3(4 + side.transform.localScale.x / 2, 0, 0);
        }
        int score = car.score;
        Phone.Wait(1.9f);
        Assert.Equal(3, car.near_miss_count);
        Assert.Equal("Near Miss x 3", car.miss_label.GetComponent<UILabel>().text);
        Assert.True(car.score > score + 500);
        Assert.True(PlayGameServices.Achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_COMBO_3"));
        // 2.5 s later the combo window has closed and combo_value is back to 0.
        Phone.Wait(2.5f);
        Assert.Equal(0, car.combo_value);
    }

    [Fact]
    public void PickupsGivePointsSlowMotionImmunityAndACredit()
    {
        Run.Start();
        var car = Run.Clear();
        int score = car.score;
        Run.Ahead(Prefab("points_gameobject"), 30);
        Phone.Wait(0.6f);
        // Driving through the points pickup adds at least 500.
        Assert.True(car.score >= score + 500);
        Run.Ahead(Prefab("slowmo_gameobject"), 30);
        Phone.Wait(0.6f);
        // Slow motion halves timeScale.
        Assert.Equal(0.5f, Time.timeScale);
        Run.Ahead(Prefab("immune_gameobject"), 30);
        Phone.Wait(0.8f);
        Run.Ahead(Prefab("obstacle"), 40);
        Phone.Wait(1);
        // Immunity lets the car pass an obstacle with neither a game over nor the shield dialog.
        Assert.False(car.isGameover);
        Assert.Equal(0, car.shieldDialogShown);
        Phone.Wait(8);
        // 8 s later both effects have ended: time runs at 1 again, and layers 9 and 10 collide
        // again.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Physics.GetIgnoreLayerCollision(9, 10));
        int credits = CryptoPlayerPrefs.GetInt("c");
        Run.Ahead(Prefab("harvest_gameobject"), 30);
        Phone.Wait(0.6f);
        // The harvest pickup adds exactly one credit.
        Assert.Equal(credits + 1, CryptoPlayerPrefs.GetInt("c"));
    }

    [Fact]
    public void EnoughHighSpeedPointsEvolveTheCarUntilThePointsDrain()
    {
        Run.Start();
        var car = Run.Clear();
        // A low evolve threshold and drain make the change happen within seconds.
        car.pointsToEvolve = 300;
        car.evolveMinus = 3;
        Input.acceleration = new Vector3(0, 0, -1);
        Phone.Wait(4);
        // crooked becomes 1 under full throttle and drops back to 0 once the throttle is released.
        Assert.Equal(1, car.crooked);
        Input.acceleration = new Vector3(0, -0.5f, -0.866f);
        Phone.Wait(3);
        Assert.Equal(0, car.crooked);
    }

    [Fact]
    public void TheTimerStartsAnEventEveryEventPlaysAndSurvivingOneAddsItsBonus()
    {
        var car = Run.Start();
        // Unlike Run.Clear, this leaves InvokeEvents running, so the event timer still fires.
        foreach (var spawner in new[] { "Rez", "zmien_trudnosc", "Bonus_Rez" }) car.CancelInvoke(spawner);
        car.dieObstacles();
        car.ostatnio_wylosowana = 3;   // the draw can't be the earthquake, a new player's first event
        // One second past event_interval, an event is running, and for this player it is the
        // earthquake.
        Phone.Wait(car.event_interval + 1);
        Assert.True(car.isEventInProgress);
        Assert.Equal("Earthquake", car.event_now_label.text);
        // Run.Clear now stops the timer too, so no drawn event mixes with the announcements
        // started by hand.
        Run.Clear();
        string[] announcements = { "Tunnel of Death", "Total Collapse", "crushers", "Earthquake", "Inversion", "growing voxels", "Twister" };
        // Each index 0 to 6 is announced directly, and the label must read announcements[e].
        for (int e = 0; e < 7; e++)
        {
            car.StartCoroutine(car.EventAnnounce(e));
            Phone.Wait(0.5f);
            Assert.Equal(announcements[e], car.event_now_label.text);
        }
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("event_cube"));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name == "big_cubes(Clone)");
        int survived = PlayerPrefs.GetInt("total_e_srv");
        // Surviving the events for 12 s raises total_e_srv and shows the 5000-point bonus.
        Phone.Wait(12);
        Assert.True(PlayerPrefs.GetInt("total_e_srv") > survived);
        Assert.StartsWith("+5000", car.event_points_label.text);
    }

    // The crash dispatch and the shield choices.
    [Fact]
    public void AHeadOnCrashOffersTheShieldAndEachChoiceDoesWhatItSays()
    {
        // With no shield and no credits, the dialog freezes time and the run ends once its
        // countdown runs out.
        Run.Start();
        var car = Run.Clear();
        Run.Ahead(Prefab("obstacle"), 20);
        Phone.Wait(0.5f);
        Assert.Equal(1, car.shieldDialogShown);
        Assert.Equal(0, Time.timeScale);
        Assert.False(car.isGameover);
        Phone.Wait(2.5f);
        Assert.True(car.isGameover);
        Assert.True(car.gameover_panel.enabled);

        Run.Start();
        car = Run.Clear();
        // An owned shield is spent on use and starts a rewind. The rewind is over within 5 s and
        // the run goes on.
        car.shieldCount = 1;
        Run.Ahead(Prefab("obstacle"), 20);
        Phone.Wait(0.5f);
        Commands.Click("useShield");
        Assert.Equal(0, car.shieldCount);
        Assert.True(car.RewindManager.RewindStarted);
        Phone.Wait(5);
        Assert.False(car.RewindManager.RewindStarted);
        Assert.False(car.isGameover);

        Run.Start();
        car = Run.Clear();
        // With cr set to 3 and exactly 3 credits owned, the shield is paid from the credits,
        // leaving 0.
        car.cr = 3;
        CryptoPlayerPrefs.SetInt("c", 3);
        Run.Ahead(Prefab("obstacle"), 20);
        Phone.Wait(0.5f);
        Commands.Click("useShield");
        Assert.Equal(0, CryptoPlayerPrefs.GetInt("c"));
        Assert.True(car.shield_used);

        // With neither shields nor credits, useShield opens the quick shop; fasterdead ends the
        // run at once.
        Run.Start();
        car = Run.Clear();
        Run.Ahead(Prefab("obstacle"), 20);
        Phone.Wait(0.5f);
        Commands.Click("useShield");
        Assert.Equal(1, car.startedBuying);
        Assert.True(car.quickShopPanel.GetComponent<UIPanel>().enabled);
        Commands.Click("fasterdead");
        Assert.True(car.isGameover);
    }

    [Fact]
    public void WithTheShieldModuleACrashRewindsAndTheRunGoesOn()
    {
        Phone.Start(Phone.NewFolder());
        PlayerPrefs.SetInt("the_first_play", 1);
        Phone.Wait(2);
        // The shield module is owned before Begin, so the crash rewinds with no dialog.
        CryptoPlayerPrefs.SetInt("shield_module", 1);
        Run.Begin();
        var car = Run.Clear();
        Phone.Wait(2);
        double distance = car.distance;
        Run.Ahead(Prefab("obstacle"), 20);
        Phone.Wait(0.5f);
        Assert.True(car.RewindManager.RewindStarted);
        // Half a second after the crash the rewind has pulled the car back: it is less than 30
        // past the recorded distance, and 5 s later it is more than 100 past it.
        Assert.True(car.distance < distance + 30);
        Phone.Wait(5);
        Assert.False(car.isGameover);
        Assert.True(car.distance > distance + 100);
        Assert.Equal("Shield module used", car.shield_count.text);
    }

    [Fact]
    public void BackPausesResumeGoesOnAndExitReloadsTheScene()
    {
        Run.Start();
        var car = Run.Clear();
        Commands.Run("key Escape");
        // Back pauses: paused becomes 1, time is frozen and the pause panel shows.
        Assert.Equal(1, car.paused);
        Assert.Equal(0, Time.timeScale);
        Assert.True(car.pause_panel.enabled);
        Commands.Click("resume");
        Phone.Wait(0.5f);
        Assert.Equal(0, car.paused);
        Assert.Equal(1, Time.timeScale);
        Commands.Click("exit_to_main");
        Phone.Wait(2);
        // Exit reloads the scene: the old car compares equal to null because it was destroyed, and
        // the new car is not playing.
        Assert.True(car == null);
        Assert.Equal(0, Phone.Get<mainSteering>().playing);
    }

    [Fact]
    public void TheTutorialFollowsTheCarThroughItsTriggers()
    {
        // A fresh folder without the_first_play starts the tutorial.
        Phone.Start(Phone.NewFolder());
        Phone.Wait(4.5f);
        var car = Phone.Get<mainSteering>();
        var tutorial = Phone.Get<firstRun>();
        Assert.True(car.isTutorial);
        Assert.Equal(1, car.allowance);
        Input.acceleration = new Vector3(0.3f, -0.5f, -0.866f);
        Phone.Wait(4.2f);
        // Each trigger passed raises allowance: a right tilt takes it to 2, a left tilt to 3, and
        // a level tilt then shows the throttle panel.
        Assert.Equal(2, car.allowance);
        Input.acceleration = new Vector3(-0.3f, -0.5f, -0.866f);
        Phone.Wait(4);
        Assert.Equal(3, car.allowance);
        Input.acceleration = new Vector3(0, -0.5f, -0.866f);
        Phone.Wait(3);
        Assert.True(tutorial.tutorialthrottle.GetComponent<UIPanel>().enabled);
        Commands.Click("skipTutorial");
        Phone.Wait(2);
        // Skipping the tutorial leaves 10 credits and 1 shield.
        Assert.Equal((10, 1), (CryptoPlayerPrefs.GetInt("c"), CryptoPlayerPrefs.GetInt("shield_count")));
        Assert.False(Phone.Get<mainSteering>().isTutorial);
    }
}
