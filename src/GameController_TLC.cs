/*
 * Runs the mission flow of five TLC level scenes from one MonoBehaviour, choosing the behaviour by
 * scene name. Start resets the static mission flags and logs the screen. Each frame, Update fills
 * the health bar, shows the selected weapon's ammo and checks that level's win or lose condition.
 * A win leads to ShowMClearedPanel and a loss to ShowMFpanel, both scheduled with Invoke; each
 * swaps the HUD for a result panel, shows ads through AdsManager.Instance and logs an analytics
 * event once per scene load. The public static flags are shared with other scripts and outlive a
 * scene reload, so Start must clear them; UI buttons call the public methods.
 */
using UnityEngine;
using UnityEngine.UI; // To use ui game elements
using UnityEngine.SocialPlatforms; // To use unity social apis
using UnityEngine.SocialPlatforms.Impl; // To use game center sepecific apis

public class GameController_TLC : MonoBehaviour 
{
	/// <summary>
	/// Watched by Update; once true, the HUD is torn down and the failed panel is scheduled. This
	/// class only ever resets it to false, in Start.
	/// </summary>
	public static bool isPlayerHealthEnded;
	public  GameObject FPSPlayerGO;

	/// <summary>
	/// Cached in Start from FPSPlayerGO; Update reads its hitPoints for the health bar, and Update
	/// and ShowMClearedPanel turn off its crosshair.
	/// </summary>
	private FPSPlayer FPSPlayer_script;

	#region menu variables

	public GameObject GamePlayBtnPanel;
	public GameObject pausedPanel;
	public GameObject missionFailedPanel;
	public GameObject missionClearPanel;
	public GameObject sitBtnGO,standBtnGO, ChangeWeaponBtnGO;
	
	#endregion

	#region health variables
	public GameObject healthBarBG;
	public GameObject healthBarFG;
	public GameObject shieldBarBG;
	public GameObject shieldBarFG;
	#endregion

	#region panel variables
	private bool isPaused;
	/// <summary>
	/// Static, so the failed and cleared states survive a scene reload until Start resets them; the
	/// Escape check in Update reads isMCleared to refuse pausing after a win.
	/// </summary>
	public static bool isMFailed;
	public static bool isMCleared;
	#endregion

	#region distance

	public GameObject distanceText;
	public GameObject ArrowHead;
	public GameObject joystickGO;
	public GameObject prisoner,finalDestination; 
	#endregion
	
	#region weaponVariables
	public PlayerWeapons playerWeapons;
	
	private WeaponBehavior wb;	// the selected weapon to show bullets left
	public UnityEngine.UI.Text txt_ammo; // reference to show ui of selected weapon bullets left
	
	#endregion
	
	private GameObject radarCamera;
	private GameObject radarPoint;
	private GameObject radarOccluder;
	private GameObject radarParent;
	
	public Vector2 ViewPortXY;
	public Vector2 ViewPortWH;
	private bool isRadarFullScreen;
	
	public GameObject secondCrossHair; // normal mouse
	public GameObject HintForPlayerMissionCompletion;
	
	public AudioClip btnClickSound;
	public GameObject missionCompleteMusic;
	public GameObject missionCompleteSound;
	public GameObject gamePlayMusic;
	/// <summary>
	/// Seconds left on the level 3 countdown, reduced by Time.deltaTime only while BombTimer is
	/// active; the bombs go off once it drops below 1, so a start of 11 gives about ten shown
	/// seconds.
	/// </summary>
	public float bomberTimer =11;


	public GameObject typingSoundGO;

	//level2
	public static bool isKeyCollectedL2;
	public static bool isBriefcaseCollectedL2;
	/// <summary>
	/// Switched on every frame in level 2 once isKeyCollectedL2 is set; null entries are skipped.
	/// </summary>
	public GameObject[] level2AfterKeyColActivations;
	
	public GameObject ObjectInstantiator;
	public GameObject helpGameObject;
	/// <summary>
	/// Once-per-load guards: the result panels can be triggered on many frames, and these keep ads
	/// and analytics to a single call until Start clears them.
	/// </summary>
	public static bool isGameOverAdsCall;
	public static bool isGameCompleteAdsCall;
	

	// program 3 starts
	public GameObject BombTimer;
	public GameObject[] bombs;
	public GameObject PlayerChildMine;
	public GameObject[] colorChangingGOs;
	public GameObject mission3CompleterGO;
	public static bool mission3CompleteBombStart;

	/// <summary>
	/// Enabled two seconds after Start in levels 3, 4 and 5 by AciveAfter2Secs; null entries are
	/// skipped.
	/// </summary>
	public GameObject[] ActiveAfter2Secs;
	public GameObject bombBeep;
	// program 3 ends
	
	// crosshair
	private GameObject CrossHairClone;

	// mission 5
	public GameObject mission5CompleterGO;

	// GA
	public GoogleAnalyticsV3 GA;
	public GameObject level5MC_GO;
	
	#region start and update methods	

	void Start()
	{ 
		isPlayerHealthEnded = false; 
		
		// Update dereferences FPSPlayer_script every frame, so FPSPlayerGO must carry an FPSPlayer
		// component.
		FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer>();  
		radarCamera 	= GameObject.Find("radar_camera");
		radarPoint 		= GameObject.Find("radar_point");
		radarOccluder 	= GameObject.Find("radar_occluder");
		radarParent 	= GameObject.Find("Radar");

		isMFailed 		= false;
		
		// Only the exact string "True" turns the gameplay music on; any other or missing value
		// leaves it as set in the scene.
		if (PlayerPrefs.GetString("MusicOn") == "True") 
		{
			gamePlayMusic.SetActive(true);
		}
		
		// level2
		isKeyCollectedL2		= false;
		isBriefcaseCollectedL2	= false;
		
		if(ObjectInstantiator)
		{
			ObjectInstantiator.SetActive(true);
		}

		// The help object appears only until "FirstTimeInstall" is written, which ShowMFpanel does
		// on the first failure.
		if(!PlayerPrefs.HasKey("FirstTimeInstall"))
		{
			Invoke("HelpGameObjectOn",2f);
		}

		isGameOverAdsCall = false;
		isGameCompleteAdsCall = false;

		mission3CompleteBombStart = false;
		isMCleared = false;

		// Invoke looks the method up by name, so this string must match AciveAfter2Secs exactly as
		// spelled.
		if(Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
		{
			Invoke("AciveAfter2Secs",2f);
		}
		// The level starts with the banner hidden, since pausing and the result panels show it.
		AdsManager.Instance.hideBanner();

		// GA
		if(Application.loadedLevelName == "Level1_TLC")
		{
			GA.LogScreen(new AppViewHitBuilder().SetScreenName("Level 1"));
		}
		
		if(Application.loadedLevelName == "Level2_TLC")
		{
			GA.LogScreen(new AppViewHitBuilder().SetScreenName("Level 2"));
		}

		if(Application.loadedLevelName == "Level3_TLC")
		{
			GA.LogScreen(new AppViewHitBuilder().SetScreenName("Level 3"));
		}

		if(Application.loadedLevelName == "Level4_TLC")
		{
			GA.LogScreen(new AppViewHitBuilder().SetScreenName("Level 4"));
		}

		if(Application.loadedLevelName == "Level5_TLC")
		{
			GA.LogScreen(new AppViewHitBuilder().SetScreenName("Level 5"));
		}
		// crosshair
		CrossHairClone = GameObject.Find("Crosshair(Clone)");
	}

	void AciveAfter2Secs()
	{
		for(int i=0; i<ActiveAfter2Secs.Length; i++)
		{
			if(ActiveAfter2Secs[i])
			{
				ActiveAfter2Secs[i].SetActive(true);
			}
		}
	}
	
	void Update()
	{
		// fillAmount is clamped to 0–1 by Image, so hit points above 1000 still show a full bar.
		healthBarFG.GetComponent<UnityEngine.UI.Image>().fillAmount = FPSPlayer_script.hitPoints/1000;

		// Runs on every frame while the flag stays true, so the HUD is hidden again and
		// ShowMFpanel is re-invoked each frame; the isGameOverAdsCall guard keeps its ads and
		// analytics to one call.
		if(isPlayerHealthEnded)
		{
			print("came here");
			FPSPlayer_script.crosshairEnabled = false;
			GamePlayBtnPanel.SetActive(false);	
			joystickGO.SetActive(false);
			ArrowHead.SetActive(false);
			
			if(radarParent)
			{
				radarParent.SetActive(false);
			}
			Invoke("ShowMFpanel",6f);			
			secondCrossHair.SetActive(false);
		}
		
		// Escape toggles pause only while the mission is neither failed nor cleared, so the pause
		// panel cannot cover a result panel.
		if(Input.GetKeyUp(KeyCode.Escape) && !isPlayerHealthEnded && !isMCleared)
		{
			clickSound();
			PauseToggle();
		}
			
		// Level 1 is won when the player is within 5 units of finalDestination with
		// OpenPrisonerDoor.RefugeesFree set and the prisoner is within 7 units; the hint shows
		// while only the first part holds.
		if(Application.loadedLevelName == "Level1_TLC")
		{
			if(Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<5 && OpenPrisonerDoor.RefugeesFree)
			{
				if(HintForPlayerMissionCompletion)
				{
					HintForPlayerMissionCompletion.SetActive(true);
				}
				// Re-invoked on each frame the condition holds; ShowMClearedPanel sets isMCleared,
				// which then blocks pausing.
				if(Vector3.Distance(prisoner.transform.position,finalDestination.transform.position)<7)
				{
					Invoke("ShowMClearedPanel",2f);
				}
			}
			else
			{
				if(HintForPlayerMissionCompletion)
				{
					HintForPlayerMissionCompletion.SetActive(false);
				}
			}
		}

		if(Application.loadedLevelName == "Level2_TLC")
		{
			if(isKeyCollectedL2)
			{
				for(int i=0; i<level2AfterKeyColActivations.Length; i++)
				{
					if(level2AfterKeyColActivations[i])
					{
						level2AfterKeyColActivations[i].SetActive(true);	
					}
				}
			}
			
			// Level 2 is won by reaching within 5 units of finalDestination after
			// isBriefcaseCollectedL2 is set.
			if(isBriefcaseCollectedL2)
			{
				if(Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<5)
				{
					print("mission completed");
					Invoke("ShowMClearedPanel",2f);
				}
			}
		}

		
		if(Application.loadedLevelName == "Level3_TLC")
		{
			// The countdown runs only while BombTimer is active; reaching within 3 units of
			// finalDestination hides BombTimer and so stops the countdown.
			if(BombTimer.activeInHierarchy)
			{
				bomberTimer = bomberTimer - Time.deltaTime;
				
				// Checked every frame once below 1: the bombs are switched on and blackened, then
				// either the player is close enough to finish or PlayerChildMine is shown and 1000
				// damage is sent to the player.
				if(bomberTimer<1)
				{
					if(bombBeep)
					{
						bombBeep.SetActive(false);
					}
					for(int i=0; i<bombs.Length; i++)
					{
						if(bombs[i])
						{
							bombs[i].SetActive(true);
						}					
						
						// colorChangingGOs uses the bombs index, so it needs at least as many
						// entries as bombs.
						if(colorChangingGOs[i])
						{
							colorChangingGOs[i].renderer.material.color = new Color(0,0,0,1);
						}
					}
					
					if(Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3)
					{
						mission3CompleterGO.SetActive(true);
					}
					else
					{
						PlayerChildMine.SetActive(true);
						FPSPlayerGO.SendMessage("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
					}
				}

				
				// Pads single digits: 10.4 shows "00:10", while 7.6 truncates to 7 and shows
				// "00:07".
				if(bomberTimer>10)
				{
					if(bomberTimer>0)
					{
						BombTimer.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "00:"+(int)bomberTimer;
					}							
				}
				else
				{
					if(bomberTimer>0)
					{
						BombTimer.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "00:0"+(int)bomberTimer;
					}	
				}
				if(Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3)
				{
					GamePlayBtnPanel.SetActive(false);
					mission3CompleterGO.SetActive(true);
					BombTimer.SetActive(false);
				}
			}
			
			// mission3CompleteBombStart is a static flag this class only clears; when it and
			// mission3CompleterGO are both on, the bombs are switched on and blackened as in the
			// timeout case.
			if(mission3CompleterGO.activeInHierarchy && mission3CompleteBombStart)
			{
				for(int i=0; i<bombs.Length; i++)
				{
					if(bombs[i])
					{
						bombs[i].SetActive(true);
					}					
					
					if(colorChangingGOs[i])
					{
						colorChangingGOs[i].renderer.material.color = new Color(0,0,0,1);
					}
				}
			}
			// In level 3, isMCleared set here or by another script brings up the cleared panel
			// directly, on every frame while set.
			if(isMCleared)
			{
				ShowMClearedPanel();
			}
			if(isMFailed)
			{
				bombBeep.SetActive(false);
			}
		}
		// program 3 ends
		

		if(Application.loadedLevelName == "Level4_TLC")
		{
			// Deactivating finalDestination makes the activeInHierarchy test fail from then on, so
			// the level 4 win fires once.
			if(Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position) < 2 
		   		&& !isPlayerHealthEnded && finalDestination.gameObject.activeInHierarchy)
			{
				finalDestination.SetActive(false);
				isMCleared = true;
				Invoke("ShowMClearedPanel",1f);
			}
		}

		if(Application.loadedLevelName == "Level5_TLC")
		{
			if(Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position) < 2 
		   		&& !isPlayerHealthEnded && finalDestination.gameObject.activeInHierarchy)
			{
				// Level 5 ends by switching on mission5CompleterGO rather than the cleared panel;
				// finalDestination is disabled so this fires once.
				finalDestination.SetActive(false);
				mission5CompleterGO.SetActive(true);
			}
		}
		// Weapon slots 1 and 8 blank the ammo text; any other currentWeapon indexes weaponOrder
		// and needs a WeaponBehavior there. Example: 12 bullets left of 60 ammo shows "12/60".
		if(playerWeapons.currentWeapon != 1 && playerWeapons.currentWeapon!= 8)
		{
			wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
			
			txt_ammo.text = wb.bulletsLeft +"/"+ wb.ammo;
		}
		else
		{
			txt_ammo.text = string.Empty;
		}
	}
	#endregion
	
	#region method calls from UI panels
	
	/// <summary>
	/// Swaps which of the sit and stand buttons is visible; StandClicked does the reverse.
	/// </summary>
	public void SitClicked()
	{
		sitBtnGO.SetActive(false);
		standBtnGO.SetActive(true);
	}
	
	public void StandClicked()
	{
		standBtnGO.SetActive(false);
		sitBtnGO.SetActive(true);
	}

	/// <summary>
	/// Flips isPaused and mirrors it onto the HUD: the pause panel shows, while the gameplay
	/// buttons, joystick, distance text, radar and arrow hide; timeScale 0 then freezes scaled time
	/// until the next toggle.
	/// </summary>
	public void PauseToggle()
	{
		if(Application.loadedLevelName != "Level5_TLC")
		{
			isPaused = !isPaused;
			pausedPanel.SetActive(isPaused);
			GamePlayBtnPanel.SetActive(!isPaused);	
			joystickGO.SetActive(!isPaused);
			distanceText.SetActive(!isPaused);
			if(radarParent)
			{
				radarParent.SetActive(!isPaused);
			}
			ArrowHead.SetActive(!isPaused);	

			if(isPaused)
			{
				// Ads show only when "AdsFree" is exactly "False".
				if(PlayerPrefs.GetString("AdsFree")=="False")
				{
					AdsManager.Instance.showBanner();
					AdsManager.Instance.ShowInterstitail();
				}
				Time.timeScale = 0;
				
			}
			else
			{
				Time.timeScale = 1;
				AdsManager.Instance.hideBanner();
			}
			clickSound();

			// GA event
			if(isPaused)
			{
				if(Application.loadedLevelName == "Level1_TLC")
				{
					GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission1Paused").SetEventValue(3));
				}
				
				if(Application.loadedLevelName == "Level2_TLC")
				{
					GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission2Paused").SetEventValue(3));
				}
				
				if(Application.loadedLevelName == "Level3_TLC")
				{
					GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission3Paused").SetEventValue(3));
				}
				if(Application.loadedLevelName == "Level4_TLC")
				{
					GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission4Paused").SetEventValue(3));
				}
				if(Application.loadedLevelName == "Level5_TLC")
				{
					GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission5Paused").SetEventValue(3));
				}
			}
		}
		else
		{
			// In level 5, pausing is refused while level5MC_GO is active; otherwise the steps
			// match the branch above.
			if(!level5MC_GO.activeInHierarchy)
			{
				isPaused = !isPaused;
				pausedPanel.SetActive(isPaused);
				GamePlayBtnPanel.SetActive(!isPaused);	
				joystickGO.SetActive(!isPaused);
				distanceText.SetActive(!isPaused);
				if(radarParent)
				{
					radarParent.SetActive(!isPaused);
				}
				ArrowHead.SetActive(!isPaused);	
				
				if(isPaused)
				{
					if(PlayerPrefs.GetString("AdsFree")=="False")
					{
						AdsManager.Instance.showBanner();
						AdsManager.Instance.ShowInterstitail();
					}
					Time.timeScale = 0;
				}
				else
				{
					Time.timeScale = 1;
					AdsManager.Instance.hideBanner();
				}
				clickSound();
				if(isPaused)
				{
					if(Application.loadedLevelName == "Level1_TLC")
					{
						GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission1Paused").SetEventValue(3));
					}
					
					if(Application.loadedLevelName == "Level2_TLC")
					{
						GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission2Paused").SetEventValue(3));
					}
					
					if(Application.loadedLevelName == "Level3_TLC")
					{
						GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission3Paused").SetEventValue(3));
					}
					if(Application.loadedLevelName == "Level4_TLC")
					{
						GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission4Paused").SetEventValue(3));
					}
					if(Application.loadedLevelName == "Level5_TLC")
					{
						GA.LogEvent(new EventHitBuilder().SetEventCategory("GameStopped").SetEventAction("Paused").SetEventLabel("Mission5Paused").SetEventValue(3));
					}
				}
			}
		}
		
	}
	
	public void RestartClicked()
	{	
		clickSound();
		// timeScale outlives the scene load, so a pause is ended here.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void MainMenuClicked()
	{	
		clickSound();
		// A pause leaves timeScale at 0, so it is reset before the level selection scene loads.
		Time.timeScale = 1;
		Application.LoadLevel("LevelSelectionMapNew");
	}
	
	/// <summary>
	/// Advances Level1 through Level4 to the next scene; Level5 and other scenes load nothing.
	/// </summary>
	public void NextClicked()
	{	
		if(Application.loadedLevelName == "Level1_TLC")
		{
			Application.LoadLevel("Level2_TLC");
		}
		if(Application.loadedLevelName == "Level2_TLC")
		{
			Application.LoadLevel("Level3_TLC");
		}
		if(Application.loadedLevelName == "Level3_TLC")
		{
			Application.LoadLevel("Level4_TLC");
		}
		if(Application.loadedLevelName == "Level4_TLC")
		{
			Application.LoadLevel("Level5_TLC");
		}
	}
	
	//mission failed - panel activation
	void ShowMFpanel()
	{
		// Shows the failed panel, hides the cleared panel, distance text and typing sound, and
		// enables the player's AudioSource.
		isMFailed		= true;
		missionFailedPanel.SetActive(isMFailed);
		missionClearPanel.SetActive(!isMFailed);
		distanceText.SetActive(!isMFailed);
		typingSoundGO.SetActive(!isMFailed);
		FPSPlayerGO.audio.enabled = isMFailed;

		// Writing this key stops later Start calls scheduling HelpGameObjectOn.
		if(!PlayerPrefs.HasKey("FirstTimeInstall"))
		{
			PlayerPrefs.SetString("FirstTimeInstall","False");
		}
		if(!isGameOverAdsCall)
		{
			isGameOverAdsCall = true;

			if(PlayerPrefs.GetString("AdsFree")=="False")
			{
				AdsManager.Instance.showBanner();
				AdsManager.Instance.ShowInterstitail();
			}

			// GA event
			if(Application.loadedLevelName == "Level1_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionFailed").SetEventLabel("Mission1Failed").SetEventValue(2));
			}
			
			if(Application.loadedLevelName == "Level2_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionFailed").SetEventLabel("Mission2Failed").SetEventValue(2));
			}
			
			if(Application.loadedLevelName == "Level3_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionFailed").SetEventLabel("Mission3Failed").SetEventValue(2));
			}
			if(Application.loadedLevelName == "Level4_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionFailed").SetEventLabel("Mission4Failed").SetEventValue(2));
			}
			if(Application.loadedLevelName == "Level5_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionFailed").SetEventLabel("Mission5Failed").SetEventValue(2));
			}
		}
	}	
	
	/// <summary>
	/// Sets isMCleared first because every toggle below is driven from it; also disables the
	/// player's InputControl so the player stops taking input under the panel.
	/// </summary>
	void ShowMClearedPanel()
	{
		isMCleared = true;
		if(HintForPlayerMissionCompletion)
		{
			HintForPlayerMissionCompletion.SetActive(false);
		}

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			// The completion sound's AudioSource is enabled only when "SoundOn" is exactly "True".
			missionCompleteSound.audio.enabled = isMCleared;
		}
		joystickGO.SetActive(!isMCleared);
		
		missionClearPanel.SetActive(isMCleared);
		GamePlayBtnPanel.SetActive(!isMCleared);
		missionFailedPanel.SetActive(!isMCleared);
		distanceText.SetActive(!isMCleared);
		ArrowHead.SetActive(!isMCleared);
		
		FPSPlayerGO.GetComponent<InputControl>().enabled = false;
		
		if(radarParent)
		{
			radarParent.SetActive(!isMCleared);
		}
		
		secondCrossHair.SetActive(!isMCleared);
				
		gamePlayMusic.audio.volume = 0.7f;
		FPSPlayer_script.crosshairEnabled = false;

		if(!isGameCompleteAdsCall)
		{
			isGameCompleteAdsCall = true;

			// A zero-delay Invoke runs ShowMissionCompleteADs on a later update rather than inside
			// this call.
			Invoke("ShowMissionCompleteADs",0);

			// GA event
			if(Application.loadedLevelName == "Level1_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionUnlocked").SetEventLabel("Mission1Completed").SetEventValue(1));
			}

			if(Application.loadedLevelName == "Level2_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionUnlocked").SetEventLabel("Mission2Completed").SetEventValue(1));
			}

			if(Application.loadedLevelName == "Level3_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionUnlocked").SetEventLabel("Mission3Completed").SetEventValue(1));
			}
			if(Application.loadedLevelName == "Level4_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionUnlocked").SetEventLabel("Mission4Completed").SetEventValue(1));
			}
			if(Application.loadedLevelName == "Level5_TLC")
			{
				GA.LogEvent(new EventHitBuilder().SetEventCategory("Achievement").SetEventAction("MissionUnlocked").SetEventLabel("Mission5Completed").SetEventValue(1));
			}
		}	

		// Mission clear handling
		if(Application.loadedLevelName == "Level1_TLC")
		{
			// Persists which of levels 1 to 4 was cleared as "true" under levelNClear; level 5
			// stores no key.
			PlayerPrefs.SetString("level1Clear","true");
		}
		if(Application.loadedLevelName == "Level2_TLC")
		{
			PlayerPrefs.SetString("level2Clear","true");
		}
		if(Application.loadedLevelName == "Level3_TLC")
		{
			PlayerPrefs.SetString("level3Clear","true");
		}
		if(Application.loadedLevelName == "Level4_TLC")
		{
			PlayerPrefs.SetString("level4Clear","true");
		}
	}
	
	public void RadarClicked()
	{
		isRadarFullScreen =!isRadarFullScreen;
	}	
	
	public void clickSound()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			// PlayOneShot on this object's AudioSource at volume scale 2 lets quick repeated
			// clicks overlap instead of cutting each other off.
			audio.PlayOneShot(btnClickSound, 2);	
		}
		
	}
	#endregion

	void HelpGameObjectOn()
	{
		if(helpGameObject)
		{
			helpGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Uses the same "AdsFree" gate as PauseToggle and ShowMFpanel.
	/// </summary>
	void ShowMissionCompleteADs()
	{
		if(PlayerPrefs.GetString("AdsFree")=="False")
		{
			AdsManager.Instance.showBanner();
			AdsManager.Instance.ShowInterstitail();
		}
	}
}
