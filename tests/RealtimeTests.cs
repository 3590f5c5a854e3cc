// The realtime duel (M6): one phone against a rival played by the test through the relay's HTTP API (the stand-in
// server's /realtime/...), with the messages gRealtimeManager sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own server through Backend and disposes it at the end, and starts a phone
/// with a data folder of its own; the assembly attribute keeps the tests from running in parallel,
/// which matters because the engine's state is static.
/// </summary>
public class RealtimeTests
{
    /// <summary>
    /// Rival is the opposing player, driven by the test over the relay's HTTP endpoints instead of
    /// by a second phone. It joins in its constructor, and the room and participant ids that join
    /// returns address every later call.
    /// </summary>
    sealed class Rival
    {
        /// <summary>
        /// A single HttpClient is shared by all rivals. Calls block on Result, so each request has
        /// finished before the test advances the phone's clock.
        /// </summary>
        static readonly HttpClient http = new HttpClient();
        readonly string url;
        readonly string room, me;

        public Rival(Backend b)
        {
            // The URL ends in a slash so that an action name can be appended as is: for example,
            // "join" posts to the relay's join endpoint.
            url = b.Url + "/realtime/";
            // The name sent here is the one the phone must show as its rival's name, which the
            // first duel test asserts.
            var r = Call("join", "player", "rival@gmail.com", "name", "rival");
            room = r.GetProperty("room").GetString();
            me = r.GetProperty("participant").GetString();
        }

        JsonElement Call(string action, params string[] f)
        {
            // The flat argument list is paired as key, value. For example, ("room", r,
            // "participant", p) gives two form fields, and an odd trailing argument is dropped by
            // the integer division.
            var form = new FormUrlEncodedContent(Enumerable.Range(0, f.Length / 2).Select(i => new KeyValuePair<string, string>(f[2 * i], f[2 * i + 1])));
            // Clone detaches the root element from its JsonDocument, so the returned value can
            // outlive it.
            return JsonDocument.Parse(http.PostAsync(url + action, form).Result.Content.ReadAsStringAsync().Result).RootElement.Clone();
        }

        /// <summary>
        /// The payload is the JSON object {action, number, x, y, z}, base64-encoded into the "data"
        /// field. The position defaults to the zero vector, so score and draw messages carry 0, 0,
        /// 0.
        /// </summary>
        public void Send(string action, int number, Vector3 at = default) =>
            Call("send", "room", room, "participant", me, "data", Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(new { action, number, at.x, at.y, at.z })));

        // What came from the phone: (action, number), and ("left", 0) when it left.
        public List<(string action, int number)> Poll() =>
            Call("poll", "room", room, "participant", me).GetProperty("inbox").EnumerateArray().Select(m => m.TryGetProperty("left", out _) ? ("left", 0) :
                JsonDocument.Parse(Convert.FromBase64String(m.GetProperty("data").GetString())).RootElement is var d
                    ? (d.GetProperty("action").GetString(), (int)d.GetProperty("number").GetDouble()) : default).ToList();

        /// <summary>
        /// After this the phone finds its rival gone, which the surrender test times with
        /// timerFloat.
        /// </summary>
        public void Leave() => Call("leave", "room", room, "participant", me);
    }

    /// <summary>
    /// The label stays empty while the duel is undecided, and several tests assert exactly that.
    /// </summary>
    static string Verdict => Phone.Get<mainSteering>().realtimeWinOrLoseLabel.text;
    static int Cash => CryptoPlayerPrefs.GetInt("cash");

    // A returning player, signed in, taps the realtime button; the rival asks too; both draw; the race starts and the
    // player holds the throttle (calibrated tilted back, then flat).
    static (mainSteering, Rival) Duel(Backend b)
    {
        // Duel starts a fresh phone on this test's server, marked as a returning player the same
        // way Run.Start does.
        Phone.Start(Phone.NewFolder(), b.Url);
        PlayerPrefs.SetInt("the_first_play", 1);
        // Signing in gives the phone a local player name, which it shows as its own name in the
        // duel.
        PlayGameServices.authenticate();
        // The calibration tilt is 30° back (sin 30° = 0.5, cos 30° ≈ 0.866). The flat vector set
        // later is 30° past it, which holds the throttle.
        Input.acceleration = new Vector3(0, -0.5f, -0.866f);
        Phone.Wait(2);
        Commands.Click("realtime");
        // The rival joins after the phone's tap, so the relay puts both in the same room.
        var rival = new Rival(b);
        Phone.Wait(0.5f);
        // "los" with number 1 is the rival's draw. The phone's own first message is also "los".
        rival.Send("los", 1);
        // 2.5 s lets both draws cross and the race start before the flat tilt is applied.
        Phone.Wait(2.5f);
        Input.acceleration = new Vector3(0, 0, -1);
        return (Phone.Get<mainSteering>(), rival);
    }

    // The winner is paid the rival's score, never below 0: over 100 in V$, else in credits.
    [Theory]
    [InlineData(110, "V$ won: ", "cash", 110)]
    [InlineData(-700, "credits won: ", "c", 0)]
    public void TheDuelJoinsTwoPlayersAndTheOneAheadWinsWhenItsOwnRunEnds(int rivalScore, string won, string wallet, int prize)
    {
        using var b = new Backend();
        var (car, rival) = Duel(b);
        Assert.Equal(1, car.realTimeGame);
        Assert.Equal(1, car.playing);
        Assert.Equal("rival", car.realtimeRivalName.text);
        Assert.Equal(PlayGameServices.getLocalPlayerName(), car.realtimeMyName.text);
        Assert.True(car.multiplayerRez.seed > 1);
        Phone.Wait(2);
        // After 2 s of racing, the phone's messages are its draw first, then position updates and
        // a nonzero score.
        var sent = rival.Poll();
        Assert.Equal("los", sent[0].action);
        Assert.Contains(sent, m => m.action == "position");
        Assert.Contains(sent, m => m.action == "score" && m.number > 0);
        rival.Send("position", 0);
        rival.Send("score", 1234);
        Phone.Wait(0.5f);
        // The rival's running score is shown with a group separator: 1234 becomes "1,234".
        Assert.Equal("1,234", Phone.Find("realtimeInGameRivalScore").GetComponent<UILabel>().text);
        // A position message from the rival makes an active realtimeObstacle appear on the phone.
        Assert.Contains(EngineLoop.Scene, g => g.tag == "realtimeObstacle" && g.activeInHierarchy);
        // The rival's final score arrives while the phone is still driving. The two assertions
        // after it show that no verdict is given until the phone's own run ends.
        rival.Send("gameOverScore", rivalScore);
        Phone.Wait(1);
        Assert.Equal(1, car.playing);
        Assert.Equal("", Verdict);
        // In the first case the prize is 110, which is over 100, so it is paid in V$ ("cash"). In
        // the second, −700 is clamped to 0 and paid in credits ("c").
        int before = CryptoPlayerPrefs.GetInt(wallet);
        Run.Crash();
        Assert.Equal("you win!", Verdict);
        Assert.Equal(won, car.realtimePrizeWonLabel.text);
        Assert.Equal(prize.ToString(), car.realtimePrizeLabel.text);
        // The prize is added to the wallet read before the crash, for example before + 110.
        Assert.Equal(before + prize, CryptoPlayerPrefs.GetInt(wallet));
        Phone.Wait(0.5f);
        // Once it has a verdict, the phone sends its own final score, equal to car.score.
        Assert.Contains(rival.Poll(), m => m.action == "gameOverScore" && m.number == car.score);
    }

    [Fact]
    public void ATouchOfTheRivalsCarCostsFiveHundredOnceAndTheVerdictFollowsTheDriving()
    {
        using var b = new Backend();
        var (car, rival) = Duel(b);
        int score = car.score;
        for (int i = 0; i < 15; i++)   // the rival drives on my car for 1.5 s (12 ahead: where my car is when the phone gets it)
        {
            rival.Send("position", 0, car.transform.position + new Vector3(0, 0, 12));
            Phone.Wait(0.1f);
        }
        // Fifteen overlapping position messages leave the score at most 500 below where it
        // started: the touch is charged once, not once per message.
        Assert.InRange(car.score, score - 500, score);
        // A rival final of score − 500 does not reach what the phone ends its run with, so the
        // phone wins.
        rival.Send("gameOverScore", score - 500);   // the rival drove as far, paid for the same touch and crashed there
        Run.Crash();
        Assert.Equal("you win!", Verdict);
    }

    [Theory]
    [InlineData(1, "you lose")]
    [InlineData(0, "draw!")]
    public void AfterMyRunTheRivalsFinalScoreDecides(int more, string verdict)
    {
        using var b = new Backend();
        var (car, rival) = Duel(b);
        // Cash is recorded to show that neither a loss nor a draw pays out.
        int cash = Cash;
        Run.Crash();
        Assert.Equal("", Verdict);
        // With more = 1 the rival finishes one point ahead ("you lose"); with 0 the scores tie
        // ("draw!").
        rival.Send("gameOverScore", car.score + more);
        Phone.Wait(0.5f);
        Assert.Equal(verdict, Verdict);
        Assert.Equal(cash, Cash);
    }

    [Fact]
    public void ARivalSilentFor15SecondsAfterMyRunIsMissingInAction()
    {
        using var b = new Backend();
        var (car, rival) = Duel(b);
        Run.Crash();
        // Four score messages 5 s apart keep the rival alive for 20 s after the crash, so no
        // verdict is given yet.
        for (int i = 0; i < 4; i++)
        {
            rival.Send("score", 300);
            Phone.Wait(5);
        }
        Assert.Equal("", Verdict);
        // 11 s without a message passes the 15 s limit. The phone then wins, shows "m.i.a." as the
        // rival's score and pays the rival's last reported score, 300.
        Phone.Wait(11);
        Assert.Equal("you win!", Verdict);
        Assert.Equal("m.i.a.", car.realtimeRivalScore.text);
        Assert.Equal("300", car.realtimePrizeLabel.text);
    }

    [Theory]
    [InlineData(10, "game failed", 0)]
    [InlineData(31, "you win", 40)]
    public void ARivalWhoLeavesTheRaceFailsItBefore30SecondsAndSurrendersAfter(float time, string verdict, int credits)
    {
        using var b = new Backend();
        var (car, rival) = Duel(b);
        // The rival reports 40 first, so the phone knows its last score before it leaves.
        rival.Send("score", 40);
        Phone.Wait(0.5f);
        int cash = Cash, before = CryptoPlayerPrefs.GetInt("c");
        long server = Phone.Account(b).Credits;
        // timerFloat places the leave before the 30 s mark (10, the race fails) or after it (31,
        // the rival surrenders).
        car.timerFloat = time;
        rival.Leave();
        Phone.Wait(0.5f);
        Assert.Equal(0, car.playing);
        Assert.Equal(verdict, Verdict);
        Assert.Equal(cash, Cash);
        // Only a surrender pays, and it pays the rival's last score, 40, in credits; a failed race
        // pays nothing.
        Assert.Equal(before + credits, CryptoPlayerPrefs.GetInt("c"));
        Phone.Wait(1);
        // A second later the server's account holds the same credits as the phone.
        Assert.Equal(server + credits, Phone.Account(b).Credits);
    }

    [Fact]
    public void BackLeavesTheRoomWhileSearchingAndDuringTheRace()
    {
        using var b = new Backend();
        Phone.Start(Phone.NewFolder(), b.Url);
        PlayerPrefs.SetInt("the_first_play", 1);
        PlayGameServices.authenticate();
        Phone.Wait(2);
        Commands.Click("realtime");
        Phone.Wait(1);
        // Back while the phone is still searching already leaves the room.
        Commands.Run("key Escape");
        // The server's rooms are read under its Gate lock, as the other reads of its state in
        // these tests are.
        lock (b.Server.Gate) Assert.True(b.Server.Rooms.Single().Participants.Single().Left);
        var (car, rival) = Duel(b);
        // Back during the race leaves the room too: the phone shows "game failed" and "left" as
        // its own score, and the rival receives the left marker.
        Commands.Run("key Escape");
        Assert.Equal("game failed", Verdict);
        Assert.Equal("left", car.realtimeMyScore.text);
        Assert.Contains(rival.Poll(), m => m.action == "left");
    }
}
