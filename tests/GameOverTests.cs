// Issue 5: the single game over (G10), settings and help (G12), progress and stats (G13), and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void AGameOverShowsSavesAndReportsTheRunAndPlayAgainStartsANewOne()
    {
        using var b = new Backend();
        Phone.Start(Phone.NewFolder(), b.Url);
        PlayerPrefs.SetInt("the_first_play", 1);
        Phone.Wait(3);
        CryptoPlayerPrefs.SetInt("cash", 1000);
        // Signed in so that the run's scores are kept: submitScore ignores them when not signed
        // in, and the sign-in lands 0.5 s later, within the following waits.
        PlayGameServices.authenticate();
        var car = Run.Begin();
        Run.Clear();
        Input.acceleration = new Vector3(0, 0, -1);
        Phone.Wait(2);
        string day = System.DateTime.Now.DayOfYear + "_" + System.DateTime.Now.Year;
        // Every daily counter is keyed by the counter name plus today's day-of-year and year. With
        // all of them at 10, the crash is expected to add 5000 on top of the score: for a score of
        // 150, 1000 + 150 + 5000 = 6150.
        foreach (var counter in Phone.Get<dailyChallenge>().counters) PlayerPrefs.SetInt(counter + day, 10);
        Run.Crash(car.obstacle);
        Assert.True(car.isGameover);
        int score = car.score;
        Assert.True(score > 100);
        Assert.Equal("new highscore!", car.highscore_label.GetComponent<UILabel>().text);
        Assert.Equal(score, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("V$ " + przecinek.Dodaj(score), car.amount_cash.text);
        Assert.Equal(1000 + score + 5000, CryptoPlayerPrefs.GetInt("cash"));
        Assert.Equal("near misses: 0", car.nearMissesLabel.text);
        Assert.True(car.gameover_panel.enabled && car.nearMissesLabel.isVisible);
        // Five leaderboards must have received a score. The stub keeps one entry per leaderboard,
        // so repeated submits to the same board would not raise this count.
        Assert.Equal(5, PlayGameServices.SubmittedScores.Count);
        Assert.Equal((int)car.distance, PlayerPrefs.GetInt("total_distance"));
        Phone.Wait(1);
        // The experience arrives later than the game over itself, hence the extra second of
        // waiting.
        Assert.True(PlayerPrefs.GetInt("experience") > 0);
        lock (b.Server.Gate)
        {
            Assert.Contains(b.Server.Races, r => r.S == score);
            Assert.Contains(b.Server.Plays, p => p.Fields["score"] == score.ToString());
        }

        Input.acceleration = new Vector3(0, -0.5f, -0.866f);
        Commands.Click("reset");
        Phone.Wait(2);
        Assert.Equal(0, car.score);
        Assert.False(car.isGameover);
        Run.Crash(car.obstacle);
        Commands.Click("reset");
        Phone.Wait(1);
        // After a second crash, reset must open the login panel rather than start a run. Its play
        // button starts the third counted play without changing the cash earned by the first run.
        Assert.True(car.loginPanel.GetComponent<UIPanel>().enabled);
        Commands.Click("loginPanel_play");
        Phone.Wait(2);
        Assert.Equal(1, car.playing);
        Assert.Equal(1000 + score + 5000, car.cash);
        Assert.Equal(3, PlayerPrefs.GetInt("total_plays"));

        Run.Crash(car.obstacle);
        Commands.Click("gottaShop");
        Phone.Wait(3);
        Assert.True(Phone.Find("shop").activeSelf);
    }

    // The doublers: x2 V$ with the score doubler, x2 experience with the exp doubler.
    [Fact]
    public void TheDoublersDoubleTheVsAndTheExperience()
    {
        var car = Run.Start();
        Run.Clear();
        Phone.Wait(1);
        car.scoreUsed = car.expUsed = true;
        car.score = 100;
        Run.Crash(car.obstacle);
        Phone.Wait(1);
        // With both doublers, a score of 100 pays 200 V$ and enters the table as 200, and the
        // experience is twice the distance.
        Assert.Equal(200, CryptoPlayerPrefs.GetInt("cash"));
        Assert.Equal(200, Phone.Get<highscores>().wyniki[0]);
        Assert.Equal((int)(car.distance * 2), PlayerPrefs.GetInt("experience"));
        Assert.Equal(1, car.doubler_b.GetComponent<UILabel>().alpha);
    }

    // The level thresholds: the distance driven is experience; enough of it raises the rank, more than one level at once.
    [Fact]
    public void ExperienceRaisesTheRankByTheLevelCaps()
    {
        Run.Start();
        var levels = Phone.Get<levelSystem>();
        levels.StartCoroutine(levels.AddExp(999));
        Phone.Wait(1);
        // 999 experience is not enough to leave level 0.
        Assert.Equal((0, 999), (PlayerPrefs.GetInt("player_level"), PlayerPrefs.GetInt("experience")));
        levels.StartCoroutine(levels.AddExp(2101));
        Phone.Wait(2);
        // 999 + 2101 = 3100 must end at level 2 with 100 left, so the caps of the first two levels
        // add up to 3000 and are crossed in one call.
        Assert.Equal((2, 100), (PlayerPrefs.GetInt("player_level"), PlayerPrefs.GetInt("experience")));
        Assert.Equal("driver", levels.rankNameLabel.text);
    }

    // The local table: a run's score goes in at its place, the name typed after the run goes with it, the table keeps order.
    [Fact]
    public void TheHighscoreTableKeepsTheScoresInOrderWithTheNameTyped()
    {
        var car = Run.Start();
        var table = Phone.Get<highscores>();
        foreach (int score in new[] { 300, 100, 200 })
        {
            car.score = score;
            car.Write();
        }
        Commands.Run("type UIInput_label Zenek");
        // The scores 300, 100 and 200 must be sorted as 300, 200, 100, with 0 in the empty places.
        // The name typed after the last run goes to that run's place, index 1.
        Assert.Equal(new[] { 300, 200, 100, 0 }, table.wyniki.Take(4));
        Assert.Equal("Zenek", table.nicki[1]);
        Assert.Equal("Zenek", PlayerPrefs.GetString("nick_1"));
        Assert.Equal("2. 200", Phone.Find("score_1").GetComponent<UILabel>().text);
        Assert.Equal(200, PlayerPrefs.GetInt("wynik_1"));
        Commands.Click("showHighscores");
        Assert.Equal(1, Phone.Find("highscore_panel").GetComponent<UIPanelAlpha>().alpha);
        Commands.Click("scoresTab");
        Phone.Wait(1);
        Assert.True(Phone.Find("scores").GetComponent<UIPanel>().enabled);
        Assert.False(Phone.Find("distances").GetComponent<UIPanel>().enabled);
    }

    [Fact]
    public void TheSettingsSwitchSoundMusicEffectsThreeDAndColours()
    {
        string folder = Phone.NewFolder();
        Phone.Start(folder);
        PlayerPrefs.SetInt("the_first_play", 1);
        Phone.Wait(2);
        var car = Phone.Get<mainSteering>();
        Commands.Click("musicCheckbox");
        Commands.Click("soundCheckbox");
        Phone.Wait(0.5f);
        // Each checkbox click turns its setting off. Both are stored as 0, and the camera's music
        // and NGUI's sound volume are muted.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("sounds")));
        Assert.Equal(0, car.audio_camera.GetComponent<AudioSource>().volume);
        Assert.Equal(0, NGUITools.soundVolume);
        Commands.Click("uiMusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, car.audio_camera.GetComponent<AudioSource>().volume);
        Phone.Get<uiMusicButton>().Refresh();
        Assert.True(car.audio_camera.GetComponent<AudioSource>().isPlaying);
        Phone.Wait(0.1f);
        Assert.Equal(0.8f, car.musicVolume);
        Application.Quit();
        // Restarting on the same folder must restore a music volume of 0.8 and keep the sound
        // muted.
        Phone.Start(folder);
        Phone.Wait(2);
        Assert.Equal(0.8f, Phone.Get<mainSteering>().musicVolume);
        Assert.Equal(0, NGUITools.soundVolume);

        var camera = Phone.Find("Game_Camera");
        Commands.Click("BloomButton");
        Assert.False(camera.GetComponent<Bloom>().enabled);
        Commands.Click("BloomButton");
        Assert.True(camera.GetComponent<Bloom>().enabled);
        // The 3D switch only enables the right-eye camera once the 3d_module flag is set to 1.
        CryptoPlayerPrefs.SetInt("3d_module", 1);
        Commands.Click("triggerChange");
        Phone.Wait(1.5f);
        Assert.True(Phone.Find("Game_Camera_right").GetComponent<Camera>().enabled);
        Phone.Find("UI").SendMessage("White");
        Assert.Equal(Color.white, Phone.Find("UI/score_label").GetComponent<UILabel>().color);
        Phone.Find("UI").SendMessage("Black");
        Assert.Equal(Color.black, Phone.Find("UI/score_label").GetComponent<UILabel>().color);
        Commands.Click("harvesterHelp");
        Phone.Wait(1);
        Assert.True(Phone.Get<harvesterHelp>().panel.GetComponent<UIPanel>().alpha > 0.9f);
    }
}
