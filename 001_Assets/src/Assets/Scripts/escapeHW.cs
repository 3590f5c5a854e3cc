/*
 * Handles the Escape and Menu keys as back navigation through a menu state machine keyed by the
 * integer activePanel. In most states the key fades out that state's panels, fades or slides in a
 * parent panel and moves activePanel to the parent state; state 0 fades the camera and quits.
 * SetActive records a new state and keeps the previous one in lastActive, which the energy state
 * 33 returns to. hideAll fades out the current state's panels without revealing anything, and
 * hideCurrentPanel builds on it to jump to the multiplayer menu state 20. Hide fades a panel's
 * alpha, then disables its UIPanel half a second later.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class escapeHW : MonoBehaviour
{
	public mainSteering mainSteering;
	public GameObject menu_panel;
	public GameObject init_panel;
	public GameObject profile_panel;
	public GameObject settings_panel;
	public GameObject about_panel;
	public GameObject about_panel_scroll;
	public GameObject[] howToPlay_panels;
	public GameObject challenges_panel;
	public GameObject stats_panel;
	public GameObject cloud_save_panel;
	public GameObject cloud_addPanel;
	public GameObject cloud_ProgressLoadedPanel;
	public GameObject invitations_panel;
	public DataspinManager DataspinManager;
	public store_handler store_handler;
	public GameObject multi_menu_1;
	public GameObject multi_menu_2;
	public GameObject multi_menu_3;
	public GameObject multi_menu_4;
	public GameObject multi_menu_5;
	public GameObject multi_platform_1;
	public GameObject challenges_1;
	public GameObject challenges_2;
	public GameObject challenges_board;
	public GameObject multi_gameover;
	public GameObject war_gameover;
	public GameObject multi_notSkill;
	public GameObject recruitPanel;
	public GameObject customCreatePanel1;
	public GameObject customCreatePanel2;
	public GameObject customJoinPanel1;
	public GameObject customJoinPanel2;
	public GameObject customLoadingPanel1;
	public GameObject customLoadingPanel2;
	public GameObject energyPanel2;
	public GameObject energyPanel1;
	public invsHandler invsHandler;
	/// <summary>
	/// Previous state saved by SetActive; leaving state 33 restores it.
	/// </summary>
	public int lastActive;
	/// <summary>
	/// Current menu state: 0 shows init_panel, 1 to 11 are menu and profile screens, 20 to 50
	/// multiplayer screens, 81 and 82 cloud sub-panels, 100 the mode selector.
	/// </summary>
	public int activePanel;
	public GameObject settingsFlow;
	public GameObject pauseFlow;
	public GameObject realtimeLoadingPanel;
	public GameObject realtimeManager;
	public GameObject modeSelectorOne;
	public GameObject modeSelectorTwo;
	public getChallenges GetChallenges;
	public GameObject multiLoadingPanel;
	public GameObject mutliLoginPanel;
    /// <summary>
    /// Acts only while mainSteering.playing is 0. At game over the key skips panel navigation and
    /// returns to the menu, first leaving the realtime room when realTimeGame is 1.
    /// </summary>
    public void Update()
	{
		if (mainSteering.playing == 0)
		{
			if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) )
			{
				if ( mainSteering.isGameover == true )
				{
					if ( mainSteering.realTimeGame == 1 )
					{
						realtimeManager.SendMessage("leaveRoom");
					}
					StartCoroutine( mainSteering.wyjscie_do_menu() );
				}
				else
				{
					Debug.Log( String.Concat("chowam panel: ", activePanel) );	
					// States without a branch here, such as 7, 81 and 82, fall through, so the key
					// does nothing in them.
					if ( activePanel == 0 )
					{
						StartCoroutine( Wyjscie() );
					}
					else if ( activePanel == 1 )
					{
						activePanel = 0;
						StartCoroutine( Hide(menu_panel) );
						Reveal(init_panel);
					}
					else if ( activePanel == 2 )
					{
						activePanel = 1;
						StartCoroutine( Hide(profile_panel) );
						Reveal(menu_panel);
					}
					else if ( activePanel == 3 )
					{
						activePanel = 1;
						StartCoroutine( Hide(settings_panel) );
						Reveal(menu_panel);
					}
					else if ( activePanel == 4 )
					{
						StartCoroutine( Hide(about_panel) );
						StartCoroutine( Hide(about_panel_scroll) );
						Reveal(menu_panel);
						activePanel = 1;
					}
					else if ( activePanel == 5 )
					{
						StartCoroutine( Hide(challenges_panel) );
						// Wjazd slides the profile panel back in rather than fading it, since the
						// sub-screens of state 2 return to it by movement.
						Wjazd(profile_panel);
						activePanel = 2;
					}
					else if ( activePanel == 6 )
					{
						// State 6 changes no activePanel; it leaves by loading the "gra" scene.
						StartCoroutine( WyjscieZUpgrades() );
					}
					else if ( activePanel == 8 )
					{
						Wjazd(profile_panel);
						StartCoroutine( Hide(stats_panel) );
						activePanel = 2;
					}
					else if ( activePanel == 9 )
					{
						Wjazd(profile_panel);
						StartCoroutine( Hide(cloud_save_panel) );
						activePanel = 2;
					}
					else if ( activePanel == 10 )
					{
						Reveal(menu_panel);
						foreach (GameObject ui in howToPlay_panels) StartCoroutine( Hide(ui) );
						activePanel = 1;
					}
					else if ( activePanel == 11 )
					{
						Reveal(menu_panel);
						StartCoroutine( Hide(invitations_panel) );
						invsHandler.Hide();
						activePanel = 1;
					}
					else if ( activePanel == 20 )
					{
						Reveal(menu_panel);
						StartCoroutine( Hide(multi_menu_1) );
						StartCoroutine( Hide(multi_menu_2) );
						StartCoroutine( Hide(multi_menu_3) );
						StartCoroutine( Hide(multi_menu_4) );
						StartCoroutine( Hide(multi_menu_5) );
						activePanel = 1;
					}
					else if ( activePanel == 21 )
					{
						// State 21 goes back to the mode selector (100), cancels the challenge
						// fetch and hides the login, loading and challenge panels.
						Reveal(modeSelectorOne);
						StartCoroutine( Hide(mutliLoginPanel) );
						Reveal(modeSelectorTwo);
						activePanel = 100;
						StartCoroutine( Hide(multiLoadingPanel) );
						GetChallenges.Cancel();
						StartCoroutine( Hide(challenges_1) );
						StartCoroutine( Hide(challenges_2) );
					}
					else if ( activePanel == 22 )
					{
						GetChallenges.Cancel();
						StartCoroutine( Hide(multiLoadingPanel) );
						StartCoroutine( Hide(multi_platform_1) );
						StartCoroutine( Hide(recruitPanel) );
						Reveal(modeSelectorOne);
						Reveal(modeSelectorTwo);
						activePanel = 100;
					}
					else if ( activePanel == 23 )
					{
						// States 23 and 24 are overlays on 21: only the overlay is hidden and
						// nothing is revealed.
						StartCoroutine( Hide(challenges_board) );
						activePanel = 21;
					}
					else if ( activePanel == 24 )
					{
						StartCoroutine( Hide(multi_notSkill) );
						activePanel = 21;
					}
					else if ( activePanel == 31 )
					{
						Reveal(modeSelectorOne);
						Reveal(modeSelectorTwo);
						activePanel = 100;
						GetChallenges.Cancel();
						StartCoroutine( Hide(customCreatePanel1) );
						StartCoroutine( Hide(multiLoadingPanel) );
						StartCoroutine( Hide(customCreatePanel2) );
					}
					else if ( activePanel == 32 )
					{
						Reveal(modeSelectorOne);
						Reveal(modeSelectorTwo);
						activePanel = 100;						
						GetChallenges.Cancel();
						StartCoroutine( Hide(customJoinPanel1) );
						StartCoroutine( Hide(customJoinPanel2) );
						StartCoroutine( Hide(customLoadingPanel1) );
						StartCoroutine( Hide(customLoadingPanel2) );
					}
					else if ( activePanel == 40 )
					{
						Reveal(modeSelectorOne);
						Reveal(modeSelectorTwo);
						activePanel = 100;
						GetChallenges.Cancel();
						StartCoroutine( Hide(customLoadingPanel1) );
						StartCoroutine( Hide(customLoadingPanel2) );
						StartCoroutine( Hide(realtimeLoadingPanel) );
					}
					else if ( activePanel == 33 )
					{
						StartCoroutine( Hide(energyPanel1) );
						// For example, SetActive(33) while in state 22 stores 22 in lastActive, so
						// this hides energyPanel1 and returns to 22.
						activePanel = lastActive;
					}
					else if ( activePanel == 50 )
					{
						// State 50 must leave the realtime room before returning to the mode
						// selector.
						realtimeManager.SendMessage("leaveRoom");
						StartCoroutine( Hide(realtimeLoadingPanel) );
						Reveal(modeSelectorOne);
						Reveal(modeSelectorTwo);
						activePanel = 100;
					}
					else if ( activePanel == 100 )
					{
						// From the mode selector the key returns to state 0, so a further press
						// quits.
						Reveal(init_panel);
						StartCoroutine( Hide(modeSelectorOne) );
						StartCoroutine( Hide(modeSelectorTwo) );
						activePanel = 0;
					}
				}
			}
		}
    }

	
	/// <summary>
	/// hideAll may set activePanel to a parent state; after the 0.05 s wait it is overwritten with
	/// 20 and two multiplayer menu panels are revealed.
	/// </summary>
	public IEnumerator hideCurrentPanel()
	{
		hideAll();
		yield return new WaitForSeconds(0.05f);
		activePanel = 20;
		Reveal(multi_menu_1);
		Reveal(multi_menu_5);
	}
    /// <summary>
    /// Hides only; the caller reveals the next screen. Parents can differ from Update: 31 and 32 go
    /// to 21, 40 to 20 and 50 to 21. State 6 returns without hiding, and 20, 21 and 22 keep
    /// activePanel unchanged.
    /// </summary>
    public void hideAll()
	{
		if ( activePanel == 0 )
		{
			StartCoroutine( Hide(init_panel) );
		}
		else if ( activePanel == 1 )
		{
			activePanel = 0;
			StartCoroutine( Hide(menu_panel) );
		}
		else if ( activePanel == 2 )
		{
			activePanel = 1;
			StartCoroutine( Hide(profile_panel) );
		}
		else if ( activePanel == 3 )
		{
			activePanel = 1;
			StartCoroutine( Hide(settings_panel) );
		}
		else if ( activePanel == 4 )
		{
			StartCoroutine( Hide(about_panel) );
			StartCoroutine( Hide(about_panel_scroll) );
			activePanel = 1;
		}
		else if ( activePanel == 5 )
		{
			StartCoroutine( Hide(challenges_panel) );
			activePanel = 2;
		}
		else if ( activePanel == 6 )
		{
			//upgrades
			return;
		}
		else if ( activePanel == 8 )
		{
			StartCoroutine( Hide(stats_panel) );
			activePanel = 2;
		}
		else if ( activePanel == 9 )
		{
			StartCoroutine( Hide(cloud_save_panel) );
			activePanel = 2;
		}
		else if ( activePanel == 10 )
		{
			foreach (GameObject ui in howToPlay_panels) StartCoroutine( Hide(ui) );
			activePanel = 1;
		}
		else if ( activePanel == 11 )
		{
			StartCoroutine( Hide(invitations_panel) );
			invsHandler.Hide();
			activePanel = 1;
		}
		else if ( activePanel == 20 )
		{
			StartCoroutine( Hide(multi_menu_3) );
			StartCoroutine( Hide(multi_menu_2) );
			StartCoroutine( Hide(multi_menu_1) );
			StartCoroutine( Hide(multi_menu_4) );
			StartCoroutine( Hide(multi_menu_5) );
		}
		else if ( activePanel == 21 )
		{
			StartCoroutine( Hide(challenges_1) );
			StartCoroutine( Hide(challenges_2) );
		}
		else if ( activePanel == 22 )
		{
			StartCoroutine( Hide(multi_platform_1) );
			StartCoroutine( Hide(recruitPanel) );
		}
		else if ( activePanel == 23 )
		{
			StartCoroutine( Hide(challenges_board) );
			activePanel = 21;
		}
		else if ( activePanel == 24 )
		{
			StartCoroutine( Hide(multi_notSkill) );
			activePanel = 21;
		}
		else if ( activePanel == 31 )
		{
			StartCoroutine( Hide(customCreatePanel1) );
			StartCoroutine( Hide(customCreatePanel2) );
			activePanel = 21;
		}
		else if ( activePanel == 32 )
		{
			StartCoroutine( Hide(customJoinPanel1) );
			StartCoroutine( Hide(customJoinPanel2) );
			activePanel = 21;
		}
		else if ( activePanel == 40 )
		{
			StartCoroutine( Hide(customLoadingPanel1) );
			StartCoroutine( Hide(customLoadingPanel2) );
			activePanel = 20;
		}
		else if ( activePanel == 33 )
		{
			StartCoroutine( Hide(energyPanel1) );
			activePanel = lastActive;
		}
		else if ( activePanel == 50 )
		{
			StartCoroutine( Hide(realtimeLoadingPanel) );
			activePanel = 21;
		}
		else if ( activePanel == 81 )
		{
			// The cloud sub-panels 81 and 82 both step back to the cloud save state 9.
			StartCoroutine( Hide(cloud_addPanel) );
			activePanel = 9;
		}
		else if ( activePanel == 82 )
		{
			StartCoroutine( Hide(cloud_ProgressLoadedPanel) );
			activePanel = 9;
		}
		else if ( activePanel == 100 )
		{
			StartCoroutine( Hide(modeSelectorOne) );
			StartCoroutine( Hide(modeSelectorTwo) );
			activePanel = 0;
		}
	}
    /// <summary>
    /// Called by other code when a screen opens, so that Update knows which branch to take.
    /// </summary>
    public void SetActive(int i)
	{
		lastActive = activePanel;
		activePanel = i;
	}
    /// <summary>
    /// Needs a UIPanel on co, otherwise the cast result is null and the disable throws. Disabling
    /// waits for the 0.5 s fade to finish so the fade stays visible.
    /// </summary>
    public IEnumerator Hide(GameObject co)
	{
		TweenAlpha.Begin(co, 0.5f, 0);
		yield return new WaitForSeconds(0.5f);
		((UIPanel) co.GetComponent(typeof(UIPanel))).enabled = false;
	}

    /// <summary>
    /// The UIPanel is enabled before the fade-in starts, so the tween can be seen.
    /// </summary>
    public void Reveal(GameObject co)
	{
		((UIPanel) co.GetComponent(typeof(UIPanel))).enabled = true;
		TweenAlpha.Begin(co, 0.5f, 1);
	}

    /// <summary>
    /// Slides to local x 0 over 1 s; ignoretimescale keeps the move running when Time.timeScale is
    /// 0.
    /// </summary>
    public void Wjazd(GameObject co)
	{
		((UIPanel) co.GetComponent(typeof(UIPanel))).enabled = true;
		iTween.MoveTo( co, iTween.Hash("x",0,"time",1,"ignoretimescale",true,"easetype","easeInOutCubic","islocal",true));
	}
    /// <summary>
    /// The move takes 1 s, but the panel is disabled after 0.5 s, halfway toward x -500.
    /// </summary>
    public IEnumerator Wyjazd(GameObject co)
	{
		iTween.MoveTo( co, iTween.Hash("x",-500,"time",1,"ignoretimescale",true,"easetype","easeInOutCubic","islocal",true));	
		yield return new WaitForSeconds(0.5f);
		((UIPanel) co.GetComponent(typeof(UIPanel))).enabled = false;
	}
    /// <summary>
    /// Starts the DataspinManager session coroutine, fades the camera to full over 1.5 s, then
    /// quits once the fade has had that time.
    /// </summary>
    public IEnumerator Wyjscie()
	{
		StartCoroutine( DataspinManager.ZakonczenieSesji() );
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo( iTween.Hash("amount",1,"time",1.5f,"ignoretimescale",true) );
		yield return new WaitForSeconds(1.5f);
		Application.Quit();
	}
	
    /// <summary>
    /// Fades main_menu_panel, found by name, and the store panel together, then loads "gra" after
    /// the 0.5 s fade.
    /// </summary>
    public IEnumerator WyjscieZUpgrades()
	{
		TweenAlpha.Begin( GameObject.Find("main_menu_panel"), 0.5f, 0 );
		StartCoroutine( store_handler.FadePanel() );
		yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("gra");
	}
}
