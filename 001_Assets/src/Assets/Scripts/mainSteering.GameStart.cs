/*
 * Starts and ends runs of the steering game for several modes: StartGry for single player,
 * MultiStart and the realtimeStart/trueRealtimeGo pair for seeded multiplayer, and FasterDead,
 * which sends a finished run to the handler for its mode. Each start resets the shared run state
 * (score, speed, flags, scheduled Invoke calls and named coroutines), then waits one second before
 * showing the UI and removing the camera fade. Rez and Refresh read the flags those starts set
 * (paused, playing, rozbiegowka, crooked, isTutorial) on each call. The multiplayer paths seed the
 * same value into several generators so obstacles, bonuses and events follow the match seed.
 * TrueMultiDead stops that flow and posts the result for the current challenge type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

public partial class mainSteering : MonoBehaviour
{
	/// <summary>
	/// Ends the crooked state: clearing crooked makes later Rez calls spawn obstacles with identity
	/// rotation. It also broadcasts the change, shakes the camera, glitches, mutes the second music
	/// track and sets matching fog and background colours.
	/// </summary>
	public void Straighten()
	{
		Broadcast("Straighten");
		StartCoroutine(musicCome(0));
		this.crooked = 0;
		this.ui_panel.SendMessage("Black");
		ThinksquirrelSoftware.Utilities.CameraShake.Shake();
		this.glitch();
		this.audio_camera_2.audio.volume = (0f * this.musicVolume);
		this.CreateSound(this.boom_2, 1f, (1f * this.soundVolume), 0f);
		RenderSettings.fogColor = new Color(0.988f, 0.988f, 0.988f);
		this.game_camera.backgroundColor = new Color(0.988f, 0.988f, 0.988f);
	}
	
	/// <summary>
	/// Runs every 30 seconds once MultiStart schedules it. It does nothing after game over or while
	/// playing is not 1, so leftover calls between runs have no effect.
	/// </summary>
	public void InvokeMultiEvents()
	{
		if (!this.isGameover && this.playing == 1)
		{
			Debug.Log("losowanie eventu bazujac na lgc");
			// The event comes from event_LGC, which MultiStart seeded with the match seed, not
			// from UnityEngine.Random.
			this.StartCoroutine(this.EventAnnounce(this.event_LGC.LGC_rand(this.theseed, 39, 27, 7)));
			this.isEventInProgress = true;
			Debug.Log("wylosowane i pozamiatane");
		}
	}
	
	/// <summary>
	/// First half of a realtime start. It resets run state, clears schedules and sets playing to 1,
	/// but it starts no music, UI render or timer; trueRealtimeGo does those.
	/// </summary>
	public IEnumerator realtimeStart()
	{
		this.score = 0;
		this.top_speed = 0;
		this.distance = 0;
		this.multiTimer = 0;
		this.near_miss_count = 0;
		this.shieldDialogShown = 0;
		this.clickedShield = 0;
		this.isGameover = false;
		this.startedBuying = 0;
		this.clickedShield = 0;
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("realTimeGameStarted");
		}
		this.slowmosGained = 0;
		this.multiTimer = 0;
		this.bonusesGained = 0;
		this.isTutorial = false;
		this.ostatnio_wylosowana = 6;
		this.DezaktywujDzieci();
		// StopCoroutine with a string only stops coroutines that were started with the same string
		// name.
		this.StopCoroutine("Twister");
		this.disortion.enabled = false;
		this.isCombo = false;
		this.HideComponents();
		this.gameover_panel.enabled = false;
		this.CancelInvoke("InvokeEvents");
		// Only the z angle is zeroed, so any roll left on the joint from the last run is removed
		// and x and y are kept.
		Vector3 jointAngles = this.joint.transform.eulerAngles;
		jointAngles.z = 0f;
		this.joint.transform.eulerAngles = jointAngles;
		this.CancelInvoke("zmien_trudnosc");
		this.CancelInvoke("RezFalling");
		this.CancelInvoke("Rez");
		this.CancelInvoke("Rez");
		this.CancelInvoke("RezGrowing");
		this.multiplayerGame = 1;
		this.slowmotion = 1;
		this.rez_freq = 0.3f;
		PlayerPrefs.SetInt("total_plays", (PlayerPrefs.GetInt("total_plays") + 1));
		this.RenderShieldCount();
		this.dieObstacles();
		this.near_miss_count = 0;
		this.fwd_speed = (this.default_velocity + 20f);
		this.playing = 1;
		this.paused = 0;
		this.isGameover = false;
		this.vehicle.rigidbody.isKinematic = false;
		this.transform.position = new Vector3(0f, 0.363188f, 0f);
		this.start_panel.enabled = false;
		// Passing false turns collisions between these layer pairs back on.
		Physics.IgnoreLayerCollision(9, 10, false);
		Physics.IgnoreLayerCollision(12, 10, false);
		this.cd = false;
		// The one-second wait below runs on scaled time, so the time scale must be back at 1 first
		// or a leftover slow-motion value would stretch the wait.
		Time.timeScale = 1f;
		this.fwd_accel = 0.01f;
		this.tp_points = 0;
		// The tilt is measured only when no calibration exists yet, so a multiplayer restart keeps
		// the earlier value.
		if (this.calibration == 0f)
		{
			// Tilt angle in degrees from the accelerometer. For example y = -1, z = 0 gives Atan2
			// = -π/2, negated to π/2, which is 90 degrees. y = 0, z = -1 gives π, which is 180.
			this.calibration = Mathf.Abs((Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * -1) * Mathf.Rad2Deg);
		}
		yield return new WaitForSeconds(1);
		((UIPanel)this.event_now_panel.GetComponent(typeof(UIPanel))).alpha = 0;
		this.InvokeRepeating("HighSpeedShakes", 0.1f, 0.1f);
		// The run counter is stored under a key formed by appending data, so each value of data
		// keeps its own count.
		PlayerPrefs.SetInt("runsMultiToday" + this.data, (PlayerPrefs.GetInt("runsMultiToday" + this.data) + 1));
		this.StartCoroutine(this.DestroyGUILayer(1));
		this.StopCoroutine("Twister");
		this.StopCoroutine("CamInvert");
		this.StopCoroutine("Inversion");
		this.StopCoroutine("EarthQuake");
		this.StartCoroutine("Recalibration");
		NGUITools.SetActive(this.start_panel_go, false);
		this.slowmotion = 1;
		((UIPanel)this.slowmo_panel.GetComponent(typeof(UIPanel))).enabled = false;
		this.is_slowmo_inprogress = 0;
	}
	
	/// <summary>
	/// Second half of a realtime start. It computes the evolve threshold, shows the UI, starts both
	/// music tracks with only the first one audible, and starts realtimeTimer.
	/// </summary>
	public void trueRealtimeGo()
	{
		((UIPanel)this.event_now_panel.GetComponent(typeof(UIPanel))).alpha = 0;
		// The average score per play. Multiplying by 1f makes the division floating-point, so
		// 10001 over 4 gives 2500.25, not 2500.
		this.skill = PlayerPrefs.GetInt("total_score") * 1f / PlayerPrefs.GetInt("total_plays");
		this.pointsToEvolve = (this.skill / 4f);
		// The threshold is at least 2500. An average of 8000 gives 2000, which is raised to 2500.
		// An average of 20000 gives 5000, which is kept, and evolveMinus becomes 5.
		if (!(this.pointsToEvolve >= 2500))
		{
			this.pointsToEvolve = 2500;
		}
		this.evolveMinus = ((this.pointsToEvolve * 1f) / 1000f);
		this.evolvePoints = 0;
		this.crooked = 0;
		RenderSettings.fogColor = new Color(0.933f, 0.933f, 0.933f);
		this.game_camera.backgroundColor = new Color(0.933f, 0.933f, 0.933f);
		this.ui_panel.SendMessage("Black");
		TweenAlpha.Begin(this.ui_panel.gameObject, 0.5f, 1f);
		this.CreateSound(this.startSound, 1f, (1f * this.soundVolume), 0f);
		// It is started by name so that TrueMultiDead can stop it with
		// StopCoroutine("RenderGameUI").
		this.StartCoroutine("RenderGameUI");
		this.audio_camera.audio.Play();
		this.audio_camera_2.audio.Play();
		this.audio_camera.audio.volume = (1f * this.musicVolume);
		this.audio_camera_2.audio.volume = (0f * this.musicVolume);
		this.StartCoroutine(this.realtimeTimer());
	}
	
	/// <summary>
	/// Starts a multiplayer run from a shared seed. The seed is stored before PrepareMulti runs,
	/// and the same seed goes into the obstacle, bonus and event generators and into
	/// multiplayerRez, so a given seed always produces the same sequences.
	/// </summary>
	public IEnumerator MultiStart(int seed)
	{
		this.realtimeManager.SendMessage("singleGameStart");
		this.score = 0;
		this.top_speed = 0;
		this.distance = 0;
		this.multiTimer = 0;
		this.near_miss_count = 0;
		this.ManagerOfAds.SendMessage("loadAllAds");
		this.shieldDialogShown = 0;
		this.clickedShield = 0;
		this.isGameover = false;
		this.startedBuying = 0;
		this.clickedShield = 0;
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("MultiGameStarted");
		}
		this.theseed = seed;
		this.LGC.SetSeed(seed);
		this.bonux_LGC.SetSeed(seed);
		this.event_LGC.SetSeed(seed);
		this.multiplayerRez.seed = seed;
		this.StartCoroutine(this.PrepareMulti());
		this.StartCoroutine(this.DisableSomePanels());
		this.slowmosGained = 0;
		this.multiTimer = 0;
		this.bonusesGained = 0;
		this.isTutorial = false;
		this.StartCoroutine("RenderGameUI");
		// The previous game-over panel is faded only if it is still enabled.
		if (((UIPanel)this.multiplayerGameOver_panel.GetComponent(typeof(UIPanel))).enabled)
		{
			TweenAlpha.Begin(this.multiplayerGameOver_panel, 0.2f, 0f);
		}
		// The first multiplayer event comes 30 seconds in, then one every 30 seconds.
		// TrueMultiDead cancels this schedule.
		this.InvokeRepeating("InvokeMultiEvents", 30, 30);
		this.multiplayerGame = 1;
		this.currentLevel = PlayerPrefs.GetInt("player_level");
		this.ostatnio_wylosowana = 6;
		this.DezaktywujDzieci();
		this.CreateSound(this.startSound, 1f, (1f * this.soundVolume), 0f);
		this.StopCoroutine("Twister");
		this.disortion.enabled = false;
		this.isCombo = false;
		this.HideComponents();
		this.gameover_panel.enabled = false;
		this.CancelInvoke("InvokeEvents");
		Vector3 jointAngles = this.joint.transform.eulerAngles;
		jointAngles.z = 0f;
		this.joint.transform.eulerAngles = jointAngles;
		this.CancelInvoke("zmien_trudnosc");
		this.CancelInvoke("RezFalling");
		this.CancelInvoke("Rez");
		this.CancelInvoke("Bonus_Rez");
		this.CancelInvoke("RezGrowing");
		((UIPanel)this.event_now_panel.GetComponent(typeof(UIPanel))).alpha = 0;
		// This runs before total_plays is incremented further down, so the average uses the play
		// count from before this run.
		this.skill = PlayerPrefs.GetInt("total_score") * 1f / PlayerPrefs.GetInt("total_plays");
		this.pointsToEvolve = (this.skill / 4f);
		if (!(this.pointsToEvolve >= 2500))
		{
			this.pointsToEvolve = 2500;
		}
		this.evolveMinus = ((this.pointsToEvolve * 1f) / 1000f);
		this.evolvePoints = 0;
		this.crooked = 0;
		this.ui_panel.SendMessage("Black");
		// Stopping, resetting the frequency and starting again gives the spawner a clean schedule
		// even if it was still running from the previous match.
		this.multiplayerRez.StopRezzing();
		this.multiplayerRez.ResetFreq();
		this.multiplayerRez.StartRezzing();
		((UIPanel)this.customChallengesPanel1.GetComponent(typeof(UIPanel))).alpha = 0;
		((UIPanel)this.customChallengesPanel2.GetComponent(typeof(UIPanel))).alpha = 0;
		this.audio_camera.audio.Play();
		this.audio_camera_2.audio.Play();
		this.audio_camera.audio.volume = (1f * this.musicVolume);
		this.audio_camera_2.audio.volume = (0f * this.musicVolume);
		this.StartCoroutine(this.music_start());
		this.slowmotion = 1;
		this.rez_freq = 0.3f;
		PlayerPrefs.SetInt("total_plays", (PlayerPrefs.GetInt("total_plays") + 1));
		this.RenderShieldCount();
		this.dieObstacles();
		this.near_miss_count = 0;
		// Multiplayer always starts at default_velocity plus 20, whatever the player level, so
		// seeded runs begin at the same speed.
		this.fwd_speed = (this.default_velocity + 20f);
		this.playing = 1;
		this.paused = 0;
		this.isGameover = false;
		this.vehicle.rigidbody.isKinematic = false;
		this.transform.position = new Vector3(0f, 0.363188f, 0f);
		this.start_panel.enabled = false;
		Physics.IgnoreLayerCollision(9, 10, false);
		Physics.IgnoreLayerCollision(12, 10, false);
		this.cd = false;
		Time.timeScale = 1f;
		this.fwd_accel = 0.01f;
		this.tp_points = 0;
		if (this.calibration == 0f)
		{
			this.calibration = Mathf.Abs((Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * -1) * Mathf.Rad2Deg);
		}
		yield return new WaitForSeconds(1);
		((UIPanel)this.event_now_panel.GetComponent(typeof(UIPanel))).alpha = 0;
		TweenAlpha.Begin(this.ui_panel.gameObject, 0.5f, 1f);
		this.InvokeRepeating("HighSpeedShakes", 0.1f, 0.1f);
		PlayerPrefs.SetInt("runsMultiToday" + this.data, (PlayerPrefs.GetInt("runsMultiToday" + this.data) + 1));
		// A camera fade is added and faded to zero over one second. DestroyGUILayer(1) removes it
		// after that same second.
		iTween.CameraFadeAdd();
		Hash fadeIn = new Hash();
		fadeIn.Add("amount", 0f);
		fadeIn.Add("time", 1f);
		fadeIn.Add("ignoretimescale", true);
		iTween.CameraFadeTo(fadeIn);
		this.StartCoroutine(this.DestroyGUILayer(1));
		this.StopCoroutine("Twister");
		this.StopCoroutine("CamInvert");
		this.StopCoroutine("Inversion");
		this.StopCoroutine("EarthQuake");
		this.StartCoroutine("Recalibration");
		NGUITools.SetActive(this.start_panel_go, false);
		this.slowmotion = 1;
		((UIPanel)this.slowmo_panel.GetComponent(typeof(UIPanel))).enabled = false;
		this.is_slowmo_inprogress = 0;
	}
	
	/// <summary>
	/// Plays a particle burst on the side that was hit. A negative x picks cube_l, and zero or
	/// positive picks cube_r. Emission stops after 0.2 s, and the particles are cleared one second
	/// later.
	/// </summary>
	public IEnumerator Bamp(Vector3 wektor)
	{
		GameObject cube_to_bamp = null;
		if (!(wektor.x >= 0))
		{
			cube_to_bamp = this.cube_l;
		}
		else
		{
			cube_to_bamp = this.cube_r;
		}
		cube_to_bamp.particleSystem.startColor = light_colour;
		cube_to_bamp.particleSystem.Play();
		yield return new WaitForSeconds(0.2f);
		cube_to_bamp.particleSystem.Stop();
		yield return new WaitForSeconds(1);
		cube_to_bamp.particleSystem.Clear();
	}
	
	/// <summary>
	/// Starts a single-player run with a random seed.
	/// </summary>
	public IEnumerator StartGry()
	{
		this.realtimeManager.SendMessage("singleGameStart");
		this.RandomizeSeed();
		this.ManagerOfAds.SendMessage("loadAllAds");
		this.quickShopShown = false;
		this.expUsed = false;
		this.scoreUsed = false;
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Game Started");
		}
		this.klatki = 0;
		this.fps = 0;
		this.czas = 0f;
		this.shieldDialogShown = 0;
		this.startedBuying = 0;
		this.playing = 0;
		this.isGameover = false;
		this.multiplayerGame = 0;
		// While rozbiegowka is true, Rez spawns nothing.
		this.rozbiegowka = true;
		this.StartCoroutine(this.stereoscopicSwicther.Sztarte());
		// Cancelling first keeps a restart from stacking a second repeating Evolve schedule on top
		// of the first. The same holds for InvokeEvents below.
		this.CancelInvoke("Evolve");
		this.InvokeRepeating("Evolve", 20, 20);
		this.StartCoroutine("RenderGameUI");
		this.incrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1);
		this.StartCoroutine(this.DisableSomePanels());
		this.slowmosGained = 0;
		this.bonusesGained = 0;
		this.escapeHW.hideAll();
		this.isTutorial = false;
		this.raveModule.Check();
		this.CastPrefsToVar();
		this.currentLevel = PlayerPrefs.GetInt("player_level");
		this.ostatnio_wylosowana = 6;
		this.CreateSound(this.startSound, 1f, (1f * this.soundVolume), 0f);
		this.disortion.enabled = false;
		this.HideComponents();
		this.gameover_panel.enabled = false;
		this.CancelInvoke("InvokeEvents");
		this.audio_camera.audio.volume = (1f * this.musicVolume);
		this.audio_camera_2.audio.volume = (0f * this.musicVolume);
		// An interval of zero defaults to 40 seconds. A nonzero value set elsewhere is kept.
		if (this.event_interval == 0f)
		{
			this.event_interval = 40f;
		}
		this.InvokeRepeating("InvokeEvents", this.event_interval, this.event_interval);
		this.audio_camera.audio.Play();
		this.audio_camera_2.audio.Play();
		this.DezaktywujDzieci();
		this.StartCoroutine(this.music_start());
		this.slowmotion = 1;
		this.rez_freq = 0.3f;
		PlayerPrefs.SetInt("total_plays", (PlayerPrefs.GetInt("total_plays") + 1));
		this.dieObstacles();
		this.near_miss_count = 0;
		// Starting speed grows with level. Level 5, for example, starts at default_velocity + 10.
		this.fwd_speed = (this.default_velocity + (this.currentLevel * 2f));
		this.playing = 1;
		this.paused = 0;
		this.isGameover = false;
		this.start_panel.enabled = false;
		this.transform.position = new Vector3(0f, 0.363188f, 0f);
		Physics.IgnoreLayerCollision(9, 10, false);
		Physics.IgnoreLayerCollision(12, 10, false);
		this.cd = false;
		Time.timeScale = 1f;
		this.fwd_accel = 0.01f;
		this.tp_points = 0;
		// Unlike the multiplayer starts, this always measures the tilt again.
		this.calibration = Mathf.Abs((Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * -1) * Mathf.Rad2Deg);
		yield return new WaitForSeconds(1);
		this.ui_panel.alpha = 1f;
		this.InvokeRepeating("HighSpeedShakes", 0.1f, 0.1f);
		PlayerPrefs.SetInt("runsToday" + this.data, (PlayerPrefs.GetInt("runsToday" + this.data) + 1));
		iTween.CameraFadeAdd();
		Hash fadeIn = new Hash();
		fadeIn.Add("amount", 0f);
		fadeIn.Add("time", 2f);
		fadeIn.Add("ignoretimescale", true);
		iTween.CameraFadeTo(fadeIn);
		// The fade lasts 2 s here, so the fade object is destroyed after 2 s to match.
		this.StartCoroutine(this.DestroyGUILayer(2));
		this.StartCoroutine("Recalibration");
		NGUITools.SetActive(this.start_panel_go, false);
		// The shield count is read back from the encrypted prefs at each start.
		this.shieldCount = CryptoPlayerPrefs.GetInt("shield_count");
		this.StartCoroutine("GrabPowerup");
	}
	
	/// <summary>
	/// Deactivates every descendant of each listed panel while keeping the panel itself active.
	/// </summary>
	public void DezaktywujDzieci()
	{
		foreach (Transform panel in this.panele_do_dezaktywacji)
		{
			// GetComponentsInChildren also returns the panel's own Transform, which is why the
			// check below skips it.
			this.bachory = panel.GetComponentsInChildren<Transform>();
			foreach (Transform dziecko in this.bachory)
			{
				if (dziecko != panel)
				{
					NGUITools.SetActive(dziecko.gameObject, false);
				}
			}
		}
	}
	
	/// <summary>
	/// Fades the listed panels to zero over 0.5 s, then disables their UIPanel after the fade, so
	/// the fade stays visible.
	/// </summary>
	public IEnumerator DisableSomePanels()
	{
		GameObject[] panele = new GameObject[] { this.stats_panel, this.multiplayerGameOver_panel, this.platformWarGameOver, this.customGameOverPanel, this.recruitPanel };
		foreach (GameObject panel in panele)
		{
			TweenAlpha.Begin(panel, 0.5f, 0f);
		}
		yield return new WaitForSeconds(0.5f);
		foreach (GameObject panel in panele)
		{
			((UIPanel)panel.GetComponent(typeof(UIPanel))).enabled = false;
		}
	}
	
	/// <summary>
	/// Removes the object that iTween.CameraFadeAdd creates, found by its name, once the fade has
	/// had time seconds to finish.
	/// </summary>
	public IEnumerator DestroyGUILayer(int time)
	{
		yield return new WaitForSeconds((float)time);
		UnityEngine.Object.Destroy(GameObject.Find("iTween Camera Fade"));
	}
	
	public void EnableGUILayer()
	{
	}
	
	/// <summary>
	/// Only advances while playing and unpaused. Speed grows by fwd_accel, which grows by
	/// derivative, so with derivative 0.001 speed rises by 0.01, then 0.011, then 0.012.
	/// </summary>
	public void Refresh()
	{
		if (this.playing == 1)
		{
			if (this.paused == 0)
			{
				this.fwd_speed += this.fwd_accel;
				this.fwd_accel += this.derivative;
			}
		}
	}
	
	/// <summary>
	/// Spawns two obstacles at z offsets 360 and 410 from obecna_pozycja. It spawns nothing while
	/// paused, during the tutorial or during rozbiegowka.
	/// </summary>
	public void Rez()
	{
		if (this.paused == 0)
		{
			if (!this.isTutorial)
			{
				if (!this.rozbiegowka)
				{
					// With crooked set to 1, each call picks a random tilt on all three axes.
					// UnityEngine.Random.Range with int arguments excludes the upper bound, so
					// each axis gets -15 to 14 degrees. Both obstacles from a call share that
					// tilt.
					if (this.crooked == 1)
					{
						this.kwaternion = Quaternion.Euler((float)UnityEngine.Random.Range(-15, 15), (float)UnityEngine.Random.Range(-15, 15), (float)UnityEngine.Random.Range(-15, 15));
					}
					else
					{
						this.kwaternion = Quaternion.identity;
					}
					// The x position is the value from LGC_rand minus 400. Two calls are made, so
					// each obstacle draws its own x from the seeded sequence.
					UnityEngine.Object.Instantiate(this.obstacle, this.obecna_pozycja + new Vector3((float)(this.LGC_rand(this.seed, 13, 7, 817) - 400), 0f, 360f), this.kwaternion);
					UnityEngine.Object.Instantiate(this.obstacle, this.obecna_pozycja + new Vector3((float)(this.LGC_rand(this.seed, 13, 7, 817) - 400), 0f, 410f), this.kwaternion);
				}
			}
		}
	}
	
	/// <summary>
	/// Sends the end of a run to one death handler. Single player is tested first. For multiplayer
	/// the order platformWar, customChallenge, realTimeGame decides which handler runs if more than
	/// one flag is 1, and TrueMultiDead runs when none is.
	/// </summary>
	public void FasterDead()
	{
		((UIPanel)this.notSoDeadPanel.GetComponent(typeof(UIPanel))).alpha = 0;
		if (this.multiplayerGame == 0)
		{
			this.TrueSingleDead();
		}
		else
		{
			if (this.platformWar == 1)
			{
				this.StartCoroutine(this.TruePlatformDead());
			}
			else
			{
				if (this.customChallenge == 1)
				{
					this.TrueCustomDead();
				}
				else
				{
					if (this.realTimeGame == 1)
					{
						this.TrueRealTimeDead();
					}
					else
					{
						this.TrueMultiDead();
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends a multiplayer challenge run. It adds the score to total_score, stops the UI render and
	/// the multiplayer events, stops spawning, makes the vehicle kinematic so physics stops moving
	/// it, and shows the result for challengeType.
	/// </summary>
	public void TrueMultiDead()
	{
		this.realtimeManager.SendMessage("singleGameEnd");
		TweenAlpha.Begin(this.notSoDeadPanel, 0.2f, 0f);
		this.isGameover = true;
		this.playing = 0;
		double challengePercentage;
		PlayerPrefs.SetInt("total_score", (PlayerPrefs.GetInt("total_score") + this.score));
		this.StopCoroutine("RenderGameUI");
		this.CancelInvoke("InvokeMultiEvents");
		NGUITools.SetActive(this.multiplayerGameOver_panel, true);
		((UIPanel)this.multiplayerGameOver_panel.GetComponent(typeof(UIPanel))).enabled = true;
		TweenAlpha.Begin(this.multiplayerGameOver_panel, 1, 0.95f);
		this.StartCoroutine(this.music_fade());
		this.isGameover = true;
		this.isCombo = false;
		this.combo_value = 0;
		TweenAlpha.Begin(this.near_miss_panel, 0.2f, 0f);
		this.multiplayerRez.StopRezzing();
		this.playing = 0;
		this.isGameover = true;
		this.vehicle.rigidbody.isKinematic = true;
		((Light)this.swiatlo.GetComponent(typeof(Light))).color = Color.white;
		
		((UILabel)this.multiGoal.GetComponent(typeof(UILabel))).text = this.multiGoalValue.ToString();
		// Each challenge type compares a different measure with multiGoalValue: 1 score, 2
		// distance, 3 near misses, 4 survival time, 5 top speed. Any other value shows no result
		// and posts nothing to getChallenges.
		if (this.challengeType == 1)
		{
			((UILabel)this.multiYourScore.GetComponent(typeof(UILabel))).text = this.score.ToString();
			// Fill ratio example: a score of 750 against a goal of 1000 gives 0.75 and the text
			// "75.00% of target".
			challengePercentage = ((this.score * 1f) / this.multiGoalValue);
			((UISprite)this.multiPercentageSprite.GetComponent(typeof(UISprite))).fillAmount = (float)challengePercentage;
			// The percentage text is the same in both branches. Reaching or passing the goal also
			// replaces the goal label with the dominating message.
			if (!(this.multiGoalValue > this.score))
			{
				((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
				((UILabel)this.multiGoal.GetComponent(typeof(UILabel))).text = "You are dominating!";
			}
			else
			{
				((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
			}
			this.getChallenges.Post(this.multiChid, this.score);
		}
		else
		{
			if (this.challengeType == 2)
			{
				((UILabel)this.multiTypeHeader.GetComponent(typeof(UILabel))).text = "you travelled";
				((UILabel)this.multiYourScore.GetComponent(typeof(UILabel))).text = this.distance.ToString("f0") + " meters";
				challengePercentage = ((this.distance * 1f) / this.multiGoalValue);
				((UISprite)this.multiPercentageSprite.GetComponent(typeof(UISprite))).fillAmount = (float)challengePercentage;
				if (this.multiGoalValue > this.distance)
				{
					((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
				}
				else
				{
					((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
					((UILabel)this.multiGoal.GetComponent(typeof(UILabel))).text = "You are dominating!";
				}
				// Distance, time and speed are cast to int before posting, so the fraction is
				// dropped: 1234.9 meters posts as 1234.
				this.getChallenges.Post(this.multiChid, ((int)this.distance));
			}
			else
			{
				if (this.challengeType == 3)
				{
					((UILabel)this.multiTypeHeader.GetComponent(typeof(UILabel))).text = "you made";
					((UILabel)this.multiYourScore.GetComponent(typeof(UILabel))).text = this.near_miss_count.ToString() + " near misses";
					challengePercentage = ((this.near_miss_count * 1f) / this.multiGoalValue);
					((UISprite)this.multiPercentageSprite.GetComponent(typeof(UISprite))).fillAmount = (float)challengePercentage;
					if (this.multiGoalValue > this.near_miss_count)
					{
						((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
					}
					else
					{
						((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
						((UILabel)this.multiGoal.GetComponent(typeof(UILabel))).text = "You are dominating!";
					}
					this.getChallenges.Post(this.multiChid, this.near_miss_count);
				}
				else
				{
					if (this.challengeType == 4)
					{
						((UILabel)this.multiTypeHeader.GetComponent(typeof(UILabel))).text = "you survived for";
						((UILabel)this.multiYourScore.GetComponent(typeof(UILabel))).text = this.multiTimer.ToString("f2") + " seconds";
						challengePercentage = ((this.multiTimer * 1f) / this.multiGoalValue);
						((UISprite)this.multiPercentageSprite.GetComponent(typeof(UISprite))).fillAmount = (float)challengePercentage;
						if (this.multiGoalValue > this.multiTimer)
						{
							((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
						}
						else
						{
							((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
							((UILabel)this.multiGoal.GetComponent(typeof(UILabel))).text = "You are dominating!";
						}
						this.getChallenges.Post(this.multiChid, ((int)this.multiTimer));
					}
					else
					{
						if (this.challengeType == 5)
						{
							((UILabel)this.multiTypeHeader.GetComponent(typeof(UILabel))).text = "your top speed";
							((UILabel)this.multiYourScore.GetComponent(typeof(UILabel))).text = this.top_speed.ToString("f2");
							challengePercentage = ((this.top_speed * 1f) / this.multiGoalValue);
							((UISprite)this.multiPercentageSprite.GetComponent(typeof(UISprite))).fillAmount = (float)challengePercentage;
							if (this.multiGoalValue > this.top_speed)
							{
								((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
							}
							else
							{
								((UILabel)this.multiPercentageGoal.GetComponent(typeof(UILabel))).text = (challengePercentage * 100).ToString("f2") + "% of target";
								((UILabel)this.multiGoal.GetComponent(typeof(UILabel))).text = "You are dominating!";
							}
							this.getChallenges.Post(this.multiChid, ((int)this.top_speed));
						}
					}
				}
			}
		}
		// This race post runs for every challenge type, even when nothing was sent to
		// getChallenges.
		this.StartCoroutine(DataspinManager.PostRace(this.score,((int)this.distance)));
		((UILabel)this.multiPrize.GetComponent(typeof(UILabel))).text = this.multiPrizeValue;
		((UILabel)this.multiTimeLeft.GetComponent(typeof(UILabel))).text = this.multiTimeLeft_s;
	}
}
