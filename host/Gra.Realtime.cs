// The realtime duel's part of the scene (job M6): the realtime button on the title screen, which shows the panel that
// waits for the match (realtimeLoadingPanel; Back leaves the room) and asks gRealtimeManager for one (startQuickGame);
// the rival's car (a "realtimeObstacle", the size of the player's), the rival's score on the HUD, the duel's timer and
// its game-over panel, hidden until the race and its end show them.
using UnityEngine;

public static partial class Gra
{
    static partial void Realtime()
    {
        var manager = Child(uiRoot, "gRealtimeManager", typeof(gRealtimeManager), typeof(thisAddDsBalance));
        var loading = Panel("realtimeLoadingPanel");
        Ids(loading, 50, 100);
        Child(loading, "realtimeLoadingLabel", typeof(UILabel)).GetComponent<UILabel>().text = "looking for a rival...";
        ButtonMessage(Child(Panel("Start_Panel"), "realtime", typeof(panelpokasz)), manager, "startQuickGame").GetComponent<panelpokasz>().panel = loading;
        Prefab("rivalCar", "realtimeObstacle", ObstacleLayer, false).transform.localScale = new Vector3(2, 1, 4);
        under["realtimeInGameRivalScore"] = "UI";
        under["timerLabel"] = Panel("timerPanel").name;
        foreach (var field in new[] { "realtimeMyName", "realtimeMyPic", "realtimeMyFrame", "realtimeMyScore", "realtimeRivalName", "realtimeRivalPic",
            "realtimeRivalFrame", "realtimeRivalScore", "realtimePrizeLabel", "realtimePrizeWonLabel", "realtimeWinOrLoseLabel" })
            under[field] = Panel("realTimeGameOver_panel").name;
    }
}
