using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MiniJSON;

// The object "gRealtimeManager" (Google Play Games realtime multiplayer). The first sign-in that alertListener asks
// for ("Sign in"); gPlusStuff.OnSignedIn then registers the player and signs in by itself on the next launches.
// The realtime duel: the realtime button asks for a match with one rival (startQuickGame) while realtimeLoadingPanel
// waits; when the room connects both send a draw and the higher one seeds the course (miniJsonTests' message and coin
// flip), then mainSteering's race runs. Its position, score and game over go to the rival; the rival's come back: its
// car (a "realtimeObstacle") where it drives, its score on the HUD, its game over, its leaving. The winner's prize is
// the rival's score, never below 0, paid by thisAddDsBalance beside it ("Add"): over 100 in V$, else in credits, here
// and on the server.
public class gRealtimeManager : MonoBehaviour {
	public mainSteering mainSteering;
	public GameObject realtimeLoadingPanel;
	public GameObject rivalCar;
	public UILabel realtimeInGameRivalScore;
	public float dataInterval = 0.2f;
	public int mojeLosowanie;
	public int rivalScore;
	public bool rivalFinished;
	GameObject rival;

	void OnEnable () {
		GPGMultiplayerManager.onRoomConnectedEvent += roomConnected;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += messageReceived;
		GPGMultiplayerManager.onPeerLeftEvent += peerLeft;
	}

	void OnDisable () {
		GPGMultiplayerManager.onRoomConnectedEvent -= roomConnected;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= messageReceived;
		GPGMultiplayerManager.onPeerLeftEvent -= peerLeft;
	}

	void startFirstLogin () {
		PlayGameServices.authenticate();
	}

	void startQuickGame () {
		if(!PlayGameServices.isSignedIn()) {
			TweenAlpha.Begin(realtimeLoadingPanel, 0.5f, 0);
			GameObject.Find("alertListener").SendMessage("showAlert");
			return;
		}
		// Reset before each match, so the prize and peerLeft see only this rival.
		rivalScore = 0;
		rivalFinished = false;
		GPGMultiplayer.createRoomProgrammatically(1, 1, 0);
	}

	void roomConnected (GPGRoom room, GPGRoomUpdateStatus status) {
		if(status != GPGRoomUpdateStatus.STATUS_OK) {
			TweenAlpha.Begin(realtimeLoadingPanel, 0.5f, 0);
			return;
		}
		// Both sides send a draw from 1 to 999999. Each starts the race when it receives the
		// other's, seeded with the larger of the two, so both courses match.
		mojeLosowanie = Random.Range(1, 1000000);
		send("los", mojeLosowanie, Vector3.zero, true);
	}

	IEnumerator race (int seed) {
		TweenAlpha.Begin(realtimeLoadingPanel, 0.5f, 0);
		mainSteering.LGC.SetSeed(seed);
		mainSteering.bonux_LGC.SetSeed(seed);
		mainSteering.multiplayerRez.seed = seed;
		mainSteering.setRealTimeDataInterval(dataInterval);
		mainSteering.thisIsRealTime();
		Coroutine start = mainSteering.StartCoroutine(mainSteering.realtimeStart());
		// Slots 0 and 1 hold this player's name and picture, and slots 2 and 3 hold the rival's.
		object[] tab = new object[4];
		foreach(GPGMultiplayerParticipant p in GPGMultiplayer.getParticipants()) {
			int i = p.participantId == GPGMultiplayer.getCurrentPlayerParticipantId() ? 0 : 2;
			WWW pic = new WWW(p.iconImageUrl);
			// Pictures download one after another while realtimeStart already runs.
			yield return pic;
			tab[i] = p.displayName;
			tab[i + 1] = pic.texture;
		}
		mainSteering.setNamesAndPics(tab);
		// Rezzing and the real start wait until realtimeStart has finished.
		yield return start;
		mainSteering.multiplayerRez.ResetFreq();
		mainSteering.multiplayerRez.StartRezzing();
		mainSteering.trueRealtimeGo();
	}

	void messageReceived (string participantId, byte[] bytes) {
		json msg = json.fromString(Encoding.UTF8.GetString(bytes));
		string action = msg.getString("action");
		// Every message carries number and x, y, z, even where they are unused.
		int number = (int)msg.getNumber("number");
		Vector3 pos = new Vector3((float)msg.getNumber("x"), (float)msg.getNumber("y"), (float)msg.getNumber("z"));
		if(action == "los") StartCoroutine(race(Mathf.Max(mojeLosowanie, number)));
		else if(action == "position") {
			// a touch destroys the rival's car: it comes back when the touch's cooldown is over
			if(rival == null && !mainSteering.cd) rival = (GameObject)Instantiate(rivalCar);
			if(rival != null) rival.transform.position = pos;
		}
		else if(action == "score") {
			rivalScore = number;
			realtimeInGameRivalScore.text = przecinek.Dodaj(number);
			// a rival still racing is not missing: the 15 s start again
			if(mainSteering.isGameover && mainSteering.realTimeGame == 1) {
				mainSteering.StopCoroutine("rivalLeaveTimer");
				mainSteering.StartCoroutine("rivalLeaveTimer");
			}
		}
		else if(action == "gameOverScore") {
			rivalScore = number;
			rivalFinished = true;
			mainSteering.rivalDied(number);
		}
		else if(action == "gameOverPosition") mainSteering.createExplosion(pos);
	}

	// a rival who left after its game over has finished its race; before, it left it
	void peerLeft (string participantId) {
		if(!rivalFinished) mainSteering.rivalLeft();
	}

	void send (string action, int number, Vector3 pos, bool reliable) {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["action"] = action;
		dict["number"] = number;
		dict["x"] = pos.x;
		dict["y"] = pos.y;
		dict["z"] = pos.z;
		// Position and running score go unreliably, since a newer one follows. The draw and
		// game-over messages go reliably.
		byte[] bytes = Encoding.UTF8.GetBytes(Json.Serialize(dict));
		if(reliable) GPGMultiplayer.sendReliableRealtimeMessageToAll(bytes);
		else GPGMultiplayer.sendUnreliableRealtimeMessageToAll(bytes);
	}

	void sendMyPosition (Vector3 pos) {
		send("position", 0, pos, false);
	}

	void sendMyScore (int score) {
		send("score", score, Vector3.zero, false);
	}

	void sendGameOverScore (int score) {
		send("gameOverScore", score, Vector3.zero, true);
	}

	void sendGameOverPosition (Vector3 pos) {
		send("gameOverPosition", 0, pos, true);
	}

	void stopRezzing () {
		mainSteering.multiplayerRez.StopRezzing();
	}

	void calculatePrize () {
		// A negative rival score pays nothing: -20 gives 0.
		int prize = Mathf.Max(rivalScore, 0);
		gameObject.SendMessage("Add", prize);
		mainSteering.realtimePrizeValue(prize);
	}

	void leaveRoom () {
		GPGMultiplayer.leaveRoom();
	}

	// the other runs are not played in a room: one still open is left, and there is nothing to do when they end
	void singleGameStart () {
		GPGMultiplayer.leaveRoom();
	}

	void singleGameEnd () {
	}
}
