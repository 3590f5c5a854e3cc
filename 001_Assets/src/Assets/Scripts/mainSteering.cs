/*
 * Runs the player's drive through a run. Start sets defaults, schedules repeating jobs by name,
 * then loads upgrade levels from encrypted prefs that tune near-miss range, event spacing and
 * combo time. Each frame, Update turns device tilt into angle, turns tilt above 5 degrees into
 * score and evolve points, casts side rays for near misses and routes the Escape/Menu key.
 * FixedUpdate steers sideways from the accelerometer, moves forward faster with tilt, and records
 * or replays five values through RewindManager. The flags playing, paused, isGameover and crooked
 * are shared and gate these paths, and RenderGameUI repaints labels from the same fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThinksquirrelSoftware.Utilities;

[Serializable]
public partial class mainSteering : MonoBehaviour
{
public float sensitivity;
public double fwd_speed;
public double fwd_accel;
public double multiper;
/// <summary>
/// Sideways input for FixedUpdate: the negated accelerometer x, clamped to -0.3..0.3.
/// </summary>
public double dir;
public Vector3 accel;
public int playing;
public int zasieg;
public int paused;
public int score;
public float score_reszta; // what the tilt's points leave below a whole point, kept for the next frames
public double distance;
public int a_invert;
public GameObject highscore_label;
/// <summary>
/// Forward tilt in degrees after calibration is subtracted, clamped to -15..15 in Update; above 5
/// it counts as high speed.
/// </summary>
public float angle;
public GameObject vehicle;
public Transform obstacle;
public Vector3 spawnPosition;
public Camera game_camera;
public GameObject game_camera_gameObject;
public GameObject audio_camera;
public GameObject house_1;
public GameObject house_2;
public GameObject house_3;
public GameObject house_4;
public Ray ray_l;
public Ray ray_r;
public Ray longray_l;
public Ray longray_r;
public RaycastHit hit;
public int isSlowmoInProgress;
public int isInvulInProgress;
public float soundVolume;
public float raydist;
public bool isCombo;
public int combo_value;
public double top_speed;
public GameObject doubler;
public GameObject doubler_b;
public bool shield_used;
public GameObject miss_label;
public int bonus_points;
public GameObject sensitivity_bar;
public GameObject sensitivity_bar2;
public bool cd;
public bool isGameover;
public string characters = "abcdefghijklmnopqrstuvwxz";
public int a;
public int slowmotion;
public int near_miss_count;
public float rez_freq;
public GameObject swiatlo;
public GameObject points_gameobject;
public GameObject slowmo_gameobject;
public GameObject immune_gameobject;
public GameObject slowmo_timer;
public GameObject slowmo_progress;
public GameObject immune_timer;
public GameObject immune_progress;
public Material effectMat;
public GameObject particle_1;
public GameObject particle_2;
public int updateInterval = 1;
public float accum = 0;
public int frames = 0;
public float timeleft;
public float immune_level;
public float rebirth_level;
public float accel_level;
public float slowmo_level;
public float points_level;
public float freq_level;
/// <summary>
/// Set to 0 in Start, then read as the steering sign; FixedUpdate turns 0 into -1 before it is
/// used.
/// </summary>
public bool czySzukac;
public float bonus_manuver;
public float rebirth_chance;
public int pos;
public double tp_points;
public int min_pos;
public int max_pos;
/// <summary>
/// Width between min_pos and max_pos, computed in Start as 290 + 270 = 560.
/// </summary>
public int dlugosc;
public int pkt_do_zdobycia;
/// <summary>
/// Absolute tilt captured by Recalibration; Update subtracts it so the pose held while calibrating
/// reads as 0.
/// </summary>
public double calibration;
/// <summary>
/// Forward speed factor from FixedUpdate, 1 + (angle + accel_level) / 200; for example angle 15 and
/// accel_level 5 give 1.1.
/// </summary>
public float modifier;
public GameObject agressive_bar;
public int allowNextStep = 1;
public GameObject dzwieki;
public AudioClip invulSound;
public AudioClip hitSound;
public AudioClip nearSound;
public AudioClip bonusSound;
public AudioClip slowmoSound;
public AudioClip startSound;
public AudioClip rewindSound;
public AudioClip impactSound;
public AudioClip cashSound;
public UILabel tp_label;
public UILabel score_label;
public UILabel distance_label;
public UILabel speed_label;
public UILabel UIInput_label;
public int passive;
public int agressive;
public float character;
public UIPanel start_panel;
public UIPanel pause_panel;
public UIPanel gameover_panel;
public UIPanel ui_panel;
public UILabel amount_cash;
public UILabel and_flew;
public GameObject bonus_points_label;
public GameObject equation_label;
public GameObject UI_gameObject;
public GameObject gameoverpanel_gameObject;
public GameObject pause_panel_gameObject;
public GameObject immune_panel;
public GameObject slowmo_panel;
public GameObject near_miss_panel;
public double default_velocity;
public float bonus_rez_time;
public float derivative;
public Vector3 obecna_pozycja;
public bool nvidia_event;
public GameObject second_chance_panel;
public highscores highscores;
public UISprite newupgrade;
public UILabel newupgrade2;
public UILabel upgrcount;
public UILabel upgrcount2;
public GameObject big_cubes;
public GameObject falling_obstacle;
public GameObject growing_obstacle;
public UILabel event_points_label;
public GameObject event_panel;
public int event_indicator;
public int active_panel;
public GameObject stats_panel;
public UILabel shield_count;
public float event_interval;
public float event_level;
public UISprite throttle_circle;
public UILabel throttle_value;
public disortion disortion;
public ParticleSystem sparkles;
public GameObject rewind_stripes;
public RewindManager RewindManager;
public GameObject left_gradient;
public GameObject right_gradient;
public Color light_colour;
public UILabel event_name_label;
public UILabel event_timer;
public UISprite event_progress;
public GameObject inc_event_panel;
public float czas;
public GameObject joint;
public int klatki;
public double fps;
public int ostatnio_wylosowana;
public submitPlay submitPlay;
public dailyChallenge dailyChallenge;
private int bonuses_gained;
private int events_survived;
private int total_tp_points;
private int i_invul;
private int i_slowmo;
private int is_slowmo_inprogress;
private int is_invul_inprogress;
private float time_slowmo;
private float time_invul;
public float currentLevel;
public GameObject event_now_panel;
public UILabel event_now_label;
public UILabel agressive_label;
public GameObject event_survived_panel;
public UILabel namer;
public UILabel namer2;
public int wibracje;
public levelSystem levelSystem;
public GameObject[] rewindy;
public DataspinManager DataspinManager;
public raveModule raveModule;
public int isRave;
public float event_b_level;
public GameObject shop;
public GameObject start_panel_go;
public string data;
public int boughtsCount;
public int total_events_survived;
public int time_played;
public int play_count;
public int cash;
public int total_near_misses;
public double distWithoutBonuses;
public int runsWithoutBonuses;
public bool isEventInProgress;
public bool isTutorial;
public int allowance;
public firstRun firstRun;
public takePic takeScreenshot;
public UILabel totalCash;
public UILabel totalCr;
public int slowmosGained;
public int bonusesGained;
public bool headstartInProgress;
public int shieldCount;
public Transform[] panele_do_dezaktywacji;
public Transform[] bachory;
public GameObject highSpeed_gradients;
public float comboWaitTime;
public bool swooshCd;
public int headstart1;
public int headstart2;
public int nearMiss_level;
public int comboWait_level;
public int takePic;
public calculateUpgrades calculateUpgrades;
public GameObject facebookButton;
public int shield_module;
public int score_module;
public int experience_module;
public int event_module;
public MultiplayerRez multiplayerRez;
public GameObject multiGameOverPanel;
public GameObject multiYourScore;
public GameObject multiGoal;
public GameObject multiPercentageGoal;
public GameObject multiPercentageSprite;
public GameObject multiTimeLeft;
public GameObject multiPrize;
public GameObject audio_camera_2;
public float musicVolume;
public AudioClip boom_2;
public int multiplayerGame;
public int crooked;
public Quaternion kwaternion;
public GameObject multiplayerGameOver_panel;
public GameObject multiPanel_1;
public GameObject multiPanel_2;
public int theseed;
public int challengeType;
public float multiTimer;
public int multiGoalValue;
public int multiChid;
public getChallenges getChallenges;
public string multiPrizeValue;
public GameObject multiTypeHeader;
public float evolveCooldown;
public LGC LGC;
public bonux_LGC bonux_LGC;
public string multiTimeLeft_s;
public stereoscopicSwicther stereoscopicSwicther;
public int biggestCombo;
public int platformWar;
public GameObject platformWarGameOver;
public GameObject platformWarYourScore;
public GameObject platformWarBar;
public GameObject platformWarAvgScoreLabel_1;
public GameObject platformWarAvgScoreLabel_2;
public float platformWarAvgScore_1;
public float platformWarAvgScore_2;
public string platformWarPrize;
public UILabel platformWarMotivationSentence;
public UILabel platformWarPrizeLabel;
public event_LGC event_LGC;
/// <summary>
/// Evolve points needed to trigger Crook; derived in Start from average score per play and never
/// below 2500.
/// </summary>
public float pointsToEvolve;
public float evolvePoints;
public UISlider evolveBar;
public UISprite evolveBarForeground;
/// <summary>
/// Amount drained from evolvePoints each frame while crooked, one thousandth of pointsToEvolve, so
/// a full bar empties in about 1000 frames.
/// </summary>
public float evolveMinus;
public Transform myTransform;
public Rigidbody myRigidbody;
public GameObject notSoDeadPanel;
public GameObject notSoDeadCircle;
public int experience_doubler;
public int score_doubler;
public energyManager energyManager;
public int customChallenge;
public int cr;
public UILabel shieldInfoLabel;
public int clickedShield;
public int iamCreator;
public GameObject customGameOverPanel;
public UILabel customMyScoreLabel;
public UILabel customOpScoreLabel;
public UILabel customPrizeLabel;
public UILabel customLoseOrWinLabel;
public int customPrize;
public int customPrizeType;
public int customOpScore;
public GameObject customChallengesPanel1;
public GameObject customChallengesPanel2;
public GameObject notEnoughEnergyPanel;
public int harvest_module;
public GameObject harvest_gameobject;
public store_handler store_handler;
public GameObject shopMainPanel;
public int startedBuying;
public GameObject quickShopPanel;
public int shieldDialogShown;
public skillLabel skillLabel;
public float skill;
public GameObject ManagerOfAds;
public bool recalibrating;
public GameObject grabPowerupPanel;
public UILabel headstartCountLabel;
public UILabel expCountLabel;
public UILabel scoreCountLabel;
public UISprite timerBar;
public bool expUsed;
public bool scoreUsed;
public bool headUsed;
public bool rozbiegowka;
public GameObject QuickShopPanel;
public UILabel quickShopTimer;
public UISprite quickShopCircle;
public bool quickShopShown;
public string wantedToBuy;
public GameObject facebook;
public GameObject leaderboards_panel;
public GameObject briefing_panel;
public leaderBoardWyjazd briefingWyjazd;
public leaderBoardWyjazd leaderBoardWyjazd;
public int x;
public int zaczynom;
public int seed;
public UILabel nearMissesLabel;
public UILabel bonusesGainedLabel;
public UILabel eventsSurvivedLabel;
public UILabel agresivenessLabel;
public UILabel topSpeedLabel;
public GameObject cube_l;
public GameObject cube_r;
public GameObject expGrabCell;
public GameObject scoreGrabCell;
public GameObject headstartGrabCell;
public cashAndCreditsLevel cashAndCreditsLevel;
public GameObject recruitPanel;
public GameObject otherWorldPanel;
public UILabel highscoreLabel;
public GameObject settingsFlow;
public GameObject pauseFlow;
public GameObject sharePicPanel;
public int realTimeGame;
public GameObject realTimeGameOver_panel;
public float realtimeDataInterval;
public GameObject realtimeManager;
public UILabel realtimeMyName;
public UITexture realtimeMyPic;
public UISprite realtimeMyFrame;
public UILabel realtimeMyScore;
public UILabel realtimeRivalName;
public UITexture realtimeRivalPic;
public UISprite realtimeRivalFrame;
public UILabel realtimeRivalScore;
public UILabel realtimePrizeLabel;
public UILabel realtimePrizeWonLabel;
public UILabel realtimeWinOrLoseLabel;
public GameObject realTimeRivalDiedObject;
public int realtimeRivalIntScore;
public bool realtimeRivalAlive;
public GameObject timerPanel;
public UILabel timerLabel;
public float timerFloat;
public UILabel realtimeInGameMyScore;
public escapeHW escapeHW;
public GameObject UICameraGameObject;
public GameObject loginPanel;
public GameObject gPlusShareScoreButton;

/// <summary>
/// Linear congruential step x = (a*x + c) % m. The seed argument is used only on the first call
/// after SetSeed, when zaczynom is 1; later calls continue from the stored x. Example: x = 7, a =
/// 3, c = 1, m = 10 gives 22 % 10 = 2.
/// </summary>
public virtual int LGC_rand(int seed, int a, int c, int m)
{
  if(zaczynom == 1)
    x = seed;
  // Clearing the flag here makes the next calls continue the sequence instead of restarting from
  // seed.
  zaczynom = 0;
  x = (a * x + c) % m;
  return x;
}
/// <summary>
/// Restarts the LGC_rand sequence: x is set now and zaczynom makes the next LGC_rand call reload it
/// from its seed argument.
/// </summary>
public virtual void SetSeed(int tseed)
{
  zaczynom = 1;
  x = tseed;
  seed = tseed;
  Debug.Log("seed: " + seed);
}
public virtual void RandomizeSeed()
{
  // Random.Range with ints excludes the upper bound, so the seed is a seven-digit number from
  // 1234567 to 9999998.
  var newSeed = UnityEngine.Random.Range(1234567, 9999999);
  // Draws again until the last digit is not 0.
  while(newSeed % 10 == 0)
    newSeed = UnityEngine.Random.Range(1234567, 9999999);
  SetSeed(newSeed);
}
public virtual void glitch()
{

}
public virtual IEnumerator Start()
{
  // The salt is set before any CryptoPlayerPrefs read, including those InitCryptoPrefs makes after
  // the first yield.
  CryptoPlayerPrefs.setSalt(2316115);
  myTransform = transform;
  myRigidbody = rigidbody;
  Application.targetFrameRate = -1; 
  multiplayerGame = 0;
  playing = 0;
  raydist = 6;
  if(GoogleAnalytics.instance)
    GoogleAnalytics.instance.LogScreen("Init Screen");
  derivative = 0.001f;
  shield_used = false;
  default_velocity = 90;
  min_pos = -290;
  max_pos = 270;
  // With -290 and 270 this is 560.
  dlugosc = Mathf.Abs(min_pos) + max_pos;
  ostatnio_wylosowana = 6;
  dzwieki.audio.Stop();
  rez_freq = 0.35f;
  event_interval = 40;
  isGameover = false;
  // Day-of-year key, for example the 45th day gives "45_" followed by the year.
  data = DateTime.Now.DayOfYear + "_" + DateTime.Now.Year;
  Physics.IgnoreLayerCollision(12, 10, true);
  isCombo = false;
  iTween.CameraFadeAdd();
  iTween.CameraFadeFrom(new Hashtable {{"amount", 1},{"time", 3},{"ignoretimescale", true}});
  Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
  a_invert = PlayerPrefs.GetInt("axis_invert");
  multiper = 200;
  zasieg = 500;
  Physics.IgnoreLayerCollision(9, 10, true);
  slowmotion = 1;
  FacebookAndroid.init(true);
  bonus_rez_time = 4;
  // These jobs are started by name and repeat for the object's lifetime; each one checks the run
  // flags itself where it needs to, as incrementTime and CheckAchievements do.
  InvokeRepeating("Rez", 0, rez_freq);
  InvokeRepeating("zmien_trudnosc", 3, 3);
  InvokeRepeating("Refresh", 0.4f, 0.4f);
  InvokeRepeating("Bonus_Rez", 2, bonus_rez_time);
  InvokeRepeating("incrementTime", 10, 10);
  cd = false;
  // A run starts at the default velocity of 90, so bonus_manuver in FixedUpdate starts at 90 / 90
  // = 1.
  fwd_speed = default_velocity;
  fwd_accel = 0.1f;
  cube_l.particleSystem.Stop();
  cube_l.particleSystem.Clear();
  cube_r.particleSystem.Stop();
  cube_r.particleSystem.Clear();
  particle_1.particleSystem.Stop();
  particle_2.particleSystem.Stop();
  particle_2.particleSystem.Clear();
  particle_1.particleSystem.Clear();
  ((Light) swiatlo.GetComponent(typeof(Light))).color = Color.white;
  ((AudioSource) audio_camera.GetComponent(typeof(AudioSource))).pitch = 0;
  ((AudioSource) audio_camera_2.GetComponent(typeof(AudioSource))).pitch = 0;
  // Upgrade prefs load only after this short wait, so for the first 0.25 s the defaults set above
  // (raydist 6, event_interval 40) are in effect.
  yield return new WaitForSeconds(0.25f);
  StartCoroutine(InitCryptoPrefs());
  double totalAgressive = PlayerPrefs.GetInt("agressiveee");
  double totalPassive = PlayerPrefs.GetInt("passiveee");
  // Share of frames spent above 5 degrees across all saved runs, 0.5 when nothing is saved; for
  // example 300 aggressive and 100 passive give 0.75.
  character = totalAgressive + totalPassive > 0 ? (float) (totalAgressive*1f/((totalAgressive + totalPassive)*1f)) : 0.5f;
  ((UISlider) agressive_bar.GetComponent(typeof(UISlider))).sliderValue = character;
  // With 0.75 this shows "agressive 75.00% / passive 25.00%".
  agressive_label.text = "agressive "+(character*100f).ToString("f2")+"% / passive "+((1-character)*100f).ToString("f2")+"%";
  StartCoroutine(OnCheckbox());
  wibracje = PlayerPrefs.GetInt("vibrations");
  InvokeRepeating("CheckAchievements", 1.6f, 1.6f);
  // Average score per play; dividing by a quarter of it sets how many evolve points one Crook
  // needs.
  skill = PlayerPrefs.GetInt("total_score") * 1f / PlayerPrefs.GetInt("total_plays");
  pointsToEvolve = skill / 4;
  // Written as a negated comparison so any value that is not at least 2500, NaN included, becomes
  // 2500.
  if(!(pointsToEvolve >= 2500))
    pointsToEvolve = 2500;
  // With the 2500 floor, evolveMinus is 2.5 points per frame.
  evolveMinus = pointsToEvolve * 1f / 1000;
}
/// <summary>
/// Sixty-second countdown for real-time matches, advanced by scaled frame time, so it stops while
/// Time.timeScale is 0. When it runs out it calls TrueRealTimeDead.
/// </summary>
public virtual IEnumerator realtimeTimer()
{
  NGUITools.SetActive(timerPanel, true);
  ((UIPanel) timerPanel.GetComponent(typeof(UIPanel))).enabled = true;
  TweenAlpha.Begin(timerPanel, 1, 1);
  timerFloat = 0;
  while(timerFloat <= 60)
  {
    yield return null;
    timerFloat += Time.deltaTime;
    timerLabel.text = "time left: "+(60-timerFloat).ToString("f2");
  }
  TrueRealTimeDead();
}
/// <summary>
/// Loads upgrade and module levels, waits 1.2 s, then derives gameplay values from them and asks
/// the ads object to fetch ads. Start and CastPrefsToVar both run it.
/// </summary>
public virtual IEnumerator InitCryptoPrefs()
{
  immune_level = CryptoPlayerPrefs.GetInt("immune_level");
  slowmo_level = CryptoPlayerPrefs.GetInt("slowmo_level");
  points_level = CryptoPlayerPrefs.GetInt("points_level");
  accel_level = CryptoPlayerPrefs.GetInt("accel_level");
  event_level = CryptoPlayerPrefs.GetInt("event_f_level");
  event_b_level = CryptoPlayerPrefs.GetInt("event_b_level");
  freq_level = CryptoPlayerPrefs.GetInt("freq_level");
  headstart1 = CryptoPlayerPrefs.GetInt("headstart_count");
  nearMiss_level = CryptoPlayerPrefs.GetInt("nearMiss_level");
  comboWait_level = CryptoPlayerPrefs.GetInt("comboTime_level");
  shield_module  = CryptoPlayerPrefs.GetInt("shield_module");
  experience_module = CryptoPlayerPrefs.GetInt("experience_module");
  score_module = CryptoPlayerPrefs.GetInt("score_module");
  event_module = CryptoPlayerPrefs.GetInt("event_module");
  harvest_module = CryptoPlayerPrefs.GetInt("harvest_module");
  experience_doubler = CryptoPlayerPrefs.GetInt("experience_doubler");
  score_doubler = CryptoPlayerPrefs.GetInt("score_doubler");
  shieldCount = CryptoPlayerPrefs.GetInt("shield_count");
  yield return new WaitForSeconds(1.2f);
  isRave = CryptoPlayerPrefs.GetInt("rave_module");
  // Near-miss ray length grows 0.05 per level: level 10 gives 6.0.
  raydist = (5.5f + nearMiss_level * 0.05f);
  // Each two event levels take one second off the 40 s base, for example level 8 gives 36.
  event_interval = 40 - event_level/2;
  comboWaitTime = 1.85f + comboWait_level * 0.05f;
  CalculateUpgrades();
  // Level 10 gives 4 - 1 = 3 seconds.
  bonus_rez_time = 4f - freq_level*0.1f;
  ManagerOfAds.SendMessage("GetChartboostAds");
  ManagerOfAds.SendMessage("GetAdMobAds");
  shield_count.text = "x"+shieldCount+" shields left";
  RenderShieldCount();
}
/// <summary>
/// Reloads prefs. cash and cr are read at once, while the upgrade values arrive 1.2 s later through
/// the coroutine.
/// </summary>
public virtual void CastPrefsToVar()
{
  StartCoroutine(InitCryptoPrefs());
  cash = CryptoPlayerPrefs.GetInt("cash");
  cr = CryptoPlayerPrefs.GetInt("c");
}
public virtual void RenderShieldCount()
{
  if(shieldCount > 0)
    shieldInfoLabel.text = "free! x"+shieldCount;
  else
    shieldInfoLabel.text = "(3 credits)";
}
public virtual void IamCreator()
{
  iamCreator = 1;
}
/// <summary>
/// Runs only while the game is not over and not paused. Normally it steers and moves the vehicle
/// and, while playing, writes five values for RewindManager; during a rewind it reads the same five
/// slots back instead.
/// </summary>
public virtual void FixedUpdate()
{
  obecna_pozycja = myTransform.position;
  if(isGameover == false && paused == 0)
  {
    if(!RewindManager.RewindStarted)
    {
      // 0 means the axis invert pref was never set, and it is treated as -1 so the steering sign
      // is never zero.
      if(a_invert == 0)
        a_invert = -1;
      // Sideways response scales with forward speed relative to the 90 default, so 180 doubles it.
      bonus_manuver = (float) (fwd_speed/default_velocity);
      accel = Input.acceleration;
      dir = Mathf.Clamp(accel.x*-1, -0.3f, 0.3f);
      modifier = (1+(angle + accel_level)/200);
      // Only the x velocity is set from tilt; forward motion comes from Translate below.
      // currentLevel adds one percent of steering per level.
      myRigidbody.velocity = (float) (sensitivity*dir)*new Vector3(1, 0, 0)*a_invert*(float) multiper*(float) slowmotion*bonus_manuver*-1*(1+currentLevel/100);
      myTransform.Translate(Vector3.forward*Time.deltaTime*((float) fwd_speed)*modifier);
      if(playing == 1)
      {
        distance += (fwd_speed*modifier)*Time.deltaTime;
        // Slot order 0 speed, 1 dir, 2 distance, 3 angle, 4 score must match the reads in the
        // rewind branch below.
        RewindManager.MyRewindFloat[0] = (float) fwd_speed;
        RewindManager.MyRewindFloat[1] = (float) dir;
        RewindManager.MyRewindFloat[2] = (float) distance;
        RewindManager.MyRewindFloat[3] = angle;
        RewindManager.MyRewindFloat[4] = score;
      }
    } else
    {
      fwd_speed = RewindManager.MyRewindFloat[0];
      dir = RewindManager.MyRewindFloat[1];
      distance = RewindManager.MyRewindFloat[2];
      angle = RewindManager.MyRewindFloat[3];
      // Score travels through a float slot and is truncated back to int.
      score = (int) RewindManager.MyRewindFloat[4];
    }
  }
}//Fixed update ends
/// <summary>
/// Endless UI loop repainting about 25 times a second from the fields the update methods maintain.
/// </summary>
public virtual IEnumerator RenderGameUI()
{
  for(;;)
  {
    speed_label.text = "Speed: "+(fwd_speed*modifier).ToString("f1");
    distance_label.text = "Distance: "+distance.ToString("f1");
    score_label.text = "Score: "+score.ToString();
    if(!recalibrating)
    {
      throttle_value.text = angle.ToString("f2");
      // Maps angle -15..15 to a fill of 0..1, so angle 0 is half full; Lerp eases toward it.
      throttle_circle.fillAmount = Mathf.Lerp(throttle_circle.fillAmount, ((angle+15)/30), Time.deltaTime*2);
    }
    evolveBar.sliderValue = evolvePoints/pointsToEvolve;
    ((UIPanel) highSpeed_gradients.GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp(((UIPanel) highSpeed_gradients.GetComponent(typeof(UIPanel))).alpha, (angle/30f)+0.25f, Time.deltaTime);
    if(!(angle <= 5) && !RewindManager.RewindStarted)
      tp_label.text = "High Speed! +"+tp_points.ToString("f2");
    if(realTimeGame == 1)
      realtimeInGameMyScore.text = score.ToString();
    yield return new WaitForSeconds(0.04f);
  }
}
public virtual void thisIsWar()
{
  multiplayerGame = 1;
  platformWar = 1;
}
public virtual void thisIsCustom()
{
  multiplayerGame = 1;
  customChallenge = 1;
}
public virtual void pic(int i)
{
  takePic = i;
}
/// <summary>
/// Tilt is read every frame, even when not playing, so the throttle display follows the device. The
/// scoring, evolve, near-miss and key handling run only while playing.
/// </summary>
public virtual void Update()
{
  angle = Mathf.Atan2(Input.acceleration.y, Input.acceleration.z)*-1*Mathf.Rad2Deg;
  // Abs makes forward and backward tilt alike before calibration is subtracted.
  angle = (float) (Mathf.Abs(angle)-calibration);
  angle = Mathf.Clamp(angle, -15, 15);
  if(playing == 1)
  {
    if(paused == 0)
    {
      multiTimer += Time.deltaTime;
      // Keeps the highest effective speed, fwd_speed times modifier, reached in the run.
      if(!(fwd_speed*modifier <= top_speed))
        top_speed = (fwd_speed*modifier);
      if(!(angle <= 5))
      { 
        tp_label.alpha = 1;
        if(crooked == 0)
        {
          // Points per frame are (angle + accel_level) / 10. Whole points move into score and the
          // fraction stays, for example 1.2 a frame adds 1 and carries 0.2.
          score_reszta += (angle+accel_level)/10;
          score = (int)(score+score_reszta);
          score_reszta -= (int)score_reszta;
          tp_points += ((angle+accel_level)/10);
          evolvePoints += ((angle+accel_level)/10);
        } else
        {
          // While crooked the rate doubles to /5, and evolvePoints is not fed.
          score_reszta += (angle+accel_level)/5;
          score = (int)(score+score_reszta);
          score_reszta -= (int)score_reszta;
          tp_points += ((angle+accel_level)/5);
        }
        agressive++;
      } else
      {
        // Leaving high speed banks the streak's points and resets the streak shown on tp_label.
        total_tp_points = (int) (total_tp_points + tp_points);
        tp_label.alpha = 0;
        tp_points = 0;
        passive++;
      }
      // A full bar while straight clamps evolvePoints to the threshold and calls Crook, which sets
      // crooked to 1 so this fires once.
      if(!(evolvePoints < pointsToEvolve))
        if(crooked == 0)
        {
          evolvePoints = pointsToEvolve;
          Crook();
        }
      if(crooked == 1)
      {
        // While crooked the bar drains; at zero or below control goes to Straighten.
        evolvePoints -= evolveMinus;
        if(!(evolvePoints > 0))
          Straighten();
      }

      ray_l = new Ray(transform.position, Vector3.left);
      ray_r = new Ray(transform.position, Vector3.right);  
      // Both sides are tested each frame; a hit counts only on tags for the three obstacle kinds
      // and only while cd is false. Each counted hit raises combo_value, flashes that side's
      // gradient and starts a 0.45 s cooldown.
      if(Physics.Raycast(ray_r, out hit, raydist))
        if(hit.collider.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "m_obstacle" || hit.collider.gameObject.tag == "realtimeObstacle")
          if(!cd)
          {
            combo_value +=1;
            StartCoroutine(near_miss(combo_value));
            StartCoroutine(PingPong(right_gradient));
            StartCoroutine(cooldown(0.45f));
          }
      if(Physics.Raycast(ray_l, out hit, raydist))
        if(hit.collider.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "m_obstacle" || hit.collider.gameObject.tag == "realtimeObstacle")
          if(!cd)
          {
            combo_value +=1;
            StartCoroutine(near_miss(combo_value));
            StartCoroutine(PingPong(left_gradient));
            StartCoroutine(cooldown(0.45f));
          }
    }
    // Key priority: an open pause menu resumes, then an open screenshot panel closes, then an open
    // shield dialog ends the run, then normal games pause, and real-time games are left.
    if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
    {
      if(paused == 1)
        StartCoroutine(Resume());
      else if(takePic == 1)
      {
        Time.timeScale = 1;
        ((UIPanel) sharePicPanel.GetComponent(typeof(UIPanel))).alpha = 0;
        ((UIPanel) sharePicPanel.GetComponent(typeof(UIPanel))).enabled = false;
        takePic = 0;
      } else if(shieldDialogShown == 1)
      {
        FasterDead();
        TweenAlpha.Begin(notSoDeadPanel, 0.2f, 0);
        TweenAlpha.Begin(quickShopPanel, 0.2f, 0);
      } else if(realTimeGame != 1)
      {
        NGUITools.SetActive(settingsFlow, false);
        NGUITools.SetActive(pauseFlow, true);
        NGUITools.SetActive(pause_panel_gameObject, true);
        pause_panel.enabled = true;
        TweenAlpha.Begin(pause_panel_gameObject, 0.25f, 1);
        TweenAlpha.Begin(UI_gameObject, 0.25f, 0);
        audio_camera_2.audio.pitch = 0;
        audio_camera.audio.pitch = 0;
        vehicle.rigidbody.isKinematic = true;
        paused = 1;
        // Freezing timeScale also stops scaled timers such as realtimeTimer.
        Time.timeScale = 0;
      } else
      {
        // Leaving before 30 s of the match counts as "game failed" with reason "leave", later as
        // "m.i.a." with "surrender"; both show a prize of 0.
        if(!(timerFloat >= 30))
        {
          realtimeWinOrLoseLabel.text = "game failed";
          realtimeManager.SendMessage("leaveRoom");
          TrueRealTimeLeave("leave");
          realtimePrizeLabel.text = "0";
        } else
        {
          realtimeWinOrLoseLabel.text = "m.i.a.";
          realtimeManager.SendMessage("leaveRoom");
          TrueRealTimeLeave("surrender");
          realtimePrizeLabel.text = "0";
        }
      }
    }
    // Keyboard shortcuts that start Castling or call Straighten.
    if(Input.GetKeyUp(KeyCode.UpArrow))
      StartCoroutine(Castling());
    else if(Input.GetKeyUp(KeyCode.DownArrow))
      Straighten();
  }
  // Running time and frame counters kept for every frame, playing or not.
  czas+=Time.deltaTime;
  klatki+=1;
}//Update end
public virtual IEnumerator PingPong(GameObject gradient)
{
  yield return StartCoroutine(PingPongTween.AlphaTween(gradient, 0.1f, 0.1f, 1, 0));
}
/// <summary>
/// Plays a clip from a temporary object at this position and destroys the object once the clip and
/// its delay are over.
/// </summary>
public virtual void CreateSound(AudioClip clip, float pitch, float volume, float delay)
{
  GameObject sound = new GameObject(clip.name);
  sound.transform.position = transform.position;
  AudioSource source = sound.AddComponent<AudioSource>();
  source.clip = clip;
  source.pitch = pitch;
  source.volume = volume;
  // This overload takes the delay in samples at 44100 Hz, so a 0.5 s delay becomes 22050.
  source.Play((ulong)(delay*44100));
  Destroy(sound, clip.length + delay);
}
public virtual void Wibruj()
{
  if(wibracje == 1)
    Handheld.Vibrate();
}
public virtual void EnablePhysics()
{
  Physics.IgnoreLayerCollision(9, 10, false);
  Physics.IgnoreLayerCollision(12, 10, false);
}
public virtual void Write()
{
  highscores.SubmitScore(PlayerPrefs.GetString("yourname"), score);
}
/// <summary>
/// Repeats every 10 s from Start and adds 10 to the time achievement only during active play.
/// </summary>
public virtual void incrementTime()
{
  if(playing == 1 && paused == 0)
    incrementAchievement("YOUR_ACHIEVEMENT_ID_TIME", 10);
}
/// <summary>
/// Runs every 1.6 s and unlocks distance and score achievements in single-player runs only.
/// </summary>
public virtual void CheckAchievements()
{
  if(playing == 1 && multiplayerGame == 0)
  {
    if(distance > 10000)
      unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_DISTANCE_10000");
    if(score > 100000)
      unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_SCORE_100000");
  }
}
/// <summary>
/// Waits one second so the device can be held still, then stores the absolute tilt as the new zero;
/// recalibrating keeps RenderGameUI from overwriting the "calibrating" text meanwhile.
/// </summary>
public virtual IEnumerator Recalibration()
{
  recalibrating = true;
  throttle_value.text = "calibrating";
  yield return new WaitForSeconds(1);
  calibration = Mathf.Abs(Mathf.Atan2(Input.acceleration.y, Input.acceleration.z)*-1*Mathf.Rad2Deg);
  recalibrating = false;
}
/// <summary>
/// Shake grows with tilt, angle/15 per axis, reaching 1 at full tilt; nothing happens at 5 degrees
/// or less.
/// </summary>
public virtual void HighSpeedShakes()
{
  if(playing == 1 && paused == 0 && !(angle <= 5))
    CameraShake.Shake(1, Vector3.one, new Vector3(angle/15, angle/15, 0), 0.05f, 50f, 0, 1f, true);
}
/// <summary>
/// Adds a tenth of the threshold, so ten calls from a straight state fill the bar and Update
/// triggers Crook.
/// </summary>
public virtual void Evolve()
{
  if(playing == 1 && paused == 0 && crooked == 0)
    evolvePoints += pointsToEvolve/10;
}
public virtual IEnumerator SwooshSoundCooldown()
{
  swooshCd = true;
  yield return new WaitForSeconds(0.2f);
  swooshCd = false;
}
/// <summary>
/// Broadcasts "Castling" five times, one second apart, then starts EndEvent about five seconds
/// after the start.
/// </summary>
public virtual IEnumerator Castling()
{
  Broadcast("Castling");
  yield return new WaitForSeconds(1);
  Broadcast("Castling");
  yield return new WaitForSeconds(1);
  Broadcast("Castling");
  yield return new WaitForSeconds(1);
  Broadcast("Castling");
  yield return new WaitForSeconds(1);
  Broadcast("Castling");
  yield return new WaitForSeconds(1);
  StartCoroutine(EndEvent());
}
/// <summary>
/// Enters the crooked state: crooked = 1 doubles the scoring rate in Update and starts the drain of
/// evolvePoints. It also silences the music before musicCome and darkens fog and background to near
/// black.
/// </summary>
public virtual void Crook()
{
  Broadcast("Crook");
  crooked = 1;
  CreateSound(boom_2, 1, 1*soundVolume, 0);
  CameraShake.Shake();
  glitch();
  audio_camera.audio.volume = 0*musicVolume;
  ui_panel.SendMessage("White");
  StartCoroutine(musicCome(1));
  RenderSettings.fogColor = new Color(0.05f, 0.05f, 0.05f);
  game_camera.backgroundColor = new Color(0.05f, 0.05f, 0.05f);
}
}
