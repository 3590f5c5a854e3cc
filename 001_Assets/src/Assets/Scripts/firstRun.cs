/*
 * Runs the first-launch tutorial or, on later launches, shows the title screen, then tries a
 * one-time coin grant over the network. Start compares the stored "the_first_play" value with
 * cyferka; a mismatch starts the tutorial, and SkipLogin stores cyferka so later launches go to
 * the title screen. Each tutorial coroutine fades its panel in and out, then either sets
 * mainSteering.allowance and spawns an obstacle, or sets this class's allowance, which Update
 * polls against mainSteering.angle to start the next step. TutorialSixth ends the tutorial in the
 * shop with 10 credits.
 */
using UnityEngine;
using System.Collections;

public class firstRun : MonoBehaviour {
	
	public GameObject first_startup_panel;
	public GameObject start_panel;
	public GameObject daily_challenge_panel;
	
	public mainSteering mainSteering;

	public GameObject tutorial1;
	public GameObject tutorial2;
	public GameObject tutorial2failed;
	public GameObject tutorial3;
	public GameObject tutorial3failed;
	public GameObject tutorial4;
	public GameObject tutorialthrottle;
	public GameObject tutorial5;
	public GameObject tutorial5b;
	public GameObject tutorial5b_failed;
	public GameObject tutorial6;
	public GameObject tutorial7;
	public GameObject tutorial7b;
	public GameObject tutorial8;
	public GameObject skipTutorial;
		
	public GameObject smartphone;
	public GameObject smartphone2;
	public GameObject smartphone3;

	public int cyferka;

	public DataspinManager DataspinManager;
	public DataspinPrices DataspinPrices;
	public UILabel gsignStatus;
	
	public GameObject obstacle_1;
	public GameObject obstacle_2;
	public GameObject pointsTutorial;

	public GameObject shopMainPanel;
	public store_handler store_handler;
	public GameObject shop;
	public GameObject vehicle;

	public int allowance;

	public GameObject notifPanel;
	public GameObject cloudAddPanel;
	public addDeviceManager addDeviceManager;

	public GameObject ui;

	public GameObject loginPanel;

    /// <summary>
    /// A missing PlayerPrefs key reads as 0, so a fresh install takes the tutorial branch unless
    /// cyferka is 0.
    /// </summary>
    public IEnumerator Start()
    {
		// first run of application or reengaged
		if (PlayerPrefs.GetInt("the_first_play") !=  cyferka)
		{
			mainSteering.isTutorial = true;
			
			start_panel.GetComponent<UIPanel>().enabled = false;
			// The title panel is disabled first, and the one-second wait holds the first tutorial
			// step back that long.
			yield return new WaitForSeconds(1);
			SkipLogin();

			PlayerPrefs.SetInt("vibrations", 1);
			PlayerPrefs.SetInt("vfx", 0);

			mainSteering.isTutorial = true;
		}
		else
		{
			// not first time, go to the title screen
			NGUITools.SetActive(start_panel, true);
			start_panel.GetComponent<UIPanel>().enabled = true;
			DisableTutorials();
			skipTutorial.GetComponent<UIPanel>().enabled = false;
			mainSteering.isTutorial = false;
			
			SprawdzNotyfikacje();

			StartCoroutine(DataspinPrices.CheckAdsElgibility());
		}

        // Both branches reach this wait, so AddSevenCredits reads
        // DataspinManager.elgibleForCredits two seconds after the branch work started.
        yield return new WaitForSeconds(2);

        StartCoroutine(AddSevenCredits());
    }
	
	/// <summary>
	/// Fades the camera in from black over 2 seconds regardless of Time.timeScale, then calls any
	/// "load" method on this GameObject's components; with SendMessage's default options Unity logs
	/// an error if none exists.
	/// </summary>
	public virtual void SprawdzNotyfikacje()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(new Hashtable() {
			{"amount",0}, {"time",2},{"ignoretimescale",true}
			});
		gameObject.SendMessage("load");
	}
	
	/// <summary>
	/// Enables physics, then after the hint sets mainSteering.allowance to 1 and places an obstacle
	/// ahead of the vehicle. TutorialSecondFailed reruns this step.
	/// </summary>
	public virtual IEnumerator TutorialSecond()
	{
		TweenAlpha.Begin(tutorial1, 0.5f, 0);
		yield return new WaitForSeconds(1);
		mainSteering.EnablePhysics();
		tutorial1.GetComponent<UIPanel>().enabled = false;
		tutorial2.GetComponent<UIPanel>().enabled = true;
		iTween.RotateTo(smartphone2, new Hashtable()
		{
			{"z", 110}, {"looptype","pingPong"}, {"easetype", "easeInOutCubic"}, {"time", 1}
		});
		TweenAlpha.Begin(tutorial2, 0.5f, 1);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial2, 0.5f, 0);

		mainSteering.allowance = 1;
		SpawnLeft();
	}
	
	/// <summary>
	/// Same pattern as TutorialSecond, but with allowance 2 and the obstacle from SpawnRight;
	/// TutorialThirdFailed reruns it.
	/// </summary>
	public virtual IEnumerator TutorialThird()
	{
		iTween.RotateTo(smartphone, new Hashtable()
		{
			{"z", 75}, {"looptype","pingPong"}, {"easetype", "easeInOutCubic"}, {"time", 1}
		});
		tutorial2.GetComponent<UIPanel>().enabled = false;
		tutorial3.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial3, 0.5f, 1);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial3, 0.5f, 0);
		mainSteering.allowance = 2;
		SpawnRight();
	}
	
	public virtual IEnumerator TutorialFourth()
	{		
		yield return new WaitForSeconds(1);
		mainSteering.combo_value += 1;
		StartCoroutine(mainSteering.near_miss(1));
		// Stores the device tilt as a positive angle in degrees; for example acceleration y = 0.5,
		// z = 0.5 gives atan2 = 45, negated to -45, then 45.
		mainSteering.calibration = Mathf.Abs((Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * -1 ) * Mathf.Rad2Deg);
		TweenAlpha.Begin(tutorial3, 0.5f, 0);
		yield return new WaitForSeconds(1);
		tutorial3.GetComponent<UIPanel>().enabled = false;
		tutorial4.GetComponent<UIPanel>().enabled = true;
		tutorialthrottle.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial4, 0.5f, 1);
		TweenAlpha.Begin(tutorialthrottle, 0.5f, 1);
		iTween.RotateTo(smartphone3, new Hashtable()
		{
			{"x", 35}, {"looptype","pingPong"}, {"easetype", "easeInOutCubic"}, {"time", 1}
		});
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial4, 0.5f, 0);
		// This is this class's allowance, not mainSteering's: it arms the first Update check,
		// which waits for an angle above 10.
		allowance = 1;
	}

	public virtual IEnumerator TutorialFifth()
	{
		TweenAlpha.Begin(tutorial4, 0.5f, 0);
		yield return new WaitForSeconds(0.5f);
		tutorial4.GetComponent<UIPanel>().enabled = false;
		tutorial5.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial5, 0.5f, 1);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial5, 0.5f, 0);
		// Arms the second Update check, which waits for an angle below -10 and then starts
		// TutorialPoints.
		allowance = 2;
	}
	
	public virtual IEnumerator TutorialPoints()
	{
		Debug.Log("tutorial points");
		tutorial5b.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial5b, 0.5f, 1);
		TweenAlpha.Begin(tutorialthrottle, 0.5f, 0);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial5b, 0.5f, 0);
		// From here the step is run by mainSteering, and RenderGameUI runs as a coroutine owned by
		// mainSteering rather than by this component.
		mainSteering.allowance = 5;
		ui.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(ui, 1.0f, 1.0f);
		mainSteering.StartCoroutine("RenderGameUI");
		Quaternion rotation = new Quaternion();
		rotation.eulerAngles = new Vector3(-33.52829f,1.973969f,115.7897f);
        // The points object appears 250 units ahead of the vehicle on z, at height 2, with a fixed
        // tilt.
        Instantiate(pointsTutorial, new Vector3(vehicle.transform.position.x, 2, vehicle.transform.position.z + 250), rotation);
	}
	
	public virtual IEnumerator TutorialSixth()
	{
		TweenAlpha.Begin(tutorial5, 1, 0);
		yield return new WaitForSeconds(1);
		tutorial5.GetComponent<UIPanel>().enabled = false;
		tutorial6.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial6, 1, 1);
		yield return new WaitForSeconds(3);
		TweenAlpha.Begin(tutorial6, 1, 0);

		// The 10 credits are written both to storage and to store_handler's in-memory value, so
		// the shop shows them without reloading.
		CryptoPlayerPrefs.SetInt("c", 10);
		store_handler.credits = 10;

        iTween.CameraFadeAdd();

        NGUITools.SetActive(shop, true);
        DisableTutorials();
        yield return new WaitForSeconds(0.2f);
        labels.Render();

        // The camera fades to full over one second; the 1.5-second wait lets it finish before the
        // shop panel fades in.
        iTween.CameraFadeTo(new Hashtable() { { "amount", 1 }, { "time", 1 }, { "ignoretimescale", true } });
        yield return new WaitForSeconds(1.5f);
        
		shopMainPanel.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(shopMainPanel, 1, 1);

		store_handler.Refresh(2);

		NGUITools.SetActive(tutorial7, true);		
		tutorial7.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial7, 1, 1);

		yield return new WaitForSeconds(5);
		TweenAlpha.Begin(tutorial7, 1, 0);
		yield return new WaitForSeconds(1);
		tutorial7.GetComponent<UIPanel>().enabled = false;
	}
	
	/// <summary>
	/// Despite the name, the request asks for 10 coins. It runs only while "ad" is 0 and the
	/// eligibility flag is 1.
	/// </summary>
	public virtual IEnumerator AddSevenCredits()
	{
		if (PlayerPrefs.GetInt("ad") == 0 && DataspinManager.elgibleForCredits == 1)
		{
			string url = "http://vr2.dataspin.io/entrypoint.php?data=";
			string js = "{";

			js += DataspinManager.CreateJson("action", "addcoins", 1);
			js += DataspinManager.CreateJson("uid", PlayerPrefs.GetInt("uid").ToString(), 1);
			js += DataspinManager.CreateJson("coins", "10", 1);
			js += DataspinManager.CreateJson("source", "DEVG", 1);
			js += DataspinManager.CreateJson("astotal", "0", 0);

			js += "}";

			// The JSON is passed through DS_Encrypt.scrambleJson before being appended as the
			// query value.
			url += DS_Encrypt.scrambleJson(js);

			WWW w = new WWW(url);
			yield return w;

			// On failure "ad" stays 0, so the grant is retried on the next launch; on success it
			// is set to 1 and never sent again.
			if (!string.IsNullOrEmpty(w.error)) {
				PlayerPrefs.SetInt("ad", 0);
           	}
			else
			{
				PlayerPrefs.SetInt("ad", 1);
			}
		}
	}

	/// <summary>
	/// Stores cyferka so that later launches of Start take the title-screen branch, fades out the
	/// first-startup panel and starts the tutorial at its second step, then shows the skip-tutorial
	/// panel fully opaque.
	/// </summary>
	public virtual void SkipLogin()
	{
		PlayerPrefs.SetInt("the_first_play", cyferka);
		TweenAlpha.Begin(first_startup_panel, 1, 0);
		StartCoroutine(TutorialSecond());
		PlayerPrefs.SetInt("the_first_play", cyferka);

		NGUITools.SetActive(skipTutorial, true);
		skipTutorial.GetComponent<UIPanel>().enabled = true;
		skipTutorial.GetComponent<UIPanel>().alpha = 1;
	}
	
	public virtual void Update()
	{
		// Each gate starts its step once and then sets allowance to -1, so Update does nothing
		// more until a coroutine sets allowance again.
		if (allowance == 1)
		{
			if (mainSteering.angle > 10)
			{
				StartCoroutine(TutorialFifth());
				allowance = -1;
			}
		}
		else if (allowance == 2)
		{
			if (mainSteering.angle < -10)
			{
				StartCoroutine("TutorialPoints");
				allowance = -1;
			}
		}
	}
	
	/// <summary>
	/// Places obstacle_1 250 units ahead of the vehicle on z, at its current x and y, with no
	/// rotation.
	/// </summary>
	public virtual void SpawnLeft()
	{
        Instantiate(obstacle_1, new Vector3(vehicle.transform.position.x, vehicle.transform.position.y, vehicle.transform.position.z + 250), Quaternion.identity);
	}
	
	public virtual void SpawnRight()
	{
        Instantiate(obstacle_2, new Vector3(vehicle.transform.position.x, vehicle.transform.position.y, vehicle.transform.position.z + 250), Quaternion.identity);
	}
	
	public virtual IEnumerator TutorialSecondFailed()
	{
		tutorial2failed.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial2failed, 1, 1);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial2failed, 1, 0);

		StartCoroutine(TutorialSecond());
	}
	
	/// <summary>
	/// Shows the failure hint for two seconds, then restarts TutorialPoints, which spawns another
	/// points object.
	/// </summary>
	public virtual IEnumerator TutorialPointsFailed()
	{
		tutorial5b_failed.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial5b_failed, 1, 1);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial5b_failed, 1, 0);

		StartCoroutine(TutorialPoints());
	}
	
	public virtual IEnumerator TutorialThirdFailed()
	{
		tutorial3failed.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(tutorial3failed, 1, 1);
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(tutorial3failed, 1, 0);

		StartCoroutine(TutorialThird());
	}
	
	/// <summary>
	/// Deactivates the tutorial GameObjects; tutorial5b, tutorial5b_failed and skipTutorial are not
	/// touched here.
	/// </summary>
	public virtual void DisableTutorials()
	{
		NGUITools.SetActive(tutorial1,false);
		NGUITools.SetActive(tutorial2,false);
		NGUITools.SetActive(tutorial2failed,false);
		NGUITools.SetActive(tutorial3,false);
		NGUITools.SetActive(tutorial3failed,false);
		NGUITools.SetActive(tutorial4,false);
		NGUITools.SetActive(tutorialthrottle,false);
		NGUITools.SetActive(tutorial5,false);
		NGUITools.SetActive(tutorial6,false);
		NGUITools.SetActive(tutorial8,false);
		
		NGUITools.SetActive(tutorial7,false);
		NGUITools.SetActive(tutorial7b,false);
		NGUITools.SetActive(tutorialthrottle,false);
	}
}
