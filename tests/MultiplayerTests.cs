// M1-M5: the nickname, the challenge list and its mini leaderboard, a challenge run (seeded, signed, replayed; in the
// NVIDIA event, its sponsored cubes timed on screen), the platform war and its menu widget, duels (create, browse,
// take, settle); then the rules they rest on: the skill gate, stakes above the balance, the settlement when the
// creator wins. Each phone talks to an in-process server.
using System.Linq;
using DataspinServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test has its own Backend, whose in-process server state the assertions read and change
/// directly through b.Server.
/// </summary>
public class MultiplayerTests
{
    /// <summary>
    /// Sends OnClick straight to the object without requiring a receiver, then gives the game a
    /// tenth of a second to react.
    /// </summary>
    static void Tap(GameObject g)
    {
        g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Phone.Wait(0.1f);
    }

    // The list's row of that challenge (its background button is named after the chid).
    static Transform Row(string chid) => Phone.Find("challengesPanel").GetComponentsInChildren<startChallenge>().First(s => s.name == chid).transform.parent;

    /// <summary>
    /// Holds b.Server.Gate while writing, and sets the entry's Time to the uid, so a player added
    /// later carries a larger time.
    /// </summary>
    static void AddPlayer(Backend b, int uid, string nick, int chid, long score, string platform = "")
    {
        lock (b.Server.Gate)
        {
            b.Server.Users[uid] = new User { Uid = uid, Nick = nick };
            b.Server.Entries.Add(new Entry { Chid = chid, Uid = uid, Score = score, Platform = platform, Time = uid });
        }
    }

    [Fact]
    public void NicknameIsRegisteredAndATakenOneIsRefused()
    {
        using var b = new Backend();
        Phone.Returning(b);
        Commands.Run("type nicknameLabel Zenek");
        Commands.Click("nicknameOk");
        Phone.Wait(1);
        Assert.Equal("nickname set", Phone.Label("responseLabel"));
        Assert.Equal("Zenek", PlayerPrefs.GetString("multinickname"));
        Assert.Equal("Zenek", Phone.Account(b).Nick);

        Phone.Returning(b);
        Commands.Run("type nicknameLabel Zenek");
        Commands.Click("nicknameOk");
        Phone.Wait(1);
        Assert.Equal("nickname is already taken", Phone.Label("responseLabel"));
        Assert.False(PlayerPrefs.HasKey("multinickname"));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void ChallengeListShowsEachChallengeItsMiniLeaderboardAndItsReminder()
    {
        using var b = new Backend();
        // Challenge 1 gets six entries, racer1 with 1000 up to racer6 with 6000.
        for (int i = 1; i <= 6; i++) AddPlayer(b, 100 + i, "racer" + i, 1, 1000 * i);
        Phone.Returning(b);
        int before = EtceteraAndroid.ScheduledNotifications.Count;
        Commands.Click("multiplayer");
        Phone.Wait(2);
        var row = Row("1");
        string Label(string n) => row.Find(n).GetComponent<UILabel>().text;
        Assert.Equal("Score", Label("challengeType"));
        Assert.Equal("100", Label("creditsToWin"));
        // The six entries above give the six attempts; the rows must be listed as 2, 1, 3, not in
        // chid order.
        Assert.Equal("attempts so far: 6", Label("playersNumber"));
        Assert.StartsWith("time left: 23h", Label("timeLeft"));
        Assert.Equal(new[] { "2", "1", "3" }, Phone.Find("challengesPanel").GetComponentsInChildren<startChallenge>().Select(s => s.name));

        // The mini leaderboard ranks by score: first is racer6 with 6,000 and fifth is racer2 with
        // 2,000, for prizes of 50 and 3 credits.
        Tap(row.GetComponentInChildren<getMiniLeaderboards>().gameObject);
        var board = Phone.Get<minileaderboardHandler>();
        Assert.Equal("1. racer6 - 6,000", board.score_1.text);
        Assert.Equal("5. racer2 - 2,000", board.score_5.text);
        Assert.Equal("prize: 50 credits!", board.prize_1.text);
        Assert.Equal("prize: 3 credits!", board.prize_5.text);

        // Each listed challenge's reminder is set for 3 hours before it closes, once.
        var fire = EtceteraAndroid.ScheduledNotifications.Skip(before).Select(n => n.fireAtUnix).ToArray();
        Assert.Equal(3, fire.Length);
        // Zip pairs the list order with the scheduling order; each fire time must be within 2 s of
        // EndTime - 10800, i.e. three hours before the close.
        Assert.All(new[] { 2, 1, 3 }.Zip(fire), p => Assert.InRange(p.Second - (b.Server.Challenges.First(c => c.Chid == p.First).EndTime - 10800), -2, 2));
        // Opening the list again must not schedule the reminders a second time: the count stays at
        // before + 3.
        Commands.Click("challengesButton");
        Phone.Wait(2);
        Assert.Equal(before + 3, EtceteraAndroid.ScheduledNotifications.Count);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    // Where the seeded spawners put the obstacles and bonuses of the run just started (in spawn order, across).
    static string[] Course(float seconds)
    {
        // Snapshot of the scene, so only objects spawned during the wait with one of the four tags
        // are returned, each as "tag x".
        var before = EngineLoop.Scene.ToHashSet();
        Phone.Wait(seconds);
        return EngineLoop.Scene.Where(g => !before.Contains(g) && new[] { "m_obstacle", "slowmo", "immune", "points" }.Contains(g.tag))
            .Select(g => g.tag + " " + g.transform.position.x).ToArray();
    }

    [Fact]
    public void ChallengeRunIsSeededItsSignedScoreReachesTheServerAndPlayAgainReplaysIt()
    {
        using var b = new Backend();
        AddPlayer(b, 100, "racer", 2, 10000);
        Phone.Returning(b);
        Commands.Click("multiplayer");
        Phone.Wait(2);
        // Tapping the button named 2 in row 2 starts that challenge; the list panel must be
        // invisible (alpha 0) during the run.
        Tap(Row("2").Find("2").gameObject);
        var first = Course(4.5f);
        Assert.Equal(0, Phone.Find("challengesPanel").GetComponent<UIPanel>().alpha);
        Run.Crash();
        var car = Phone.Get<mainSteering>();
        // The run uses seed 2345678, and the goal of 10000 is racer's score on challenge 2.
        Assert.Equal(2345678, car.theseed);
        Assert.Equal(car.distance.ToString("f0") + " meters", Phone.Label("multiYourScore"));
        Assert.Equal("10000", Phone.Label("multiGoal"));
        Assert.EndsWith("% of target", Phone.Label("multiPercentageGoal"));
        Phone.Wait(0.5f);
        // Half a second lets the entry reach the server; its score is the distance cut to an int,
        // e.g. 812.7 gives 812.
        var entry = b.Server.Entries.Single(e => e.Uid == PlayerPrefs.GetInt("uid"));
        Assert.Equal((2, (long)(int)car.distance), (entry.Chid, entry.Score));

        Commands.Click("UI Root/multiplayerGameOver_panel/playAgain");
        var again = Course(4.5f);
        // More than ten spawns keeps the equality from passing on a near-empty course; the replay
        // must match spawn for spawn and add a second entry.
        Assert.True(first.Length > 10);
        Assert.Equal(first, again);
        Run.Crash();
        Phone.Wait(0.5f);
        Assert.Equal(2, b.Server.Entries.Count(e => e.Uid == PlayerPrefs.GetInt("uid") && e.Chid == 2));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void DuringTheNvidiaEventTheShopShowsTheSponsorAndAChallengeRunsSponsoredCubesAreTimedOnScreen()
    {
        using var b = new Backend();
        // nvidia_event is set to 667 in CryptoPlayerPrefs before the game starts; the shop must
        // then show nvidiaSponsored and hide score_doubler_credits.
        Phone.Returning(b, Phone.PrefsBeforeLaunch(() => CryptoPlayerPrefs.SetInt("nvidia_event", 667)));
        Assert.True(Phone.Find("nvidiaSponsored").activeSelf);
        Assert.False(Phone.Find("score_doubler_credits").activeSelf);
        Commands.Click("multiplayer");
        Phone.Wait(2);
        Tap(Row("2").Find("2").gameObject);
        Phone.Get<MultiplayerRez>().warmUpDistance = true; // no obstacles: the road stays clear
        // Clearing the obstacles lets the car drive ten seconds, during which the camera's
        // nvidiaVisibilityTime must count cubes shown and time on screen.
        Phone.Get<mainSteering>().dieObstacles();
        Phone.Wait(10);
        var time = Phone.Find("Game_Camera").GetComponent<nvidiaVisibilityTime>();
        Assert.True(time.cubesShown > 0);
        Assert.True(time.showingTime > 0);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void WarRunAddsToTheAndroidTotalsAndTheMenuWidgetsShowTheSameBalance()
    {
        using var b = new Backend();
        // One iOS entry with 3000 on challenge 5, the war challenge used below.
        AddPlayer(b, 100, "iracer", 5, 3000, "ios");
        string folder = Phone.Returning(b);
        Assert.Equal(1, Phone.Get<fasterGetWar>().slider.sliderValue);   // no android player yet: the iOS side holds it all
        Commands.Click("warButton");
        Phone.Wait(2);
        Assert.Equal("Prize: 500 credits!", Phone.Label("platformPrize"));
        Assert.Equal("1", Phone.Label("iAttempts"));
        Assert.Equal("0", Phone.Label("aAttempts"));
        // Clicking the object named 5 starts the war run; its entry must be tagged android and
        // carry car.score.
        Commands.Click("5");
        Phone.Wait(2);
        Run.Crash();
        Phone.Wait(0.5f);
        var car = Phone.Get<mainSteering>();
        var entry = b.Server.Entries.Single(e => e.Uid == PlayerPrefs.GetInt("uid"));
        Assert.Equal((5, "android", (long)car.score), (entry.Chid, entry.Platform, entry.Score));
        Assert.Equal("+" + przecinek.Dodaj(car.score), Phone.Label("platformWarYourScore"));
        // A second android entry of 1000 is added after this run, before the relaunch.
        AddPlayer(b, 101, "droid", 5, 1000, "android");

        // Relaunching the same folder makes both menu widgets recompute the balance from the
        // server.
        Phone.Start(folder, b.Url);
        Phone.Wait(3);
        // The android side is the mean of the two android scores; with a score of 2000 that is
        // 1500, so the balance is 3000 / 4500 ≈ 0.667.
        float android = (car.score + 1000) / 2f, balance = 3000 / (3000 + android);
        Assert.Equal(balance, Phone.Get<getWarWidget>().slider.sliderValue, 3);
        Assert.Equal(balance, Phone.Get<fasterGetWar>().slider.sliderValue, 3);
        Commands.Click("warButton");
        Phone.Wait(2);
        Assert.Equal(balance, Phone.Find("dominationBar").GetComponent<UISlider>().sliderValue, 3);
        Assert.Equal("2", Phone.Label("aAttempts"));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void WarNotStartedYetOffersItsStartNotificationAndTakesItBack()
    {
        using var b = new Backend();
        // The war starts two hours after the server's Now; since a few seconds pass, the label
        // reads 1h and some minutes, and the unchecked box has alpha 0.
        lock (b.Server.Gate) b.Server.Challenges.First(c => c.PlatformChallenge == 1).StartTime = b.Server.Now + 7200;
        string folder = Phone.Returning(b);
        var widget = Phone.Get<fasterGetWar>();
        Assert.StartsWith("Start in: 1h", widget.noPWStatusLabel.text);
        Assert.Equal(0, widget.pwCheckbox.alpha);
        Commands.Click("notificationCheckbox");
        // The war notification is found by its extraData and must fire within an hour after
        // warStartDate.
        var n = EtceteraAndroid.ScheduledNotifications.Single(x => x.extraData == "platform_war");
        Assert.InRange(n.fireAtUnix - widget.warStartDate, 0, 3600);
        Assert.Equal(1, widget.pwCheckbox.alpha);

        Phone.Start(folder, b.Url);   // the next launch keeps the subscription
        Phone.Wait(1);
        widget = Phone.Get<fasterGetWar>();
        // The same notification and the checked box survive the relaunch; a second click cancels
        // it and removes pwNotificationId.
        Assert.Contains(n, EtceteraAndroid.ScheduledNotifications);
        Assert.Equal(1, widget.pwCheckbox.alpha);
        Commands.Click("notificationCheckbox");
        Assert.DoesNotContain(EtceteraAndroid.ScheduledNotifications, x => x.extraData == "platform_war");
        Assert.False(PlayerPrefs.HasKey("pwNotificationId"));
        Assert.Equal(0, widget.pwCheckbox.alpha);
    }

    // A creates a duel from the menu (stake: 5 credits, distance; the skill slider left where it starts) and runs first;
    // B finds it in the duel list, takes it and runs longer.
    static (string creator, string taker) Duel(Backend b, float takerRun)
    {
        // The two Returning calls on one backend give two phones whose folders are returned, so
        // tests can relaunch either side; each starts with 10 credits.
        string creator = Phone.Returning(b);
        CryptoPlayerPrefs.SetInt("c", 10);   // what the server holds (the starter credits)
        Commands.Click("cr");
        // Slider 0.4 gives the stake of 5 that the tests find on the created duel.
        Commands.Run("slide prizeSlider 0.4");
        Commands.Run("type customType distance");
        Commands.Click("createButton");
        Phone.Wait(2);
        Run.Crash();
        Phone.Wait(0.5f);

        string taker = Phone.Returning(b);
        CryptoPlayerPrefs.SetInt("c", 10);
        Commands.Click("duelsButton");
        Phone.Wait(2);
        Tap(Phone.Find("multiCustomChal_panel").GetComponentInChildren<startDuel>().gameObject);
        // The creator drives about two seconds after createButton; a takerRun of 4 s outlasts
        // that, and 0.5 s does not.
        Phone.Wait(takerRun);
        Run.Crash();
        Phone.Wait(0.5f);
        return (creator, taker);
    }

    [Fact]
    public void DuelFromTheMenuIsTakenAndTheWinnerGetsOnePointSevenTimesTheStake()
    {
        using var b = new Backend();
        var (creator, _) = Duel(b, 4);
        var duel = b.Server.Duels.Single();
        Assert.Equal(("closed", 5L, 0), (duel.State, duel.Amount, duel.Currency));
        Assert.True(duel.TakerScore > duel.CreatorScore);
        Assert.Equal("you won!", Phone.Get<mainSteering>().customLoseOrWinLabel.text);
        // The taker paid 5 and won 8, the test name's 1.7 × 5 = 8.5 taken down to a whole credit:
        // 13 both locally and on the server, while the creator keeps 5.
        Assert.Equal(10 - 5 + 8, CryptoPlayerPrefs.GetInt("c"));
        Assert.Equal(10 - 5 + 8, Phone.Account(b).Credits);
        Assert.Equal(5, b.Server.Users[duel.CreatorUid].Credits);
        Assert.Equal(0, Debug.ExceptionCount);

        // The creator's next launch must bring its local credits to the server's 5.
        Phone.Start(creator, b.Url);
        Phone.Wait(1);
        Assert.Equal(5, CryptoPlayerPrefs.GetInt("c"));
    }

    [Fact]
    public void DuelCreatorWinsWhenTheTakerScoresLess()
    {
        using var b = new Backend();
        Duel(b, 0.5f);
        var duel = b.Server.Duels.Single();
        Assert.True(duel.TakerScore < duel.CreatorScore);
        Assert.Equal("you lost", Phone.Get<mainSteering>().customLoseOrWinLabel.text);
        Assert.Equal(5, CryptoPlayerPrefs.GetInt("c"));
        Assert.Equal(5, Phone.Account(b).Credits);
        // Here the creator gets the 8: 5 + 8 = 13, and the taker keeps 5.
        Assert.Equal(5 + 8, b.Server.Users[duel.CreatorUid].Credits);
    }

    [Fact]
    public void DuelFromAFinishedRunTakesItsSeedAndScoreAndAStakeInVs()
    {
        using var b = new Backend();
        Phone.Returning(b);
        // 60000 Vs both on the server and in local cash.
        lock (b.Server.Gate) Phone.Account(b).Vs = 60000;
        CryptoPlayerPrefs.SetInt("cash", 60000);
        Commands.Click("start");
        Phone.Wait(3);
        var car = Phone.Get<mainSteering>();
        int seed = car.seed;
        // Crashing into the car's obstacle ends the run, and the duel is created from that
        // game-over screen; slider 0.2 gives a stake of 50000 Vs.
        Run.Crash(car.obstacle);
        Commands.Run("slide prizeSlider 0.2");
        Commands.Run("slide customMaxSkill 0.5");
        var challenges = Phone.Get<getChallenges>();
        Commands.Click("createButton");
        Phone.Wait(2);
        var duel = b.Server.Duels.Single();
        // The open duel must carry the run's seed and score in currency 1, and 60000 - 50000 =
        // 10000 must remain on both sides.
        Assert.Equal(("open", seed, 50000L, 1, (long)car.score), (duel.State, (int)duel.Seed, duel.Amount, duel.Currency, duel.CreatorScore.Value));
        Assert.Equal(10000, Phone.Account(b).Vs);
        Assert.Equal(10000, CryptoPlayerPrefs.GetInt("cash"));
        Assert.Equal("duel created!", challenges.fromSingleLabel.text);
    }

    [Fact]
    public void DuelListShowsTwentyFiveAndLoadMoreTheNext()
    {
        using var b = new Backend();
        lock (b.Server.Gate)   // the first to close takes skills below 0 only: left out of the list
            for (int i = -1; i < 26; i++)
                b.Server.Duels.Add(new Duel { Chid = 100 + i, CreatorUid = 999, Amount = 2, Currency = i % 2, Type = "score", Name = "5", LevelMax = i < 0 ? "0" : "99999999",
                                              Seed = 1234567, StartTime = b.Server.Now - 10, EndTime = b.Server.Now + 3600 + i, CreatorScore = 500, State = "open" });
        Phone.Returning(b);
        Commands.Click("duelsButton");
        Phone.Wait(2);
        var list = Phone.Find("multiCustomChal_panel");
        // 26 duels are listed after the exclusion: 25 on the first page, and Load More must show
        // chid 125 alone.
        Assert.Equal(25, list.GetComponentsInChildren<startDuel>().Length);
        // The second row is a currency-1 duel, shown as "V$ 2".
        var first = list.GetComponentsInChildren<startDuel>()[1].transform.parent;
        Assert.Equal("V$ 2", first.Find("trueStake").GetComponent<UILabel>().text);
        Assert.Equal("Score challenge", first.Find("challengeType").GetComponent<UILabel>().text);
        Assert.Equal("normal", first.Find("toBeat").GetComponent<UILabel>().text);
        Tap(list.GetComponentInChildren<customLoadMore>().gameObject);
        Phone.Wait(0.1f);
        Assert.Equal(new[] { "125" }, list.GetComponentsInChildren<startDuel>().Select(d => d.name));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void SkillAboveTheChallengesLimitIsRefused()
    {
        using var b = new Backend();
        Phone.Returning(b);
        // These totals make the skill too high for challenge 2: joining it must show its limit and
        // leave multiplayerGame at 0, while challenge 1 must start.
        PlayerPrefs.SetInt("total_score", 60000000);
        PlayerPrefs.SetInt("total_plays", 100);
        Commands.Click("duelsButton");   // the duel list works out the player's skill: 600000 / 100
        Phone.Wait(2);
        Commands.Click("challengesButton");
        Phone.Wait(2);
        Tap(Row("2").Find("2").gameObject);
        Assert.Equal("Skill lower than 5000 required to join", Phone.Label("tooLowSkillLabel"));
        Assert.Equal(0, Phone.Get<mainSteering>().multiplayerGame);
        Tap(Row("1").Find("1").gameObject);
        Assert.Equal(1, Phone.Get<mainSteering>().multiplayerGame);
    }

    [Fact]
    public void StakesAboveTheBalanceAreRefused()
    {
        using var b = new Backend();
        Phone.Returning(b);
        CryptoPlayerPrefs.SetInt("c", 10);
        Commands.Click("cr");
        // Slider 0.8 asks 25 credits against a balance of 10, so createButton must be hidden and
        // notEnoughMoney shown.
        Commands.Run("slide prizeSlider 0.8");
        Assert.Equal("25 credits", Phone.Label("prizeSlider.label"));
        Assert.False(Phone.Find("createButton").activeSelf);
        Assert.True(Phone.Find("notEnoughMoney").activeSelf);

        // A duel staking 20 against 10 credits: joining must fail, leave the duel open and keep 10
        // credits on the server and locally.
        lock (b.Server.Gate)
            b.Server.Duels.Add(new Duel { Chid = 100, CreatorUid = 999, Amount = 20, Currency = 0, Type = "score", Name = "5", LevelMax = "99999999",
                                          Seed = 1234567, StartTime = b.Server.Now - 10, EndTime = b.Server.Now + 3600, CreatorScore = 500, State = "open" });
        Commands.Click("duelsButton");
        Phone.Wait(2);
        Tap(Phone.Find("multiCustomChal_panel").GetComponentInChildren<startDuel>().gameObject);
        Phone.Wait(0.5f);
        Assert.Equal("not enough money", Phone.Get<getChallenges>().customLoadingJoinInfo.text);
        Assert.Equal(("open", 10L), (b.Server.Duels.Single().State, Phone.Account(b).Credits));
        Assert.Equal(10, CryptoPlayerPrefs.GetInt("c"));
    }
}
