using System.Collections.Generic;
using UnityEngine;

// The object "facebook": the friends' leaderboard behind the game-over panel's touch area (leaderBoardWyjazd sends
// "Check": log in, then load the scores into facebookLeaderboardLayout), the score after a run ("PostScore" from
// mainSteering) and the share dialog for an uploaded screenshot ("openFBDialog" from picToDsUploader); a share that
// went through is told to "SocialListener" (sharingInfos.ShareComplete).
public class facebookManager : MonoBehaviour {

	public facebookLeaderboardLayout leaderboard;

	void OnEnable () {
		FacebookManager.sessionOpenedEvent += Check;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceeded;
	}

	void OnDisable () {
		FacebookManager.sessionOpenedEvent -= Check;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceeded;
	}

	void Check () {
		if(!FacebookAndroid.isSessionValid()) {
			FacebookAndroid.login();
			return;
		}
		Facebook.instance.getScores("app", scoresLoaded);
	}

	void scoresLoaded (string error, object result) {
		if(error != null) {
			Debug.Log("facebook scores: " + error);
			return;
		}
		leaderboard.isLoaded = false;
		StartCoroutine(leaderboard.CreateLeaderboardGUI(MiniJSON.Json.Serialize(result)));
	}

	void PostScore (int score) {
		Facebook.instance.postScore(score, null);
	}

	void openFBDialog (string link) {
		FacebookAndroid.showFacebookShareDialog(new Dictionary<string, object> { { "link", link }, { "picture", link } });
	}

	void shareDialogSucceeded (Dictionary<string, object> result) {
		GameObject.Find("SocialListener").SendMessage("ShareComplete");
	}
}
