// The scene's social part (jobs X1-X6): the Play Games sign-in and its alert, the Google+ listener with the friends'
// grid and the share buttons, the screenshot's share panel, the share status, Facebook (the leaderboard panel, the
// score and invite posts), the mail, tweet, rate and link buttons, and Kamcord's pause on the vehicle; with the
// Inspector's texts and links (the game's own share texts, the Dataspin referral link, the store link).
using System.IO;
using UnityEngine;

public static partial class Gra
{
    static partial void Social()
    {
        const string StoreLink = "http://goo.gl/TXpSNa", RefLink = "http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID&d=",
            ShareText = "Just played Voxel Rush. Awesome! Check it out. #voxelrush";
        static T Add<T>(GameObject parent, string name) where T : Component => Child(parent, name, typeof(T)).GetComponent<T>();

        // X1: the sign-in button and the automatic sign-in show the state on one label; a button asks with the alert.
        var signedIn = Add<UILabel>(uiRoot, "signInStatus");
        Add<playGamesSignIn>(uiRoot, "playGamesSignIn").statusLabel = signedIn;
        Add<gPlusStuff>(uiRoot, "gPlusStuff").statusLabel = signedIn;
        Get<gPlusStuff>().nicki = new[] { Child(GameObject.Find("highscore_panel"), "playerName", typeof(UILabel)) };
        ButtonMessage(Child(uiRoot, "showAlert"), Child(uiRoot, "alertListener", typeof(alertListener)), "showAlert");

        // X2: the listener the Google+ plug-in answers, its friends' grid (a cell: the avatar, the name under it to tap;
        // then the "fetch more" cell), the upload status, the share buttons.
        var listener = Child(uiRoot, "gPlusSocialListener", typeof(GPlusManager), typeof(gPlusJSListener));
        var manager = listener.GetComponent<GPlusManager>();
        manager.refLink = RefLink;
        manager.normLink = StoreLink;
        var friends = listener.GetComponent<gPlusJSListener>();
        friends.id = new string[500];
        friends.displayNames = new string[500];
        friends.mordki = new string[500];
        friends.komorki = new GameObject[500];
        var cell = Child(prefabs, "friendCell", typeof(UITexture));
        Child(cell, "friendName", typeof(UILabel), typeof(gPlusClickToShare));
        friends.parentCell = cell;
        friends.fetchMoreCell = Child(prefabs, "zfetchMore", typeof(UILabel), typeof(fetchMore));
        friends.fetchMoreCell.GetComponent<UILabel>().text = "fetch more";
        var upload = ShutPanel(Child(uiRoot, "panel_c", typeof(UIPanel)));
        friends.panel_c = upload;
        friends.statusLabel = Add<UILabel>(upload, "uploadStatus");
        Add<gplusinit>(uiRoot, "uruchamiaczSharowania");
        Add<gPlusShareInit>(uiRoot, "gPlusLogin");
        foreach (var (name, type) in new[] { ("gPlusInvite", gPlusLinkShare.Type.invite), ("gPlusRecruit", gPlusLinkShare.Type.recruit) })
        {
            var share = Add<gPlusLinkShare>(uiRoot, name);
            share.typ = type;
            share.inviteMsg = ShareText;
            share.recruitMsg = "Your help needed in Platform Wars! I'm playing Voxel Rush and racing for the Droid Army against iOS players. Join me!";
            share.inviteLink = RefLink;
        }

        // X3: the screenshot's panel (hidden until a picture is taken) with its buttons; the game-over share of the
        // score with a screenshot (mainSteering.gPlusShareScoreButton); the share status on "SocialListener".
        var sharePic = ShutPanel(Child(uiRoot, "sharePicPanel", typeof(UIPanel)));
        Add<UITexture>(sharePic, "preview");
        aliases["ramka"] = "preview";
        Add<screenShotSave>(sharePic, "saveToGallery");
        Add<gPlusPostImage>(sharePic, "gPlusPostImage").msg = ShareText;
        Add<gPlusShareInit>(sharePic, "gPlusSharePic").sharingMode = 2;
        Add<sharingIntent>(uiRoot, "gPlusShareScoreButton").mode = sharingIntent.sharingMode.score;
        var infos = Add<sharingInfos>(uiRoot, "SocialListener");
        infos.panel = Child(uiRoot, "sharingPanel", typeof(UIPanel));
        Add<UILabel>(infos.panel, "sharingLabel").text = "sharing...";
        infos.panel.SetActive(false);
        infos.status = Child(uiRoot, "shareStatus", typeof(UILabel));
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "screenshots"));

        // X4: "facebook" shares the screenshot (upload, then the dialog), posts the score and loads the leaderboard when
        // the game-over panel's touch area is pressed; the leaderboard's cells show the position, name, picture, score.
        var fb = Child(uiRoot, "facebook", typeof(facebookManager), typeof(picToDsUploader), typeof(shareStart));
        fb.GetComponent<picToDsUploader>().panel_c = upload;
        fb.GetComponent<picToDsUploader>().statusLabel = friends.statusLabel;
        aliases["fbTouchArea"] = "facebook";
        var board = Add<facebookLeaderboardLayout>(uiRoot, "facebookLeaderboardLayout");
        board.panel = Child(uiRoot, "fbLeaderboard", typeof(UIPanel));
        Add<UISprite>(board.panel, "background");
        Add<leaderBoardWyjazd>(uiRoot, "leaderBoardWyjazd").panel = board.panel;
        board.cell = Child(prefabs, "fbcell");
        foreach (var part in new[] { "pos", "name", "score" }) Add<UILabel>(board.cell, part);
        Child(board.cell, "pic", typeof(UITexture), typeof(fbImageLoader));
        var post = Add<facebookPostMsgAndLink>(uiRoot, "facebookButton");
        post.link = StoreLink;
        post.linkName = "Voxel Rush";
        var invite = Add<facebookInvite>(uiRoot, "facebookInvite");
        invite.link = StoreLink;
        invite.linkName = "Voxel Rush";
        invite.messages = new[] { ShareText, "Wow! Rush indeed! A must-play game! #voxelrush", "Had loads of fun playing this! Awesome game! #voxelrush" };

        // X5: the mails' and the tweet's referral links, the rate prompt with its store link, a link button.
        Add<recruitMail>(uiRoot, "recruitMail").link = "http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID%26d=";
        Add<socialShare>(uiRoot, "socialShare").link = RefLink;
        Add<tweetInvite>(uiRoot, "tweetInvite").message = ShareText + " " + RefLink;
        var rate = ShutPanel(Child(uiRoot, "ratePanel", typeof(UIPanel)));
        Add<pleaseRate>(uiRoot, "pleaseRate").panel = rate;
        var rateUs = Add<openURL>(rate, "rateUs");
        rateUs.url = StoreLink;
        rateUs.panel = rate;
        Add<openURL1>(uiRoot, "openURL1").url = "http://share.example/voxelrush";

        // X6: the game stands still while Kamcord's view shows.
        Get<mainSteering>().gameObject.AddComponent<kamcordPause>();
    }
}
