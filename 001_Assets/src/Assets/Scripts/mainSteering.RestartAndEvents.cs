/*
 * Resets and restarts a run, schedules the timed events that interrupt it, and handles second
 * chances, music fades and small UI helpers. Restart stops everything that is running, optionally
 * shows an ad, and starts the StartRestart coroutine, which resets run state behind a camera fade
 * and re-arms the repeating spawners. InvokeEvents picks an event every event_interval seconds.
 * BigCubesEvent, FallingEvent and FogEvent each set event_indicator and hand over to EndEvent,
 * which reads that shared field to undo the right spawner changes and award event points.
 */
using System.Collections.Generic;

using System.Linq;

using System;

using UnityEngine;

using System.Collections;



public partial class mainSteering : MonoBehaviour
{
	/// <summary>
	/// Order matters here: time_played is credited with czas before czas is zeroed, and skill is
	/// read before total_plays is incremented further down, so it uses the finished plays. The
	/// first half runs under a 0.1 s fade to black, so position, obstacles and music are reset off
	/// screen before a 2 s fade back in.
	/// </summary>
	public virtual IEnumerator StartRestart()
	{
		realtimeManager.SendMessage("singleGameStart");
		quickShopShown = false;
		expUsed = false;
		scoreUsed = false;
		headUsed = false;
		ManagerOfAds.SendMessage("loadAllAds");
		shieldDialogShown = 0;
		clickedShield = 0;
		startedBuying = 0;
		rozbiegowka = true;
		currentLevel = PlayerPrefs.GetInt("player_level");
		CastPrefsToVar();
		RandomizeSeed();
		start_panel.enabled = false;
		i_invul = 0;
		i_slowmo = 0;
		klatki = 0;
		fps = 0;
		clickedShield = 0;
		PlayerPrefs.SetInt("time_played", (int)(PlayerPrefs.GetInt("time_played") + czas));
		czas = 0;
		bonuses_gained = 0;
		events_survived = 0;
		ui_panel.SendMessage("Black");
		total_tp_points = 0;
		disortion.enabled = false;
		crooked = 0;
		CreateSound(startSound, 1, 1 * soundVolume, 0);
		StopCoroutine("Twister");
		StopCoroutine("CamInvert");
		StopCoroutine("Inversion");
		StopCoroutine("EarthQuake");
		TweenAlpha.Begin(gameoverpanel_gameObject, 1, 0);
		TweenAlpha.Begin(UnityEngine.GameObject.Find("UI"), 2, 1);
		slowmosGained = 0;
		bonusesGained = 0;
		incrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1);
		RenderShieldCount();
		// The +1 keeps the first play from dividing by zero. Example: total_score 80000 and
		// total_plays 3 give skill 20000, pointsToEvolve 5000 and evolveMinus 5; any skill below
		// 10000 is raised to the 2500 floor, giving evolveMinus 2.5.
		skill = PlayerPrefs.GetInt("total_score") * 1f / (PlayerPrefs.GetInt("total_plays") + 1);
		pointsToEvolve = skill / 4;
		if (!(pointsToEvolve >= 2500)) pointsToEvolve = 2500;
		evolveMinus = pointsToEvolve * 1f / 1000;
		ui_panel.SendMessage("Black");
		UnityEngine.Physics.IgnoreLayerCollision(12, 10, false);
		HideComponents();
		InvokeRepeating("InvokeEvents", event_interval, event_interval);
		slowmotion = 1;
		rez_freq = 0.3f;
		PlayerPrefs.SetInt("total_plays", PlayerPrefs.GetInt("total_plays") + 1);
		UnityEngine.Time.timeScale = 1;
		iTween.CameraFadeAdd();
		StartCoroutine("GrabPowerup");
		yield return null;
		Boo.Lang.Hash fadeOut = new Boo.Lang.Hash();
		fadeOut.Add("amount", 1);
		fadeOut.Add("time", 0.1f);
		fadeOut.Add("ignoretimescale", true);
		iTween.CameraFadeTo(fadeOut);
		yield return new WaitForSeconds(0.2f);
		gameover_panel.enabled = false;
		this.transform.rotation = Quaternion.Euler(0, 0, 0);
		vehicle.rigidbody.isKinematic = true;
		vehicle.rigidbody.isKinematic = false;
		isGameover = false;
		this.transform.position = new Vector3(0, 0.363188f, 0);
		StartCoroutine_Auto(music_start());
		isCombo = false;
		dieObstacles();
		audio_camera.audio.volume = 1 * musicVolume;
		audio_camera_2.audio.volume = 0 * musicVolume;
		iTween.CameraFadeAdd();
		yield return null;
		Boo.Lang.Hash fadeIn = new Boo.Lang.Hash();
		fadeIn.Add("amount", 0);
		fadeIn.Add("time", 2);
		fadeIn.Add("ignoretimescale", true);
		iTween.CameraFadeTo(fadeIn);
		StartCoroutine_Auto(DestroyGUILayer(2));
		// Each player level adds 2 to the starting forward speed.
		fwd_speed = default_velocity + currentLevel * 2;
		event_now_panel.GetComponent<UIPanel>().alpha = 0;
		slowmotion = 1;
		slowmo_panel.GetComponent<UIPanel>().enabled = false;
		is_slowmo_inprogress = 0;
		isGameover = false;
		PlayerPrefs.SetInt("runsToday" + data, PlayerPrefs.GetInt("runsToday" + data) + 1);
		playing = 1;
		paused = 0;
		fwd_accel = 0.01f;
		// Turns back on the layer 9/10 collisions that BoughtSecondChance and SecondChance switch
		// off.
		UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
		cd = false;
		score = 0;
		Vector3 jointAngles = joint.transform.eulerAngles;
		jointAngles.z = 0;
		joint.transform.eulerAngles = jointAngles;
		near_miss_count = 0;
		distance = 0;
		tp_points = 0;
		shield_used = false;
		CancelInvoke("Rez");
		CancelInvoke("Bonus_Rez");
		CancelInvoke("zmien_trudnosc");
		CancelInvoke("RezFalling");
		CancelInvoke("RezGrowing");
		StartCoroutine("RenderGameUI");
		// Spawning restarts at rez_freq 0.3, reset above; zmien_trudnosc then shortens it every 3
		// s.
		InvokeRepeating("Rez", 0, rez_freq);
		StopCoroutine("CamInvert");
		event_survived_panel.GetComponent<UIPanel>().enabled = false;
		RenderSettings.fogColor = new Color(0.933f, 0.933f, 0.933f);
		game_camera.backgroundColor = new Color(0.933f, 0.933f, 0.933f);
		StopCoroutine("EarthQuake");
		InvokeRepeating("zmien_trudnosc", 3, 3);
		InvokeRepeating("Bonus_Rez", 2, bonus_rez_time);
		StartCoroutine("Recalibration");
		StopCoroutine("Twister");
		shieldCount = CryptoPlayerPrefs.GetInt("shield_count");
		yield return new WaitForSeconds(0.2f);
		audio_camera.audio.Play();
		audio_camera_2.audio.Play();
		event_now_panel.GetComponent<UIPanel>().alpha = 0;
	}
	/// <summary>
	/// StopAllCoroutines also ends the UI and powerup coroutines that StartRestart starts again. On
	/// the second play a HouseAd(100) is shown. On other even play counts, when the qwerty pref is
	/// 0, roughly a quarter of restarts choose a house ad and the rest show a network ad and
	/// restart. Odd play counts restart at once and preload ads.
	/// </summary>
	public virtual void Restart()
	{
		CancelInvoke("InvokeEvents");
		StopAllCoroutines();
		CancelInvoke("InvokeEvents");
		TweenAlpha.Begin(gameoverpanel_gameObject, 1, 0);
		StartCoroutine_Auto(this.leaderBoardWyjazd.Hide());
		StartCoroutine_Auto(this.briefingWyjazd.Hide());
		play_count++;
		event_now_panel.GetComponent<UIPanel>().enabled = false;
		event_now_panel.GetComponent<UIPanel>().alpha = 0;
		if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Game Restarted");
		// The trailing else pairs with the outer qwerty check, so a nonzero qwerty pref skips ads
		// and only restarts. Range(0, 1000) % 4 == 0 holds for 250 of the 1000 values, exactly one
		// in four.
		if (play_count == 2) HouseAd(100); else if (play_count % 2 == 0)
		{
			Debug.Log("Fake Ads Manager: time for some ads!");
			if (UnityEngine.PlayerPrefs.GetInt("qwerty") == 0) if (UnityEngine.Random.Range(0, 1000) % 4 == 0)
				{
					Debug.Log("fake Ads Manager: housead!");
					// Each else-if draws a fresh number, so the shares are unequal: HouseAd(1)
					// 25%, HouseAd(2) 18.75%, HouseAd(4) about 14.1%, HouseAd(3) about 42.2%.
					// These branches do not start StartRestart here.
					if (UnityEngine.Random.Range(0, 100) % 4 == 0) HouseAd(1); else if (UnityEngine.Random.Range(0, 100) % 4 == 1) HouseAd(2); else if (UnityEngine.Random.Range(0, 100) % 4 == 2) HouseAd(4); else HouseAd(3);
				} else
				{
					Debug.Log("fake Ads Manager: ad from network");
					ManagerOfAds.SendMessage("ShowAd");
					StartCoroutine_Auto(StartRestart());
				} else StartCoroutine_Auto(StartRestart());
		} else
		{
			Debug.Log("fake Ads Manager: thats not time for ad");
			StartCoroutine_Auto(StartRestart());
			ManagerOfAds.SendMessage("GetChartboostAds");
			ManagerOfAds.SendMessage("GetAdMobAds");
		}
	}
	public virtual void OnActivate()
	{
		a_invert = PlayerPrefs.GetInt("axis_invert");
	}
	/// <summary>
	/// Destroy is deferred to the end of the frame, so these objects still exist for the rest of
	/// the current frame.
	/// </summary>
	public virtual void dieObstacles()
	{
		foreach (GameObject obstacleObject in GameObject.FindGameObjectsWithTag("Obstacle"))
		{
			UnityEngine.Object.Destroy(obstacleObject);
		}
		foreach (GameObject obstacleObject in GameObject.FindGameObjectsWithTag("m_obstacle"))
		{
			UnityEngine.Object.Destroy(obstacleObject);
		}
		foreach (GameObject pickup in GameObject.FindGameObjectsWithTag("immune"))
		{
			UnityEngine.Object.Destroy(pickup);
		}
		foreach (GameObject pickup in GameObject.FindGameObjectsWithTag("points"))
		{
			UnityEngine.Object.Destroy(pickup);
		}
		foreach (GameObject pickup in GameObject.FindGameObjectsWithTag("slowmo"))
		{
			UnityEngine.Object.Destroy(pickup);
		}
		foreach (GameObject pickup in GameObject.FindGameObjectsWithTag("event_cube"))
		{
			UnityEngine.Object.Destroy(pickup);
		}
	}
	/// <summary>
	/// SendMessage with default options logs an error for each tagged object that has no method
	/// named msg.
	/// </summary>
	public virtual void Broadcast(string msg)
	{
		foreach (GameObject obstacleObject in GameObject.FindGameObjectsWithTag("Obstacle"))
		{
			obstacleObject.SendMessage(msg);
		}
		foreach (GameObject obstacleObject in GameObject.FindGameObjectsWithTag("m_obstacle"))
		{
			obstacleObject.SendMessage(msg);
		}
	}
	/// <summary>
	/// broadcast to falling_obstacle
	/// </summary>
	public virtual void FallingBroadcast(string msg)
	{
		// FindObjectsOfType returns only active objects, and this matches on the exact instance
		// name, so renamed or inactive copies get no message.
		GameObject[] objects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject candidate in objects) if (candidate.name == "falling_obstacle(Clone)")
			{
				candidate.SendMessage(msg);
			}
	}
	/// <summary>
	/// The near-miss panel is hidden after 2 s only if no new combo started during the wait.
	/// </summary>
	public virtual IEnumerator schowaj_sie()
	{
		StartCoroutine_Auto(cooldown(2));
		isCombo = false;
		combo_value = 0;
		miss_label.GetComponent<UILabel>().color = Color.red;
		Wibruj();
		miss_label.GetComponent<UILabel>().text = "Combo lost";
		yield return new WaitForSeconds(2);
		if (!isCombo) near_miss_panel.GetComponent<UIPanel>().enabled = false;
	}
	/// <summary>
	/// Runs every 3 s and cuts the spawn interval by 0.007 s while it is above 0.09. From 0.3 that
	/// takes about 30 steps, roughly 90 s. Rez must be cancelled and re-invoked because
	/// InvokeRepeating keeps the period it was started with.
	/// </summary>
	public virtual void zmien_trudnosc()
	{
		if (playing == 1 && !(rez_freq <= 0.09f))
		{
			CancelInvoke("Rez");
			rez_freq -= 0.007f;
			InvokeRepeating("Rez", rez_freq, rez_freq);
		}
	}
	/// <summary>
	/// Raises the chosen source's volume by a tenth of musicVolume every 0.05 s, about half a
	/// second to full volume. whichCamera 0 picks audio_camera; any other value picks
	/// audio_camera_2.
	/// </summary>
	public virtual IEnumerator musicCome(int whichCamera)
	{
		GameObject musicCamera = null;
		if (whichCamera == 0) musicCamera = audio_camera; else musicCamera = audio_camera_2;
		float i = 0;
		while (i < 1)
		{
			i += 0.1f;
			((UnityEngine.AudioSource)musicCamera.GetComponent(typeof(AudioSource))).volume = i * musicVolume;
			yield return new WaitForSeconds(0.05f);
		}
	}
	/// <summary>
	/// Lowers both pitches by 0.01 per frame, about 100 frames from pitch 1. Both sources are
	/// paused once pitch reaches 0 or below.
	/// </summary>
	public virtual IEnumerator music_fade()
	{
		while (((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch > 0)
		{
			((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = ((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch - 0.01f;
			((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = ((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch - 0.01f;
			yield return null;
		}
		((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).Pause();
		((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).Pause();
	}
	/// <summary>
	/// Both tracks start together at pitch 0.1 and climb in tenths every 0.1 s, reaching normal
	/// pitch after about one second.
	/// </summary>
	public virtual IEnumerator music_start()
	{
		((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).Play();
		((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).Play();
		CancelInvoke("music_fade");
		float i = 0;
		while (i < 1)
		{
			i += 0.1f;
			((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = i;
			((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = i;
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Typewriter effect: the label gains one character every czas / length seconds. For example,
	/// "GO" over 1 s shows "G", then "GO" 0.5 s later. An empty string divides by zero into
	/// infinity, but the loop never runs.
	/// </summary>
	public virtual IEnumerator literkowanie(string ciag, float czas, GameObject co)
	{
		int strLen = ciag.Length;
		float delta = czas / strLen;
		int i = 0;
		string wyraz = string.Empty;
		while (i < strLen)
		{
			wyraz = wyraz + ciag[i];
			((UILabel)co.GetComponent(typeof(UILabel))).text = wyraz;
			yield return new WaitForSeconds(delta);
			i++;
		}
	}
	/// <summary>
	/// The panels are disabled straight away, so the 0.1 s fades only matter if something
	/// re-enables a panel before they finish.
	/// </summary>
	public virtual void HideComponents()
	{
		TweenAlpha.Begin(bonus_points_label, 0.1f, 0);
		TweenAlpha.Begin(immune_panel, 0.1f, 0);
		TweenAlpha.Begin(slowmo_panel, 0.1f, 0);
		TweenAlpha.Begin(near_miss_panel, 0.1f, 0);
		immune_panel.GetComponent<UIPanel>().enabled = false;
		slowmo_panel.GetComponent<UIPanel>().enabled = false;
		near_miss_panel.GetComponent<UIPanel>().enabled = false;
	}
	public virtual void OnSubmit()
	{
		PlayerPrefs.SetString("yourname", UIInput_label.text);
		this.highscores.OnSubmit();
	}
	/// <summary>
	/// Waits one frame, then reads the sounds and music prefs. With music off both sources still
	/// play at volume 0, so they stay in step. With music on, crooked picks which source is
	/// audible: audio_camera when it is 0, otherwise audio_camera_2.
	/// </summary>
	public virtual IEnumerator OnCheckbox()
	{
		yield return null;
		if (PlayerPrefs.GetInt("sounds") == 0)
		{
			soundVolume = 0;
			NGUITools.soundVolume = 0;
		} else
		{
			soundVolume = 1;
			NGUITools.soundVolume = 0.4f;
		}
		if (PlayerPrefs.GetInt("music") == 0)
		{
			musicVolume = 0;
			audio_camera.audio.volume = 0;
			audio_camera_2.audio.volume = 0;
			audio_camera.audio.Play();
			audio_camera_2.audio.Play();
		} else
		{
			musicVolume = 0.8f;
			if (crooked == 0) audio_camera.audio.volume = 1f; else audio_camera_2.audio.volume = 1f;
			audio_camera.audio.Play();
			audio_camera_2.audio.Play();
		}
	}
	/// <summary>
	/// Three outcomes. With a stored shield, one is spent and the new count is saved through
	/// CryptoPlayerPrefs. Otherwise, when cr is at least 3, 3 is taken from the stored "c" value.
	/// Otherwise the quick shop opens instead of reviving. Both reviving paths disable layer 9/10
	/// collisions before SecondChance runs.
	/// </summary>
	public virtual void BoughtSecondChance()
	{
		if (shieldCount > 0)
		{
			if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("used shield");
			shieldDialogShown = 0;
			UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
			UnityEngine.Time.timeScale = 1;
			shield_used = true;
			shieldCount--;
			clickedShield = 1;
			CryptoPlayerPrefs.SetInt("shield_count", shieldCount);
			UnityEngine.Time.timeScale = 1;
			StartCoroutine_Auto(DataspinManager.CustomEvent(344));
			StartCoroutine_Auto(SecondChance());
			TweenAlpha.Begin(notSoDeadPanel, 0.2f, 0);
			isGameover = false;
		} else if (cr >= 3)
		{
			if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("used shield for cr");
			shieldDialogShown = 0;
			UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
			UnityEngine.Time.timeScale = 1;
			clickedShield = 1;
			shield_used = true;
			CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 3);
			UnityEngine.Time.timeScale = 1;
			StartCoroutine_Auto(DataspinManager.CustomEvent(344));
			StartCoroutine_Auto(SecondChance());
			StartCoroutine_Auto(DataspinManager.PurchaseItem("shield", 1));
			TweenAlpha.Begin(notSoDeadPanel, 0.2f, 0);
			isGameover = false;
		} else
		{
			if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("shield-not enough");
			notSoDeadPanel.GetComponent<UIPanel>().alpha = 0;
			startedBuying = 1;
			shieldDialogShown = 1;
			quickShopPanel.GetComponent<UIPanel>().enabled = true;
			quickShopPanel.GetComponent<UIPanel>().alpha = 1;
		}
	}
	/// <summary>
	/// timeScale is set to 1 first because WaitForSeconds and this fade run on scaled time. czas is
	/// added to time_played here but not reset.
	/// </summary>
	public virtual IEnumerator GoToShop()
	{
		UnityEngine.Time.timeScale = 1;
		PlayerPrefs.SetInt("time_played", (int)(PlayerPrefs.GetInt("time_played") + czas));
		NGUITools.SetActive(shop, true);
		yield return new WaitForSeconds(0.05f);
		labels.Render();
		iTween.CameraFadeAdd();
		Boo.Lang.Hash fadeOut = new Boo.Lang.Hash();
		fadeOut.Add("amount", 1);
		fadeOut.Add("time", 1);
		fadeOut.Add("ignoretimescale", true);
		iTween.CameraFadeTo(fadeOut);
		yield return new WaitForSeconds(1.5f);
		shopMainPanel.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(shopMainPanel, 1, 1);
		this.store_handler.GottaShoppin();
	}
	/// <summary>
	/// Plays a 2.5 s rewind with both tracks at pitch -1 and spawning stopped. Spawning then
	/// resumes at the current rez_freq, and the layer 9/10 collision immunity lasts 2 s longer,
	/// about 4.5 s in all.
	/// </summary>
	public virtual IEnumerator SecondChance()
	{
		CreateSound(rewindSound, 1, 1 * soundVolume, 2.5f);
		shieldDialogShown = 0;
		clickedShield = 1;
		shield_used = true;
		UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
		audio_camera.audio.pitch = -1;
		FallingBroadcast("RewindCollapse");
		((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = -1;
		audio_camera_2.audio.pitch = -1;
		((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = -1;
		second_chance_panel.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(second_chance_panel, 1, 1);
		TweenPosition.Begin(rewind_stripes, 5, new Vector3(500, -6, 0));
		RewindManager.RewindSpeed = 0.5f;
		RewindManager.StartRewind();
		CancelInvoke("Rez");
		yield return new WaitForSeconds(2.5f);
		InvokeRepeating("Rez", rez_freq, rez_freq);
		RewindManager.StopRewind();
		((UnityEngine.AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = 1;
		((UnityEngine.AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = 1;
		UnityEngine.Time.timeScale = 1;
		TweenAlpha.Begin(second_chance_panel, 1, 0);
		audio_camera.audio.pitch = 1;
		audio_camera_2.audio.pitch = 1;
		FallingBroadcast("UnRewindCollapse");
		yield return new WaitForSeconds(2);
		UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
		second_chance_panel.GetComponent<UIPanel>().enabled = false;
	}
	public virtual void CalculateUpgrades()
	{
		StartCoroutine_Auto(this.calculateUpgrades.GetAndSet());
	}
	/// <summary>
	/// Stops all three spawners and places big_cubes 600 units ahead on z. EndEvent restarts the
	/// spawners when it sees event_indicator 1.
	/// </summary>
	public virtual void BigCubesEvent()
	{
		event_indicator = 1;
		CancelInvoke("Rez");
		CancelInvoke("zmien_trudnosc");
		CancelInvoke("Bonus_Rez");
		UnityEngine.Object.Instantiate(big_cubes, this.transform.position + new Vector3(0, 0, 600), Quaternion.identity);
		if (multiplayerGame == 1) this.multiplayerRez.StopRezzing();
	}
	/// <summary>
	/// Obstacles are destroyed while the screen is fully faded to black, then it fades back in over
	/// 1 s.
	/// </summary>
	public virtual IEnumerator Clean()
	{
		Boo.Lang.Hash fadeOut = new Boo.Lang.Hash();
		fadeOut.Add("amount", 1);
		fadeOut.Add("time", 1);
		iTween.CameraFadeTo(fadeOut);
		yield return new WaitForSeconds(1);
		dieObstacles();
		Boo.Lang.Hash fadeIn = new Boo.Lang.Hash();
		fadeIn.Add("amount", 0);
		fadeIn.Add("time", 1);
		iTween.CameraFadeTo(fadeIn);
	}
	public virtual void RezFalling()
	{
		Debug.Log("Rezzing");
		// Two obstacles per call at random whole x offsets from -400 to 399, 300 and 305 units
		// ahead; the second is turned 180 degrees about y.
		UnityEngine.Object.Instantiate(falling_obstacle, obecna_pozycja + new Vector3(UnityEngine.Random.Range(-400, 400), -1, 300), Quaternion.identity);
		UnityEngine.Object.Instantiate(falling_obstacle, obecna_pozycja + new Vector3(UnityEngine.Random.Range(-400, 400), -1, 305), Quaternion.Euler(0, 180, 0));
	}
	/// <summary>
	/// RezFalling fires every 0.5 s for 10 s, about 20 calls and 40 obstacles, until EndEvent
	/// cancels it.
	/// </summary>
	public virtual IEnumerator FallingEvent()
	{
		Debug.Log("total collpase starts!");
		event_indicator = 2;
		InvokeRepeating("RezFalling", 0.5f, 0.5f);
		yield return new WaitForSeconds(10);
		StartCoroutine_Auto(EndEvent());
		Debug.Log("total collpase ends!");
	}
	/// <summary>
	/// Draws 0 to 6 until the value differs from the last event. Below level 10, a 6 is redrawn
	/// from 0 to 5. The first two events ever are fixed to 3, then 1, by the total_e_srv count.
	/// Re-arming the invoke puts the next event a full event_interval away.
	/// </summary>
	public virtual void InvokeEvents()
	{
		if (!isGameover && playing == 1)
		{
			int wylosowana = UnityEngine.Random.Range(0, 7);
			for (; wylosowana == ostatnio_wylosowana; wylosowana = UnityEngine.Random.Range(0, 7))
			{
			}
			for (; !(currentLevel >= 10) && wylosowana == 6; wylosowana = UnityEngine.Random.Range(0, 6))
			{
			}
			ostatnio_wylosowana = wylosowana;
			if (PlayerPrefs.GetInt("total_e_srv") == 0) StartCoroutine_Auto(EventAnnounce(3)); else if (PlayerPrefs.GetInt("total_e_srv") == 1) StartCoroutine_Auto(EventAnnounce(1));
			else StartCoroutine_Auto(EventAnnounce(wylosowana));
			isEventInProgress = true;
			CancelInvoke("InvokeEvents");
			InvokeRepeating("InvokeEvents", event_interval, event_interval);
		}
	}
	/// <summary>
	/// The else at the multiplayer check pairs with that inner if, so indicator 1 restarts either
	/// the multiplayer spawner or all three local spawners. Indicators 2, 3 and 5 wait 4, 2 and 3 s
	/// before the award.
	/// </summary>
	public virtual IEnumerator EndEvent()
	{
		events_survived++;
		PlayerPrefs.SetInt("eventsSurvived" + data, PlayerPrefs.GetInt("eventsSurvived" + data) + 1);
		PlayerPrefs.SetInt("total_e_srv", PlayerPrefs.GetInt("total_e_srv") + 1);
		if (event_indicator == 1) if (multiplayerGame == 1) this.multiplayerRez.StartRezzing(); else
			{
				InvokeRepeating("Rez", 0, rez_freq);
				InvokeRepeating("zmien_trudnosc", 3, 3);
				InvokeRepeating("Bonus_Rez", 2, bonus_rez_time);
			} else if (event_indicator == 2)
		{
			CancelInvoke("RezFalling");
			yield return new WaitForSeconds(4);
		} else if (event_indicator == 3)
		{
			yield return new WaitForSeconds(2);
		} else if (event_indicator == 5)
		{
			CancelInvoke("RezGrowing");
			yield return new WaitForSeconds(3);
		}
		// The award is 5000 scaled up by a tenth per event_b_level. For example, level 3 gives
		// 5000 * 1.3 = 6500 points.
		score = (int)(score + 5000 * (1 + event_b_level * 1f / 10f));
		event_points_label.text = "+" + (5000 * (1 + event_b_level * 0.1f)).ToString() + " points";
		StartCoroutine_Auto(PingPongTween.AlphaTween(event_survived_panel, 0.5f, 1, 1f, 0));
		isEventInProgress = false;
		TweenAlpha.Begin(event_now_panel, 1, 0);
		yield return new WaitForSeconds(1);
		event_now_panel.GetComponent<UIPanel>().enabled = false;
	}
	/// <summary>
	/// Fades background and fog from 0.933 grey to black and pulls fog end distance from 300 in to
	/// 150. StartRestart resets both colours to 0.933.
	/// </summary>
	public virtual IEnumerator FogEvent()
	{
		event_indicator = 3;
		StartCoroutine_Auto(TweenujKolor(0.933f, 0));
		StartCoroutine_Auto(TweenujFog(300, 150));
		yield return new WaitForSeconds(10);
		StartCoroutine_Auto(EndEvent());
	}
	/// <summary>
	/// The direction follows from and to; equal values change nothing. Steps of 0.01 every 0.01 s
	/// take about 94 steps from 0.933 to 0.
	/// </summary>
	public virtual IEnumerator TweenujKolor(float from, float to)
	{
		Color kolor;
		float p = from;
		if (!(from >= to)) while (p < to)
			{
				kolor = new Color(p, p, p, 0);
				game_camera.backgroundColor = kolor;
				RenderSettings.fogColor = kolor;
				p += 0.01f;
				yield return new WaitForSeconds(0.01f);
			} else while (p > to)
			{
				kolor = new Color(p, p, p, 0);
				game_camera.backgroundColor = kolor;
				RenderSettings.fogColor = kolor;
				p -= 0.01f;
				yield return new WaitForSeconds(0.01f);
			}
	}
	/// <summary>
	/// Moves by 1 unit every 0.01 s. The last value written is next to to: 151 when going from 300
	/// down to 150.
	/// </summary>
	public virtual IEnumerator TweenujFog(int from, int to)
	{
		int i = from;
		if (from > to) while (i > to)
			{
				RenderSettings.fogEndDistance = i;
				i--;
				yield return new WaitForSeconds(0.01f);
			} else while (i < to)
			{
				RenderSettings.fogEndDistance = i;
				i++;
				yield return new WaitForSeconds(0.01f);
			}
	}
	/// <summary>
	/// The panel is disabled only after the 0.5 s fade so the fade stays visible.
	/// </summary>
	public virtual IEnumerator ZnikajStatsPanel()
	{
		TweenAlpha.Begin(stats_panel, 0.5f, 0);
		active_panel = 0;
		yield return new WaitForSeconds(0.5f);
		stats_panel.GetComponent<UIPanel>().enabled = false;
	}
	/// <summary>
	/// Counts up in hundreds with a wait of czas / liczba * 100 per step. For example, liczba 5000
	/// and czas 2 give 51 labels 0.04 s apart. 6550 stops at "+6500 points". With liczba 0 the
	/// label shows "+0 points" and the wait is infinite.
	/// </summary>
	public virtual IEnumerator liczonko(int liczba, float czas, UILabel target)
	{
		int i = 0;
		while (i <= liczba)
		{
			target.text = "+" + i.ToString() + " points";
			yield return new WaitForSeconds(czas / liczba * 100);
			i += 100;
		}
	}
	/// <summary>
	/// The enabled check keeps repeated calls from restarting the fade-in.
	/// </summary>
	public virtual void PokazStart()
	{
		if (!start_panel.enabled)
		{
			start_panel.enabled = true;
			TweenAlpha.Begin(UnityEngine.GameObject.Find("Start_Panel"), 0.5f, 1);
		}
	}
	public virtual void PokazStats()
	{
		if (!stats_panel.GetComponent<UIPanel>().enabled)
		{
			stats_panel.GetComponent<UIPanel>().enabled = true;
			TweenAlpha.Begin(stats_panel, 0.5f, 1);
		}
	}
	/// <summary>
	/// Counts down in 100 equal steps. With czas 5, each step waits 0.05 s; the label goes from
	/// 5.00 to 0.05 and the fill from 1 to 0.01, never showing zero.
	/// </summary>
	public virtual IEnumerator fillowanie(UILabel co, UISprite kto, float czas)
	{
		float ptime = czas;
		float minus = czas / 100;
		int i = 0;
		while (i < 100)
		{
			kto.fillAmount = czas / ptime;
			co.text = czas.ToString("f2");
			czas -= minus;
			yield return new WaitForSeconds(minus);
			i++;
		}
	}
}
