// The multiplayer part of the scene (getChallenges on "multiPlayerThings"): the score signer and the fullest spawner
// beside it, the menu's multiplayer button with the nickname entry, the multiplayer menu, the challenge and duel rows
// (prefabs) with their buttons, the mini leaderboard, the war's join button and the menu widget's notification
// checkbox, the duel's stake and skill sliders, and the replay buttons of the game-over panels.
using System.Linq;
using UnityEngine;

public static partial class Gra
{
    static partial void Multiplayer()
    {
        var things = Get<getChallenges>().gameObject;
        things.AddComponent<sygnatura>();
        things.AddComponent<MultiplayerRez>();
        things.GetComponent<getChallenges>().platform = "android";

        var button = Child(uiRoot, "multiplayer", typeof(nickname), typeof(getChallengesButton));
        Panel("checkInternetPanel");   // what the button shows offline
        ButtonMessage(Child(uiRoot, "nicknameOk"), button, "OnNicknameEntered");
        var menu = Child(uiRoot, "multimenu_panel", typeof(UIPanel));
        ButtonMessage(Child(menu, "challengesButton"), things, "GetChallenges");
        ButtonMessage(Child(menu, "duelsButton"), things, "GetCusthallenges");
        Child(menu, "warButton", typeof(getWar));
        ButtonMessage(Child(menu, "createButton"), things, "CreateCustomChallenge");

        // One row of the challenge list and of the duel list, as getChallenges fills them in by their children's names.
        var g = things.GetComponent<getChallenges>();
        g.challengeListing = Child(prefabs, "parent 1");
        g.customChallengeListing = Child(prefabs, "duel");
        foreach (var n in new[] { "creditsToWin", "challengeType", "toBeat", "timeLeft", "playersNumber" }) Child(g.challengeListing, n, typeof(UILabel));
        foreach (var n in new[] { "trueStake", "challengeType", "toBeat", "timeLeft", "playerNick" }) Child(g.customChallengeListing, n, typeof(UILabel));
        Child(g.challengeListing, "background", typeof(startChallenge));
        Child(g.challengeListing, "ranking", typeof(getMiniLeaderboards));
        Child(g.customChallengeListing, "background", typeof(startDuel));
        g.customChallengeLoadMore = Child(prefabs, "loadMore", typeof(customLoadMore));
        // CleanCustoms keeps only the duel list itself, by this name.
        Child(uiRoot, "multiCustomChal_panel");
        aliases["customChallengesPanel"] = aliases["customChallengesPanel1"] = "multiCustomChal_panel";

        var board = Child(uiRoot, "mutliChallenges_miniLeaderboard", typeof(UIPanel), typeof(minileaderboardHandler));
        foreach (var f in typeof(minileaderboardHandler).GetFields().Where(f => f.FieldType == typeof(UILabel)))
            f.SetValue(board.GetComponent<minileaderboardHandler>(), Child(board, f.Name, typeof(UILabel)).GetComponent<UILabel>());

        Child(uiRoot, "joinWarButton", typeof(joinWar));
        Child(Child(uiRoot, "platformWarGameOver", typeof(UIPanel)), "playAgain", typeof(joinWar));
        Child(Child(uiRoot, "multiplayerGameOver_panel", typeof(UIPanel)), "playAgain", typeof(playAgain));
        // fasterGetWar shares firstRun's object (it answers firstRun's "load"); its checkbox subscribes to the war's start.
        var menuWidget = EngineLoop.Scene.FirstOrDefault(o => o.name == "firstRun") ?? Child(uiRoot, "firstRun");
        together["firstRun"] = "firstRun";
        ButtonMessage(Child(uiRoot, "notificationCheckbox"), menuWidget, "subscribeForWarNotification").SetActive(false);   // shown when a war is upcoming

        // The duel's stake (six steps) and the opponents' skill limit; the type label; V$ or credits.
        var stake = Child(uiRoot, "prizeSlider", typeof(UISlider), typeof(sliderValues)).GetComponent<UISlider>();
        var limit = Child(uiRoot, "customMaxSkill", typeof(UISlider), typeof(sliderToSkillVal)).GetComponent<UISlider>();
        stake.numberOfSteps = 6;
        foreach (var s in new[] { stake, limit }) { s.eventReceiver = s.gameObject; s.functionName = "Change"; }
        Child(uiRoot, "customType", typeof(UILabel)).GetComponent<UILabel>().text = "score";
        var currency = Child(uiRoot, "vsOrCr", typeof(vsOrCr));
        Child(currency, "vs", typeof(UILabel));
        ButtonMessage(Child(currency, "cr", typeof(UILabel)), currency, "CR");
    }
}
