// X1-X6: sign-in, Google+ friends and shares, screenshots, Facebook, mail/tweet/rate/links, Kamcord; then the rules the
// shares rest on (the referral links, the share mode).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Many platform calls are checked by what they print, so each test collects Debug output in log.
/// Dispose unsubscribes, so a later test's output doesn't land in this list.
/// </summary>
public class SocialTests : IDisposable
{
    readonly List<string> log = new List<string>();
    public SocialTests() => Debug.Printed += log.Add;
    public void Dispose() => Debug.Printed -= log.Add;

    /// <summary>
    /// The text only has to appear somewhere in a printed line.
    /// </summary>
    bool Printed(string text) => log.Any(l => l.Contains(text));

    // Frames on the phone's clock while real time passes (the uploads' WaitInTimescaleZero waits on the wall clock).
    static void Until(Func<bool> done)
    {
        // Up to 60 rounds of 100 ms sleep plus 0.1 s of game time gives about 6 s of wall clock.
        // If done is still false after that, the assertion fails the test.
        for (int i = 0; i < 60 && !done(); i++) { Thread.Sleep(100); Phone.Wait(0.1f); }
        Assert.True(done());
    }

    /// <summary>
    /// Only visible labels with this exact name are returned, as their texts.
    /// </summary>
    static string[] Shown(string name) =>
        UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.isVisible && l.name == name).Select(l => l.text).ToArray();

    [Fact]
    public void PlayGamesSignInRegistersThePlayerAndSignsInByItselfNextTime()
    {
        using var b = new Backend();
        string folder = Phone.NewFolder();
        PlayGameServices.SetAccount(null);
        Phone.Start(folder, b.Url);
        Phone.Wait(3);
        Commands.Click("playGamesSignIn");
        Phone.Wait(1);
        // Signing in shows "Signed in", saves the account as playerId and registers a server user
        // whose Gpuid is that account.
        Assert.Equal("Signed in", Phone.Label("signInStatus"));
        Assert.Equal(PlayGameServices.Account, PlayerPrefs.GetString("playerId"));
        lock (b.Server.Gate) Assert.Contains(b.Server.Users.Values, u => u.Gpuid == PlayGameServices.Account);
        Assert.True(Printed("auth udany"));
        Application.Quit();

        PlayGameServices.SetAccount(null);
        // The phone is restarted on the same folder with the account cleared again. It signs in by
        // itself within 1 s.
        Phone.Start(folder, b.Url);
        Phone.Wait(1);
        Assert.True(PlayGameServices.isSignedIn());
    }

    [Fact]
    public void TheSignInAlertStopsTheGameUntilItIsAnswered()
    {
        PlayGameServices.SetAccount(null);
        Phone.Start(Phone.NewFolder());
        Phone.Wait(1);
        Commands.Click("showAlert");
        // The alert freezes time. Back dismisses it without signing in and time resumes; the
        // second time, "Sign in" signs in and resumes as well.
        Assert.Equal(0, Time.timeScale);
        Commands.Run("key Escape");
        Phone.Wait(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(PlayGameServices.isSignedIn());

        Commands.Click("showAlert");
        Commands.Click("Sign in");
        Phone.Wait(1);
        Assert.Equal(1, Time.timeScale);
        Assert.True(PlayGameServices.isSignedIn());
    }

    [Fact]
    public void GooglePlusFriendsLoadFiftyAtATimeAndAFriendGetsTheReferralLink()
    {
        // 60 friends is more than one page, so the list shows Friend 1 to 50 first.
        GooglePlusActivity.Friends = 60;
        Phone.Start(Phone.NewFolder());
        Phone.Wait(1);
        Commands.Click("gPlusLogin");
        Phone.Wait(1);
        Assert.Equal(Enumerable.Range(1, 50).Select(i => "Friend " + i), Shown("friendName"));
        Commands.Click("zfetchMore");
        // Fetching more shows all 60, and the fetch-more button still appears just once.
        Assert.Equal(60, Shown("friendName").Length);
        Assert.Single(Shown("zfetchMore"));
        Commands.Click("gPlusLogin");   // the circles a second time: the first fifty again
        Phone.Wait(1);
        Assert.Equal(Enumerable.Range(1, 50).Select(i => "Friend " + i), Shown("friendName"));

        Commands.Click("friendName");
        // Tapping the first friend shares to it with the id account-1, with the referral link as
        // plain text.
        Assert.True(Printed("shareOnGooglePlus to Friend 1 (" + PlayGameServices.Account + "-1)"));
        Assert.True(Printed(" http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID&d=" + SystemInfo.deviceUniqueIdentifier + "&c=YOUR_CAMPAIGN_ID [text/plain]"));
        // The friend count is static, so it is set back for later tests.
        GooglePlusActivity.Friends = 0;
    }

    [Fact]
    public void TheScreenshotIsUploadedSharedSavedAndSentToTheShareSheet()
    {
        using var b = new Backend();
        string folder = Phone.NewFolder();
        Phone.Start(folder, b.Url);
        Phone.Wait(1);
        Commands.Click("takePic");
        Assert.True(Phone.Find("sharePicPanel").GetComponent<UIPanel>().enabled);

        Commands.Click("gPlusSharePic");
        // The upload waits on the wall clock, so Until is needed here.
        Until(() => Printed("shareOnGooglePlus to the public"));
        Assert.True(Printed("/pictures/1.jpg [image/jpeg]"));
        // The stored upload starts with 0xFF, as a JPEG does.
        lock (b.Server.Gate) Assert.Equal(0xFF, b.Server.Pictures.Single().Bytes[0]);

        Commands.Click("saveToGallery");
        // Saving writes one png under the phone's data folder.
        Assert.Single(Directory.GetFiles(Path.Combine(folder, "sdcard", "dcim"), "VoxelRushScreenshot_*.png"));
        Commands.Click("gPlusPostImage");
        Assert.True(Printed("sharePictureOnGooglePlus: " + Phone.Get<takePic>().bytes.Length + " bytes"));
        Commands.Click("gPlusShareScoreButton");
        Phone.Wait(0.1f);
        string sent = log.Single(l => l.Contains("startActivity"));
        Assert.True(File.Exists(sent.Split("STREAM=file://")[1].Split(',')[0]));
        Assert.Contains("type=image/png", sent);
        var eq = Phone.Find("Game_Camera").GetComponent<eq>();
        eq.res = 8;
        eq.Take();
        Phone.Wait(0.1f);
        // After a capture at res 8, the private rt and screenShot fields of eq are null or
        // destroyed.
        Assert.All(new[] { "rt", "screenShot" }, f => Assert.True(typeof(eq).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(eq) as UnityEngine.Object == null));

        Commands.Click("facebook");
        Assert.Equal(new[] { "sharing..." }, Shown("sharingLabel"));
        Until(() => Phone.Label("shareStatus") == "complete");
        // The Facebook share shows "sharing..." until it completes, and links the second picture
        // uploaded.
        Assert.True(Printed("share dialog: link=http://uploads.example/pictures/2.jpg"));
    }

    [Fact]
    public void SharingWithTheServerDownFails()
    {
        // No server URL is given, so every upload fails.
        Phone.Start(Phone.NewFolder());
        Phone.Wait(1);
        Commands.Click("takePic");
        Commands.Click("facebook");
        Phone.Wait(0.5f);
        Assert.Equal("failed", Phone.Label("shareStatus"));
        Assert.Empty(Shown("sharingLabel"));
        // Each failed upload says "fail!" and then closes its panel.
        Until(() => !Phone.Panel("panel_c").enabled);   // the picture's upload failed: said, then its panel closes
        Assert.Equal("fail!", Phone.Label("uploadStatus"));
        Commands.Click("gPlusSharePic");                 // Google+'s upload of it alike
        Assert.True(Phone.Panel("panel_c").enabled);
        Until(() => !Phone.Panel("panel_c").enabled);
        Assert.Equal("fail!", Phone.Label("uploadStatus"));
    }

    [Fact]
    public void FacebookLeaderboardShowsTheTopFiveWithPicturesAndPostsTheScore()
    {
        using var b = new Backend();
        Facebook.instance.Users.Clear();
        // Six users are added, keyed by name length and score. The lowest score, 5, falls outside
        // the top five.
        foreach (var (name, score) in new[] { ("Anna Nowak", 52000), ("Jan Kowalski", 31000), ("Ola Lis", 800), ("Piotr Wrona", 70), ("Ewa Mak", 12000), ("Adam Bury", 5) })
            Facebook.instance.Users["fb" + name.Length + score] = (name, score);
        Phone.Start(Phone.NewFolder(), b.Url);
        Phone.Wait(1);
        Commands.Click("leaderBoardWyjazd");
        Phone.Wait(2);
        // Five first names are shown in score order, each with a picture 50 wide.
        Assert.Equal(new[] { "Anna", "Jan", "Ewa", "Ola", "Piotr" }, Shown("name"));
        Assert.All(Phone.Find("fbLeaderboard").GetComponentsInChildren<UITexture>(), t => Assert.Equal(50, t.mainTexture.width));

        Phone.Find("facebook").SendMessage("PostScore", 271);
        Phone.Find("facebookButton").SendMessage("GetScore", 271);
        Phone.Wait(0.5f);
        Commands.Click("leaderBoardWyjazd");
        Phone.Wait(1.5f);
        // Posting 271 puts the player into fifth place, ahead of the 70.
        Assert.Equal(new[] { "52,000", "31,000", "12,000", "800", "271" }, Shown("score"));

        Commands.Click("facebookButton");
        // The share description carries the posted score.
        Assert.True(Printed("description=I've just scored 271 points in Voxel Rush!"));
        Commands.Click("facebookInvite");
        Phone.Wait(0.5f);
        Assert.True(Printed("POST me/feed message="));
        // The invite posts to the feed, and no access token is ever printed.
        Assert.False(Printed("access token"));
    }

    [Fact]
    public void FeedbackMailsLinksAndTheRatePromptAtLevelFive()
    {
        string folder = Phone.NewFolder();
        Phone.Start(folder);
        foreach (var button in new[] { "feedbackMail", "mailIntent" }) Commands.Click(button);
        // Both mail buttons open a mailto URL.
        Assert.Equal(2, log.Count(l => l.StartsWith("[phone] open URL: mailto:")));
        Commands.Click("openURL1");
        Assert.True(Printed("[phone] open URL: http://share.example/voxelrush"));

        // Level 4 plus one added level reaches 5, which brings up the rate prompt on the next
        // launch.
        PlayerPrefs.SetInt("player_level", 4);
        Phone.Get<levelSystem>().StartCoroutine(Phone.Get<levelSystem>().AddLevel(1));
        Phone.Wait(0.5f);
        Application.Quit();
        Phone.Start(folder);
        Phone.Wait(1);
        Assert.True(Phone.Find("ratePanel").GetComponent<UIPanel>().enabled);
        Commands.Click("rateUs");
        Assert.True(Printed("[phone] open URL: http://goo.gl/TXpSNa"));
        Assert.False(Phone.Find("ratePanel").GetComponent<UIPanel>().enabled);
        // Rating opens the store link, closes the panel and sets timeForReview to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("timeForReview"));
    }

    [Fact]
    public void KamcordRecordsAndTheGameStandsStillWhileItsViewShows()
    {
        Phone.Start(Phone.NewFolder());
        Phone.Wait(1);
        Phone.Find("kamcordUI").SetActive(false);
        Phone.Find("kamcordUI").SetActive(true);
        Commands.Click("kamcordUI");
        // The first tap starts recording; the second stops it and shows the view with the game
        // frozen, and Back closes the view and resumes.
        Assert.True(Kamcord.IsRecording());
        Commands.Click("kamcordUI");
        Phone.Wait(0.5f);
        Assert.False(Kamcord.IsRecording());
        Assert.True(Kamcord.IsViewShowing);
        Assert.Equal(0, Time.timeScale);
        Commands.Run("key Escape");
        Assert.False(Kamcord.IsViewShowing);
        Assert.Equal(1, Time.timeScale);
    }

    // The links a share sends: built from the Inspector's link on every tap (a second tap sends the same link), the
    // Dataspin referral with the device id and campaign; the public share shares the score (its mode is set first).
    [Fact]
    public void SharesSendTheReferralLinkOnceAndThePublicShareTheScore()
    {
        Phone.Start(Phone.NewFolder());
        Phone.Wait(1);
        string id = SystemInfo.deviceUniqueIdentifier;
        // Each of the four buttons is tapped twice, so every count of 2 below shows that the
        // second tap sends the same link.
        for (int i = 0; i < 2; i++) foreach (var button in new[] { "recruitMail", "socialShare", "tweetInvite", "gPlusInvite" }) Commands.Click(button);
        var mails = log.Where(l => l.StartsWith("[phone] open URL: mailto:")).ToList();
        // The two mails carry the link encoded differently: one with %26 for each ampersand after
        // a line break, the other fully escaped after a space.
        Assert.Equal(2, mails.Count(l => l.EndsWith("%0ahttp://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID%26d=" + id + "%26c=95842510%26p=a")));
        Assert.Equal(2, mails.Count(l => l.EndsWith("%20" + WWW.EscapeURL("http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID&d=" + id + "&c=95842510"))));
        // The tweet's link ends at the device id.
        Assert.Equal(2, log.Count(l => l.EndsWith("#voxelrush http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID&d=" + id)));
        Assert.Equal(2, log.Count(l => l.EndsWith("\" http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID&d=" + id + "&c=95842510&p=a [text/plain]")));

        // getPoints sets the score that the public share then states.
        Phone.Find("gPlusSocialListener").SendMessage("getPoints", "1234");
        Commands.Click("gPlusPublicShare");
        Phone.Wait(1);
        Assert.True(Printed("to the public: \"Just scored 1234 points in Voxel Rush. Can you beat me? #voxelrush\" http://goo.gl/TXpSNa [text/plain]"));
    }
}
