// B1-B6: the Dataspin backend through the game's own code, against the stand-in server started in-process.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BackendTests
{
    // A launch of the app on that phone; the first one of a phone runs the tutorial, the next ones show the title.
    static void Launch(string folder, string server, float seconds = 4)
    {
        // The host waits in real seconds after the start. Four is enough for these tests to find
        // the title screen ready and the launch's requests answered.
        Phone.Start(folder, server);
        Phone.Wait(seconds);
    }

    /// <summary>
    /// Builds a request URL in the form the game sends, with the JSON scrambled by
    /// DS_Encrypt.scrambleJson. The tape test compares the stored tape to this exact string, so the
    /// encoding has to match the game's.
    /// </summary>
    static string Url(string json) => "http://vr2.dataspin.io/entrypoint.php?data=" + DS_Encrypt.scrambleJson(json);

    [Fact]
    public void B1_UidSessionAndPlayGamesId()
    {
        using var b = new Backend();
        // Set before the launch so that the later sign-in returns this id. SetAccount also signs
        // out, so no earlier sign-in carries over.
        PlayGameServices.SetAccount("g777");
        Phone.Returning(b);
        var me = Phone.Account(b);
        // After Phone.Returning the server must hold two sessions for this uid, and the newest one
        // stays open (Ended is null) while the app still runs.
        Assert.Equal(2, b.Server.Sessions.Count(s => s.Uid == me.Uid));
        Assert.Null(b.Server.Sessions.Last().Ended);

        Commands.Click("playGamesSignIn");
        // The sign-in stub answers 0.5 s after authenticate, so a one-second wait covers it. The
        // id must then be both in PlayerPrefs and on the server account.
        Phone.Wait(1);
        Assert.Equal("g777", PlayerPrefs.GetString("playerId"));
        Assert.Equal("g777", me.Gpuid);

        // Escape has to both request the quit and close the server session within two seconds.
        Commands.Run("key Escape");
        Phone.Wait(2);
        Assert.True(EngineLoop.QuitRequested);
        Assert.NotNull(b.Server.Sessions.Last().Ended);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void B2_FreeCreditsOnceThenTheServerBalanceWins()
    {
        using var b = new Backend();
        string folder = Phone.NewFolder();
        Launch(folder, b.Url);
        // A fresh folder is a first launch, which grants 10 free credits and marks "ad" as 1 so
        // the grant is not given again.
        Assert.Equal(10, Phone.Account(b).Credits);
        Assert.Equal(1, PlayerPrefs.GetInt("ad"));

        // Raising the server balance before the second launch on the same folder checks that the
        // server wins. The local "c" must become 25, not 25 + 10.
        Phone.Account(b).Credits = 25;
        Launch(folder, b.Url);
        Assert.Equal(25, CryptoPlayerPrefs.GetInt("c"));
        Assert.Equal(25, Phone.Account(b).Credits);
    }

    [Fact]
    public void B3_ShopPurchaseHarvestAndFinishedRunChangeTheServerTotals()
    {
        using var b = new Backend();
        Phone.Returning(b);
        Commands.Click("gottaShop");
        Phone.Wait(2);
        Commands.Click("shield_shop");
        Phone.Wait(1);
        // The shield is charged 3 of the 10 starting credits, so 10 - 3 = 7 both on the server and
        // in the local "c".
        Assert.Equal(7, Phone.Account(b).Credits);
        Assert.Equal(7, CryptoPlayerPrefs.GetInt("c"));
        Assert.Equal(3, b.Server.Purchases.Single(p => p.InternalId == "shield").Charged);

        Commands.Click("start");
        Phone.Wait(1);
        var car = Phone.Get<mainSteering>();
        // The run is given the car's points and harvest objects, then polled in one-second steps
        // for up to 60 seconds until it ends.
        Run.Ahead(car.points_gameobject, 40);
        Run.Ahead(car.harvest_gameobject, 80);
        for (int i = 0; i < 60 && !car.isGameover; i++) Phone.Wait(1);
        Phone.Wait(1);
        var race = b.Server.Races.Single();
        Assert.True(car.score >= 500);
        // The server's race record must carry the car's score and its truncated distance. The
        // score also becomes the account's V$, and the harvest adds one credit: 7 + 1 = 8.
        Assert.Equal((car.score, (int)car.distance), ((int)race.S, (int)race.D));
        Assert.Equal(car.score, Phone.Account(b).Vs);
        Assert.Equal(8, Phone.Account(b).Credits);
    }

    [Fact]
    public void B3_KamcordAndNvidiaEventsReachTheServer()
    {
        using var b = new Backend();
        Phone.Returning(b);
        Commands.Click("kamcordUI");
        // Two clicks must yield only one "401" event, ahead of the event that submitInfo sends.
        Commands.Click("kamcordUI");
        Phone.Get<nvidiaVisibilityTime>().submitInfo(new List<int> { 1, 2, 3, 4, 5 });
        Phone.Wait(0.1f);
        Assert.Equal(new[] { "401", "nvidia" }, b.Server.Events.Select(e => e.Id));
        // The nvidia parameter is "0;0.0" followed by the five submitted values, joined by ';'.
        Assert.Equal("0;0.0;1;2;3;4;5", b.Server.Events[1].Param);
    }

    [Fact]
    public void B4_OfflineReportIsTapedAndReplayedOnce()
    {
        using var b = new Backend();
        string folder = Phone.Returning(b);
        int uid = PlayerPrefs.GetInt("uid"), sessions = b.Server.Sessions.Count;

        // A null server makes the phone offline. The uid must survive, the price query must not
        // connect, and no session may reach the server.
        Launch(folder, null);
        Assert.Equal(uid, PlayerPrefs.GetInt("uid"));
        Assert.False(Phone.Get<DataspinPrices>().connectionEstablished);
        Commands.Click("start");
        Phone.Wait(1);
        Run.Ahead(Phone.Get<mainSteering>().harvest_gameobject, 40);
        Phone.Wait(2);
        Assert.Equal(11, CryptoPlayerPrefs.GetInt("c"));
        // The offline harvest raises the local credits from 10 to 11 and leaves exactly one
        // request on the tape.
        Assert.Single(CryptoPlayerPrefs.GetString("tape", "").Split('\n'));
        Assert.Equal(sessions, b.Server.Sessions.Count);

        Launch(folder, b.Url);
        // The next online launch replays the tape, so the server reaches 11 and the tape is
        // deleted. A further launch must still give 11, which shows the request was replayed only
        // once.
        Assert.Equal(11, Phone.Account(b).Credits);
        Assert.Null(CryptoPlayerPrefs.GetString("tape", null));
        Launch(folder, b.Url);
        Assert.Equal(11, Phone.Account(b).Credits);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void TapeDropsWhatTheServerTookAndKeepsWhatItRefused()
    {
        using var b = new Backend();
        Phone.Returning(b);
        // Uid 999 is not the player's, so the server refuses this request. The second request uses
        // the player's uid and is taken.
        string refused = Url("{\"action\" : \"addcoins\",\"uid\" : \"999\",\"coins\" : \"5\",\"source\" : \"DEVG\"}");
        string taken = Url("{\"action\" : \"addcoins\",\"uid\" : \"" + Phone.Account(b).Uid + "\",\"coins\" : \"5\",\"source\" : \"DEVG\"}");
        var dataspin = Phone.Find("DataspinManager");
        dataspin.SendMessage("addRequest", refused);
        dataspin.SendMessage("addRequest", taken);
        dataspin.SendMessage("openTape");
        Phone.Wait(0.5f);
        // Only the refused request stays on the tape. The taken one adds 5 credits: 10 + 5 = 15.
        Assert.Equal(refused, CryptoPlayerPrefs.GetString("tape", null));
        Assert.Equal(15, Phone.Account(b).Credits);
    }

    [Fact]
    public void DataSyncRaisesTheLowerSide()
    {
        using var b = new Backend();
        Phone.Returning(b);
        // The server side is higher, so the sync must raise the local cash to 5000 and show it as
        // "V$ 5,000".
        Phone.Account(b).Vs = 5000;
        Commands.Click("data_sync");
        Phone.Wait(1);
        Assert.Equal(5000, CryptoPlayerPrefs.GetInt("cash"));
        Assert.Equal("V$ 5,000", Phone.Label("vsLabel"));
        Assert.Equal("success!", Phone.Label("dataSyncInfo"));

        // Now the phone is higher (5000 against 1200), so the sync must raise the server side back
        // to 5000.
        Phone.Account(b).Vs = 1200;
        Commands.Click("data_sync");
        Phone.Wait(1);
        Assert.Equal(5000, Phone.Account(b).Vs);
        Assert.Equal("success!", Phone.Label("dataSyncInfo"));
        Commands.Click("data_sync");
        Phone.Wait(1.5f);
        // A third sync, with the two sides already equal, must leave the panel faded out to alpha
        // 0 after 1.5 s.
        Assert.Equal(0, Phone.Find("dataSyncPanel").GetComponent<UIPanel>().alpha);

        var me = Phone.Account(b);
        // The server's collections are changed under b.Server.Gate while the game's requests may
        // be in flight. The account is put back after one second, but the failed sync must neither
        // change V$ nor show anything but the error text.
        lock (b.Server.Gate) b.Server.Users.Remove(me.Uid);   // the balance query answers an error code
        Commands.Click("data_sync");
        Phone.Wait(1);
        lock (b.Server.Gate) b.Server.Users[me.Uid] = me;
        Phone.Wait(4);
        Assert.Equal(5000, me.Vs);
        Assert.Equal("there was a uncommon problem, please try again later", Phone.Label("dataSyncInfo"));
    }

    [Fact]
    public void B5_CloudSaveThenLoadOnANewPhoneWithTheSameGoogleAccount()
    {
        using var b = new Backend();
        PlayGameServices.SetAccount("g555");
        string first = Phone.NewFolder();
        Launch(first, b.Url);
        CryptoPlayerPrefs.SetInt("immune_level", 3);
        CryptoPlayerPrefs.SetInt("cash", 7000);
        // Saved so that the next launch on this folder loads 3 and 7000 from storage.
        PlayerPrefs.Save();
        Launch(first, b.Url);
        Commands.Click("playGamesSignIn");
        Commands.Click("cloud_save");
        Phone.Wait(2);
        Phone.Get<mainSteering>().immune_level = 4;   // an upgrade bought since: the last save wins
        Commands.Click("cloud_save");
        Phone.Wait(2);
        Commands.Click("lastSaveLabel");
        Assert.Equal("Last save date: " + timeStamp.timestampToDate(PlayerPrefs.GetInt("lastSaveDate")), Phone.Label("lastSaveLabel"));
        Assert.True(PlayerPrefs.GetInt("lastSaveDate") > 0);
        int uid = PlayerPrefs.GetInt("uid"), saved = PlayerPrefs.GetInt("lastSaveDate");
        Assert.Equal(7000, Phone.Account(b).Vs);
        // Nothing listens on port 1, so the save fails at connection. The label must report a
        // network problem, and lastSaveDate must keep the last good save.
        StandInSettings.ServerUrl = "http://127.0.0.1:1";   // the save's requests fail with a network error
        Commands.Click("cloud_save");
        Phone.Wait(2);
        Assert.StartsWith("there was a network related problem", Phone.Label("cloudSaveInfoLabel"));
        Assert.Equal(saved, PlayerPrefs.GetInt("lastSaveDate"));

        string second = Phone.NewFolder();
        // The account stays g555 but SetAccount signs out. The second phone has to sign in, and
        // the relaunch after sign-in must pick up the first phone's uid.
        PlayGameServices.SetAccount("g555");   // the same Google account on another phone
        Launch(second, b.Url);
        Commands.Click("playGamesSignIn");
        Phone.Wait(1);
        Launch(second, b.Url);
        Assert.Equal(uid, PlayerPrefs.GetInt("uid"));
        Commands.Click("cloud_load");
        Phone.Wait(1);
        // The load offers the later of the two saves, level 4 rather than 3. Applying it writes to
        // the prefs and to the running car.
        Assert.Contains("invulnerability level: 4", Phone.Label("progressInfo"));
        Assert.Contains("cash: 7,000 V$", Phone.Label("progressInfo"));
        Commands.Click("load_progress");
        Phone.Wait(4);
        Assert.Equal(4, CryptoPlayerPrefs.GetInt("immune_level"));
        Assert.Equal(7000, CryptoPlayerPrefs.GetInt("cash"));
        Assert.Equal(4f, Phone.Get<mainSteering>().immune_level);
    }

    [Fact]
    public void B5_RegisterAnEmail()
    {
        using var b = new Backend();
        Phone.Returning(b);
        // The typed address goes into the input's label. One click must store it on the server
        // account and show it as the account label.
        Commands.Run("type mailSendToDS.label player@example.com");
        Commands.Click("mailSendToDS");
        Phone.Wait(0.1f);
        Assert.Equal("player@example.com", Phone.Account(b).Email);
        Assert.Equal("player@example.com", Phone.Label("accountLabel"));
    }

    [Fact]
    public void B5_MigrationAssistantMovesTheOldSave()
    {
        using var b = new Backend();
        string phone = Phone.NewFolder(), old = Path.Combine(phone, "com.old.voxelrush"), now = Path.Combine(phone, "com.new.voxelrush");
        Launch(old, b.Url);
        CryptoPlayerPrefs.SetInt("cash", 4321);
        CryptoPlayerPrefs.SetInt("slowmo_level", 2);
        var export = Phone.Get<migrationAssistant>();
        // The export is driven directly, with the status value it needs, while the old folder
        // holds cash 4321 and slowmo level 2.
        export.status = "wpisz";
        export.StartCoroutine(export.Run());
        Phone.Wait(2);

        Directory.CreateDirectory(now);
        // The copied device id is what the new folder shares with the old one before its first
        // launch. That launch must import both values and set "migrated" to 1.
        File.Copy(Path.Combine(old, "device_id"), Path.Combine(now, "device_id"));
        b.Server.NotificationPackage = "com.new.voxelrush";
        Phone.Returning(b, now);
        Phone.Wait(2);
        Assert.Equal(4321, CryptoPlayerPrefs.GetInt("cash"));
        Assert.Equal(2, CryptoPlayerPrefs.GetInt("slowmo_level"));
        Assert.Equal(1, CryptoPlayerPrefs.GetInt("migrated"));
    }

    [Fact]
    public void B6_StorePricesAndPromosComeFromTheCatalogue()
    {
        using var b = new Backend();
        var shield = b.Server.Items.Single(i => i.InternalId == "shield");
        (shield.Price, shield.Promo) = (5, 4);
        b.Server.Coinpacks.Single(p => p.CoinpackId == "small_pack").Amount = 12;
        string folder = Phone.Returning(b);
        Assert.Equal(0, PlayerPrefs.GetInt("qwerty"));
        // An order the server holds for the player is only picked up on a launch. "qwerty" is 0
        // before that launch and must be 1 after it.
        b.Server.Orders.Add(new DataspinServer.Order { OrderId = "o1", Uid = Phone.Account(b).Uid, CoinpackId = "small_pack" });
        Launch(folder, b.Url);
        Assert.Equal(1, PlayerPrefs.GetInt("qwerty"));

        Commands.Click("gottaShop");
        Phone.Wait(2);
        Assert.Equal("4 credits", Phone.Label("shield_shop/price"));
        Assert.Equal(4, Phone.Get<shieldPurchase>().cost);
        Assert.Equal("only now! 4 credits!", Phone.Label("shield_promo/price"));
        Assert.Equal("12 credits", Phone.Label("small_pack/reward"));
        // This cost comes from the catalogue unchanged, since the test sets nothing for it.
        Assert.Equal("30 credits", Phone.Label("3d_module/cost"));
    }
}
