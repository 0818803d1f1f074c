/*
 * Runs the mission flow for one gameplay scene. Start picks the VR or non-VR player, weapons and
 * guide arrow from ControlsSelectionGameplay.Static and resets the static mission flags, which
 * otherwise keep their values across scene loads. Each frame, Update draws health and ammo and
 * refills health from saved kits. For the Level_TLC scenes it also watches the kill count and the
 * player's distance to the exit. Death and mission clear reach ShowMFpanel and ShowMClearedPanel
 * through delayed Invoke calls, which swap panels, show ads on Android and write analytics and
 * clear flags. The pause, restart, menu and level buttons call the public methods, and scenes load
 * through Application.LoadLevel or LoadLevelAsync.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class MissionManager : MonoBehaviour {
    /// <summary>
    /// Static, so it outlives scene loads; Start sets it false. While it is true, Update hides the
    /// controls and radar every frame and queues the failed panel.
    /// </summary>
    public static bool isPlayerHealthEnded;
    GameObject FPSPlayerGO;
    FPSPlayer FPSPlayer_script;
    public GameObject GamePlayBtnPanel;
    public GameObject pausedPanel;
    public GameObject missionFailedPanel;
    public GameObject missionFailedPanel_VR;
    public GameObject missionClearPanel;
    public GameObject missionClearPanel_VR;

    public GameObject sitBtnGO;
    public GameObject standBtnGO;
    public GameObject ChangeWeaponBtnGO;
    public GameObject healthBarBG;
    public GameObject healthBarFG;
    public GameObject shieldBarBG;
    public GameObject shieldBarFG;

    /// <summary>
    /// Changed only by PauseToggle. Its value drives pausedPanel, the HUD objects and
    /// Time.timeScale together.
    /// </summary>
    bool isPaused;

    /// <summary>
    /// Static like the other mission flags and cleared in Start. While either is set, Update
    /// ignores Escape for pausing.
    /// </summary>
    public static bool isMFailed;
    public static bool isMCleared;


    public GameObject distanceText;
    public GameObject distanceText_VR;
    [HideInInspector] public GameObject ArrowHead;
    public GameObject joystickGO;
    public GameObject prisoner;
    public GameObject finalDestination;

    //Weapon Behaviour
    public PlayerWeapons playerWeapons; // playerweapons script on player, for weapon info
    WeaponBehavior wb; //wb - component attached with weapon to control values : bullet
    public Text txt_ammo;


    //non vr
    GameObject radarPoint;
    GameObject radarOccluder;
    public GameObject radarParent;

    //vr
    public GameObject radarParentL_Vr;
    public GameObject radarParentR_Vr;

    public Vector2 ViewPortXY; //position
    public Vector2 ViewPortWH; // height_width

    bool isRadarFullScreen = false;


    public GameObject secondCrossHair;

    public GameObject HintForPlayerMissionCompletion;
     public GameObject HintForPlayerMissionCompletion_VR ;

    public AudioClip btnClickSound;
    public GameObject missionCompleteMusic;
    public GameObject missionCompleteSound;
    public GameObject gamePlayMusic;

    //Level 2 Stuff
    public GameObject typingSoundGO;
    public static bool isKeyCollectedL2;
    public static bool isBriefcaseCollectedL2;
    public GameObject[] level2AfterKeyColActivations;
    public GameObject ObjectInstantiator;

    public GameObject helpGameObject;
    //********* Ads Stuff


    public static bool isGameOverAdsCall = false;

    public static bool isGameCompleteAdsCall = false;


    //Level 3 Stuff*****************
    public GameObject BombTimer;
    public GameObject[] bombs;
    public GameObject PlayerChildMine;
    public GameObject[] colorChangingGOs;

    public GameObject mission3CompleterGO;

    public static bool mission3CompleteBombStart = false;

    public GameObject[] ActiveAfter2Secs;

    public GameObject bombBeep;

    GameObject CrossHairClone;

    //Level 5 Stuff
    public GameObject mission5CompleterGO;
	public GameObject level5MC_GO;
    public static bool areaCleared;
    /// <summary>
    /// A public per-scene count that each Level_TLC block in Update compares for equality with
    /// enemyKillCounter.
    /// </summary>
    public int totalEnemies;
    /// <summary>
    /// Static and set to 0 in Start, so kills made in an earlier scene do not count toward this
    /// one.
    /// </summary>
    public static int enemyKillCounter;
    public GameObject PlayerWeapons;

    public GameObject FollowSoundGO;
    public GameObject StampSoundGO;

	//Loading Var
    AsyncOperation asyncLoad = null;

    public GameObject loadingRotator;
    public GameObject RewardedVideoDialogueGO;
    public float bomberTimer = 11;
    void Start() {
        // Static fields keep their values after a scene load, so each static flag that Update and
        // the panel methods read is reset here before the first Update.
        enemyKillCounter = 0;
        areaCleared = false;

        distanceText.SetActive(false);
        // In VR the player, arrow and weapon list come from the VR set in
        // ControlsSelectionGameplay.Static, otherwise from the non-VR set. FPSPlayer_script and
        // playerWeapons, used every frame, depend on this choice.
        if (VR_nonVRSelector.isVR_Control)
        {
            ArrowHead = ControlsSelectionGameplay.Static.vrArrowHead;
            FPSPlayerGO = ControlsSelectionGameplay.Static.Vr_FPSPlayerGO;
            playerWeapons = ControlsSelectionGameplay.Static.Vr_playerWeapon.GetComponent<PlayerWeapons>();
        }
        else {

            FPSPlayerGO = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
            ArrowHead = ControlsSelectionGameplay.Static.non_vr_ArrowHead;
            playerWeapons = ControlsSelectionGameplay.Static.Non_VR_playerWeapon.GetComponent<PlayerWeapons>();
        }


        if(Application.loadedLevelName != "Level_TLC_1"){
             Invoke("PlayerWeaponsActivate",2);
        }

        ArrowHead.SetActive(false);
        isPlayerHealthEnded = false;
        FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer>();
        radarPoint = GameObject.Find("radar_point");
        radarOccluder = GameObject.Find("radar_occluder");
        isMFailed = false;
        if (PlayerPrefs.GetString("MusicOn") == "True") {
            gamePlayMusic.SetActive(true);
        }
        isKeyCollectedL2 = false;
        isBriefcaseCollectedL2 = false;
        if (ObjectInstantiator)
        {
            ObjectInstantiator.SetActive(true);
        }
        // ShowMFpanel writes this key, so the help object appears at every scene start until the
        // player has failed a mission once.
        if (!PlayerPrefs.HasKey("FirstTimeInstall"))
        {
            Invoke("HelpGameObjectOn", 0f);
        }

        isGameOverAdsCall = false;
        isGameCompleteAdsCall = false;
        mission3CompleteBombStart = false;
        isMCleared = false;
        // Android builds that are not ads-free start with the banner hidden. PauseToggle,
        // ShowMFpanel and ShowMissionCompleteADs show it again.
        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
            AdsManager.Instance.hideBanner();
        }
        CrossHairClone = GameObject.Find("Crosshair(Clone)");

        // With a gamepad, each non-null entry of OfftheseThings is turned off; null entries are
        // skipped.
        if(InputControl.PlayWithGamepad)
        {
            for(int i=0;i<OfftheseThings.Length;i++)
            {
                if(OfftheseThings[i])
                {
                    OfftheseThings[i].SetActive(false);
                }
            }
        }

			       


    }
	/// <summary>
	/// Turns saved health kits from PlayerPrefs into hit points, capped at the same 1000 maximum
	/// the health bar uses.
	/// </summary>
	public void healthInjectionAutoRefill()
	{
        print("healthInjectionAutoRefill");

            // Update calls this only at 200 points or less, so this test always passes from there
            // and can only stop other callers.
            if (FPSPlayer_script.hitPoints < 900)
			{
            // With 9 kits or fewer, every kit is spent at 100 points each. Example: 150 points and
            // 4 kits give 550 points and 0 kits. With 0 kits nothing changes, and because health
            // stays low, Update calls again on the next frame.
            if (PlayerPrefs.GetInt("TotalHealthKits") <= 9)
            {

                FPSPlayer_script.hitPoints = FPSPlayer_script.hitPoints + (PlayerPrefs.GetInt("TotalHealthKits") * 100);
                print("FPSPlayer_script.hitPoints   : " + FPSPlayer_script.hitPoints);
                if (FPSPlayer_script.hitPoints > 1000)
                    FPSPlayer_script.hitPoints = 1000;
                PlayerPrefs.SetInt("TotalHealthKits", 0);



            }
            else {

                // With 10 or more kits, nine are spent for a flat 900 points, then capped.
                // Example: 200 points and 12 kits give 1100, which is cut to 1000, and 3 kits are
                // left.
                FPSPlayer_script.hitPoints = FPSPlayer_script.hitPoints + 900;
                if (FPSPlayer_script.hitPoints > 1000)
                    FPSPlayer_script.hitPoints = 1000;
                PlayerPrefs.SetInt("TotalHealthKits", PlayerPrefs.GetInt("TotalHealthKits") - 9);
                print("FPSPlayer_s   : " + FPSPlayer_script.hitPoints);


            }
        }
	}
	void PlayerWeaponsActivate()
	{
    }

    /// <summary>
    /// Turns on each non-null entry of ActiveAfter2Secs and skips nulls.
    /// </summary>
    void AciveAfter2Secs()
    {
        for (int i = 0; i < ActiveAfter2Secs.Length;i++)
        {
            if (ActiveAfter2Secs[i])
            {
                ActiveAfter2Secs[i].SetActive(true);
            }
        }
        
    }
    public void SensitivitySetting()
    {
        sensitivityGO.SetActive(true);
        

    }
    public GameObject sensitivityGO;

    /// <summary>
    /// Hides the pause panel while the pause sensitivity panel is open. Update ignores Escape while
    /// that panel is active, so Escape cannot toggle the pause underneath it.
    /// </summary>
    public void PauseSensitivitySetting()
    {
        PauseSensitivitySettingGO.SetActive(true);
        pausedPanel.SetActive(false);
        

    }
    public GameObject PauseSensitivitySettingGO;

	public GameObject[] OfftheseThings;

	public Text txtHealthKitsRemaining;


	// Update is called once per Frame
	void Update () {


		// The fill is a fraction of the 1000 maximum that the refill code caps to. Example: 450
		// hit points gives a fill of 0.45.
		healthBarFG.GetComponent<Image>().fillAmount = (FPSPlayer_script.hitPoints / 1000);
		// Shows the kit count straight from PlayerPrefs, so a refill appears on the same frame.
		txtHealthKitsRemaining.text = "" + PlayerPrefs.GetInt ("TotalHealthKits");


		// The auto refill fires at 200 points or less, 20% of the 1000 cap, and keeps firing every
		// frame that health stays at or below that mark.
		if (FPSPlayer_script.hitPoints <= 200) {
			print ("health Less than 20");
			healthInjectionAutoRefill ();

		}

        // After death the crosshair, buttons, joystick, arrow and radar are hidden. The VR right
        // radar has no null check, unlike the left one.
        if (isPlayerHealthEnded)
        {
            FPSPlayer_script.crosshairEnabled = false;
            GamePlayBtnPanel.SetActive(false);
            joystickGO.SetActive(false);

            ArrowHead.SetActive(false);
            if (VR_nonVRSelector.isVR_Control)
            {
                if(radarParentL_Vr)
                radarParentL_Vr.SetActive(false);
                radarParentR_Vr.SetActive(false);
            }
            else
            {
                if(radarParent)
                radarParent.SetActive(false);
            }
            // This branch runs every frame while health is ended, so a new Invoke is queued each
            // frame. ShowMFpanel must therefore stand being called many times. The
            // isGameOverAdsCall flag keeps ads, the VR restart and the fail event to one call.
            Invoke("ShowMFpanel", 2f);
            secondCrossHair.SetActive(false);
        }
            // Escape pauses or resumes only while the player is alive, the mission is not cleared
            // and the pause sensitivity panel is closed.
            if (Input.GetKeyUp(KeyCode.Escape))
			{
                if (!isPlayerHealthEnded && !isMCleared)
                {
                    if (!PauseSensitivitySettingGO.activeInHierarchy)
                    {

                        clickSound();
                        PauseToggle();
                    }
                }
            }
        

        // areaCleared becomes true only on an exact match with totalEnemies. Once set, it stays
        // true until the next Start, even if the counter changes again. While it is true, the
        // hint, distance text and arrow lead the player to finalDestination.
        if(Application.loadedLevelName == "Level_TLC_1")
        {
            if(enemyKillCounter == totalEnemies)
            {
                areaCleared = true;
			}
            if(areaCleared)
            {
				
                if(VR_nonVRSelector.isVR_Control)
                {
                    if(HintForPlayerMissionCompletion_VR)
                    HintForPlayerMissionCompletion_VR.SetActive(true);
				}
                else {
                    if(HintForPlayerMissionCompletion)
                    HintForPlayerMissionCompletion.SetActive(true);
					distanceText.SetActive(true);
				}

                ArrowHead.SetActive(true);
                // Queued every frame while cleared. TurnOnFollowSound only activates an object, so
                // repeated calls do not stack sounds.
                Invoke("TurnOnFollowSound", 1f);
                // Within 3 units of the exit, the clear panel is queued every frame the player
                // stays there. ShowMClearedPanel relies on isGameCompleteAdsCall so the ad or
                // next-level step and the completion event run once.
                if (Vector3.Distance(FPSPlayerGO.transform.position, finalDestination.transform.position) < 3f)
                {
                    Invoke("ShowMClearedPanel", 1f);
                }
            }
            else
            {
                if(HintForPlayerMissionCompletion)
                HintForPlayerMissionCompletion.SetActive(false);
            }
        }
        // Same flow as the Level_TLC_1 block: the hint depends on VR mode, and the distance text
        // is shown only for non-VR.
        if (Application.loadedLevelName == "Level_TLC_2")
        {
            if (enemyKillCounter == totalEnemies)
            {
                areaCleared = true;
            }
            if (areaCleared)
            {
                if (VR_nonVRSelector.isVR_Control)
                {
                    if (HintForPlayerMissionCompletion_VR)
                        HintForPlayerMissionCompletion_VR.SetActive(true);
                }
                else
                {
                    if (HintForPlayerMissionCompletion)
                        HintForPlayerMissionCompletion.SetActive(true);

                    distanceText.SetActive(true);
                }
                ArrowHead.SetActive(true);
                Invoke("TurnOnFollowSound", 1f);
                if (Vector3.Distance(FPSPlayerGO.transform.position, finalDestination.transform.position) < 3f)
                {
                    Invoke("ShowMClearedPanel", 1f);
                }
            }
            else
            {
                if (HintForPlayerMissionCompletion)
                    HintForPlayerMissionCompletion.SetActive(false);
            }
        }
        // Level_TLC_3 to Level_TLC_5 show the distance text and arrow in both modes, but these
        // blocks never show the completion hint.
        if (Application.loadedLevelName == "Level_TLC_3")
        {
            if (enemyKillCounter == totalEnemies)
            {
                areaCleared = true;
            }
            if (areaCleared)
            {
                distanceText.SetActive(true);
                ArrowHead.SetActive(true);
                Invoke("TurnOnFollowSound", 1f);
                if (Vector3.Distance(FPSPlayerGO.transform.position, finalDestination.transform.position) < 3f)
                {
                    Invoke("ShowMClearedPanel", 1f);
                }
            }
            else
            {
                if (HintForPlayerMissionCompletion)
                    HintForPlayerMissionCompletion.SetActive(false);
            }
        }
        if (Application.loadedLevelName == "Level_TLC_4")
        {
            if (enemyKillCounter == totalEnemies)
            {
                areaCleared = true;
            }
            if (areaCleared)
            {
                distanceText.SetActive(true);
                ArrowHead.SetActive(true);
                Invoke("TurnOnFollowSound", 1f);
                if (Vector3.Distance(FPSPlayerGO.transform.position, finalDestination.transform.position) < 3f)
                {
                    Invoke("ShowMClearedPanel", 1f);
                }
            }
            else
            {
                if (HintForPlayerMissionCompletion)
                    HintForPlayerMissionCompletion.SetActive(false);
            }
        }
        if (Application.loadedLevelName == "Level_TLC_5")
        {
            if (enemyKillCounter == totalEnemies)
            {
                areaCleared = true;
            }
            if (areaCleared)
            {
                distanceText.SetActive(true);
                ArrowHead.SetActive(true);
                Invoke("TurnOnFollowSound", 1f);
                if (Vector3.Distance(FPSPlayerGO.transform.position, finalDestination.transform.position) < 3f)
                {
                    Invoke("ShowMClearedPanel", 1f);
                }
            }
            else
            {
                if (HintForPlayerMissionCompletion)
                    HintForPlayerMissionCompletion.SetActive(false);
            }
        }
        //updating the weapon details over UI
        if (playerWeapons.currentWeapon != 1 && playerWeapons.currentWeapon != 8)
            {
                wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
                txt_ammo.text = (wb.bulletsLeft + "/" + wb.ammo);
            }
            else
                txt_ammo.text = "";
	}

	/// <summary>
	/// The sit and stand buttons swap, so one of the two is visible at a time.
	/// </summary>
	public void SitClicked()
	{
		sitBtnGO.SetActive (false);
		standBtnGO.SetActive (true);

	}
	public void StandClicked()
	{
		standBtnGO.SetActive (false);
		sitBtnGO.SetActive (true);

	}

    /// <summary>
    /// Outside Level5_TLC every call toggles the pause. In Level5_TLC the toggle happens only while
    /// level5MC_GO is inactive. Both branches then run the same steps.
    /// </summary>
    public void PauseToggle()
    {
        if (Application.loadedLevelName != "Level5_TLC")
        {
            print("Here!");
            isPaused = !isPaused;
            pausedPanel.SetActive(isPaused);
            if (areaCleared)
            {
                // The distance text and arrow are touched only after the area is cleared, because
                // before that they are meant to stay hidden.
                distanceText.SetActive(!isPaused);
                ArrowHead.SetActive(!isPaused);
            }
            if (VR_nonVRSelector.isVR_Control)
            {
                if(radarParentL_Vr)
                radarParentL_Vr.SetActive(!isPaused);
                radarParentR_Vr.SetActive(!isPaused);
            }
            else
            {
                if(radarParent)
                radarParent.SetActive(!isPaused);
                GamePlayBtnPanel.SetActive(!isPaused);
                joystickGO.SetActive(!isPaused);
            }

            if (isPaused)
            {
                if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
                {
                    AdsManager.Instance.showBanner();
                    AdsManager.Instance.ShowInterstitail();
                }
                // A timeScale of 0 also stalls the Invoke calls that Update queues, since Invoke
                // delays run on scaled time; they resume when timeScale returns to 1.
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
                if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
                {
                    AdsManager.Instance.hideBanner();
                }
            }
            clickSound();
        }
        else if(!level5MC_GO.activeInHierarchy)
        {
            // Same steps as the branch above, without the debug print.
            isPaused = !isPaused;
            pausedPanel.SetActive(isPaused);
            if (areaCleared)
            {
                distanceText.SetActive(!isPaused);
                ArrowHead.SetActive(!isPaused);
            }
            if (VR_nonVRSelector.isVR_Control)
            {
                if (radarParentL_Vr)
                    radarParentL_Vr.SetActive(!isPaused);
                radarParentR_Vr.SetActive(!isPaused);
            }
            else
            {
                if (radarParent)
                    radarParent.SetActive(!isPaused);
                GamePlayBtnPanel.SetActive(!isPaused);
                joystickGO.SetActive(!isPaused);
            }

            if (isPaused)
            {
                if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
                {
                    AdsManager.Instance.showBanner();
                    AdsManager.Instance.ShowInterstitail();
                }
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
                if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
                {
                    AdsManager.Instance.hideBanner();
                }
            }
            clickSound();
        }
        // In VR, the EventSystem's standalone and touch modules are on while paused and the VR
        // module is on while playing. This runs even when the Level5_TLC case leaves isPaused
        // unchanged, so it then just applies the current state again.
        if (VR_nonVRSelector.isVR_Control)
        {
            GameObject.Find("EventSystem").GetComponent<StandaloneInputModule>().enabled = isPaused;
            GameObject.Find("EventSystem").GetComponent<TouchInputModule>().enabled = isPaused;
            if (GameObject.Find("EventSystem").GetComponent<VRInputModule>())
                GameObject.Find("EventSystem").GetComponent<VRInputModule>().enabled = !isPaused;
          
        }
    }
    public void RestartClicked()
    {
        clickSound();
        // timeScale outlives the scene load, so a pause is ended here.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
        {
            AdsManager.Instance.hideBanner();
        }
    }

    public void MainMenuClicked()
    {
        clickSound();
        // Unpauses before loading the level selection scene, for the same reason as in
        // RestartClicked.
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelectionMapNew");
        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
        {
            AdsManager.Instance.hideBanner();
        }
    }
    /// <summary>
    /// asyncLoad guards against starting a second asynchronous load while one is running.
    /// Level_TLC_5 has no next level here.
    /// </summary>
    public void NextClicked()
    {
        // LoadLevel makes asyncLoad non-null, so the checks after a matching branch fail and only
        // one load starts per call. The banner is hidden whether or not a load started.
        if (Application.loadedLevelName == "Level_TLC_1" && asyncLoad ==null)
        {
			clickSound();
			loadingRotator.SetActive (true);
			LoadLevel ("Level_TLC_2");
        }
        if (Application.loadedLevelName == "Level_TLC_2" && asyncLoad ==null)
        {
            clickSound();
			loadingRotator.SetActive (true);
			LoadLevel("Level1_TLC");
        }
        if (Application.loadedLevelName == "Level_TLC_3" && asyncLoad ==null)
        {
			clickSound();
			loadingRotator.SetActive (true);
			LoadLevel("Level_TLC_4");
        }
        if (Application.loadedLevelName == "Level_TLC_4" && asyncLoad ==null)
        {
			clickSound();
			loadingRotator.SetActive (true);
			LoadLevel("Level_TLC_5");
        }
        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
        {
            AdsManager.Instance.hideBanner();
        }
    }
    /// <summary>
    /// Can run once per frame after death, so only the first call shows ads, schedules the VR
    /// restart or sends the fail event.
    /// </summary>
    void ShowMFpanel()
    {
        // Turns on the failed panel for the current mode and turns off the non-VR clear panel.
        isMFailed = true;
        if (VR_nonVRSelector.isVR_Control)
        {
            missionFailedPanel_VR.SetActive(isMFailed);
        }
        else {
            missionFailedPanel.SetActive(isMFailed);
        }
        missionClearPanel.SetActive(!isMFailed);
        if (areaCleared)
        {
            distanceText.SetActive(!isMFailed);
            ArrowHead.SetActive(false);
        }
        // Turns off the typing sound and turns on the player's AudioSource while the failed panel
        // shows.
        typingSoundGO.SetActive(!isMFailed);
        FPSPlayerGO.GetComponent<AudioSource>().enabled = isMFailed;
        // Writing this key stops Start from showing the help object on later scene loads.
        if (!PlayerPrefs.HasKey("FirstTimeInstall"))
        {
            PlayerPrefs.SetString("FirstTimeInstall", "False");
        }

        if (!isGameOverAdsCall)
        {
            isGameOverAdsCall = true;
            // VR players get an automatic restart after 2 seconds and no ads; non-VR Android
            // players who are not ads-free get the banner and an interstitial.
            if (VR_nonVRSelector.isVR_Control)
                Invoke("RestartClicked", 2f);
            else if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android && !VR_nonVRSelector.isVR_Control)
            {
                AdsManager.Instance.showBanner();
                AdsManager.Instance.ShowInterstitail();

            }

            // Scene names map to fixed analytics level numbers: Level1_TLC to Level5_TLC report 1
            // to 5, Level_TLC_1 reports 6 and Level_TLC_2 reports 7. Other scenes send no fail
            // event.
            if (Application.loadedLevelName.Equals("Level1_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(1, "Level 1 : ", null);
            }
            if (Application.loadedLevelName.Equals("Level2_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(2, "Level 2 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level3_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(3, "Level 3 : ", null);
            }
            if (Application.loadedLevelName.Equals("Level4_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(4, "Level 4 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level5_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(5, "Level 5 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level_TLC_1"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(6, "Level 6 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level_TLC_2"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(7, "Level 7: ", null);
            }
        }
    }
    /// <summary>
    /// Can be queued many times by Update. The panel steps repeat harmlessly; the ads or next
    /// level, the clear flag and the completion event run once.
    /// </summary>
    void ShowMClearedPanel()
    {
        // Setting isMCleared also stops Update from pausing on Escape.
        isMCleared = true;
        if (VR_nonVRSelector.isVR_Control)
        {
            if(HintForPlayerMissionCompletion_VR)
            HintForPlayerMissionCompletion_VR.SetActive(false);
            missionClearPanel_VR.SetActive(isMCleared);
        }
        else
        {
            if(HintForPlayerMissionCompletion)
            HintForPlayerMissionCompletion.SetActive(false);
            missionClearPanel.SetActive(isMCleared);
        }
		// The stamp sound plays only when the SoundOn preference is the string "True".
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			StampSoundGO.SetActive (true);
		}
        // The joystick is null-checked, but GamePlayBtnPanel and missionFailedPanel below are used
        // directly.
        if(joystickGO)
        joystickGO.SetActive(!isMCleared);
        GamePlayBtnPanel.SetActive(!isMCleared);
        missionFailedPanel.SetActive(!isMCleared);
        if (areaCleared)
        {
            distanceText.SetActive(!isMCleared);
            ArrowHead.SetActive(!isMCleared);
        }

        // Turns off the player's InputControl component when the clear panel appears.
        FPSPlayerGO.GetComponent<InputControl>().enabled = false;
        if (VR_nonVRSelector.isVR_Control)
        {
            if (radarParentL_Vr)
                radarParentL_Vr.SetActive(!isMCleared);
            radarParentR_Vr.SetActive(!isMCleared);
        }
        else
        {
            if(radarParent)
            radarParent.SetActive(!isMCleared);

        }
        // Lowers the gameplay music to 0.7 under the clear panel and stamp sound.
        gamePlayMusic.GetComponent<AudioSource>().volume = 0.7f;
        FPSPlayer_script.crosshairEnabled = false;

        // Reads Escape for the frame in which this Invoke runs, and loads "MainMenu 1" only if no
        // asynchronous load has started.
        if(Input.GetKeyUp(KeyCode.Escape) && asyncLoad == null)
			Application.LoadLevel ("MainMenu 1");	
		

        //************* Ads Stuff

        if (!isGameCompleteAdsCall)
        {
            isGameCompleteAdsCall = true;
            // VR moves on through NextClicked after 2 seconds with no ads. Non-VR goes to
            // ShowMissionCompleteADs, which makes its own platform and ads-free checks.
            if (VR_nonVRSelector.isVR_Control)
                Invoke("NextClicked", 2f);
            else
                Invoke("ShowMissionCompleteADs", 0f);


            // Clear flags are stored as the string "true". Level_TLC_1 and Level_TLC_2 are missions 6
            // and 7 of the level map.
            if (Application.loadedLevelName == "Level_TLC_1")
            {
                PlayerPrefs.SetString("level6Clear", "true");
            }
            if (Application.loadedLevelName == "Level_TLC_2")
            {
                PlayerPrefs.SetString("level7Clear", "true");
            }
            if (Application.loadedLevelName == "Level_TLC_3")
            {
                PlayerPrefs.SetString("level3Clear", "true");
            }
            if (Application.loadedLevelName == "Level_TLC_4")
            {
                PlayerPrefs.SetString("level4Clear", "true");
            }
            if (Application.loadedLevelName == "Level_TLC_5")
            {
                PlayerPrefs.SetString("level5Clear", "true");
            }
            // Uses the same scene-to-number mapping as the fail events in ShowMFpanel.
            if (Application.loadedLevelName.Equals("Level1_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(1, "Level 1 : ", null);
            }
            if (Application.loadedLevelName.Equals("Level2_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(2, "Level 2 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level3_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(3, "Level 3 : ", null);
            }
            if (Application.loadedLevelName.Equals("Level4_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(4, "Level 4 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level5_TLC"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(5, "Level 5 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level_TLC_1"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(6, "Level 6 : ", null);

            }
            if (Application.loadedLevelName.Equals("Level_TLC_2"))
            {
                UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(7, "Level 7 : ", null);

            }
        }
    }


    /// <summary>
    /// Flips the full-screen radar state on each button press.
    /// </summary>
    public void RadarClicked()
    {
        isRadarFullScreen = !isRadarFullScreen;
    }

    /// <summary>
    /// Plays btnClickSound at volume scale 2 on this object's AudioSource, only when SoundOn is
    /// "True". Each button handler here calls it first.
    /// </summary>
    public void clickSound()
    {
        if(PlayerPrefs.GetString("SoundOn") == "True")
        GetComponent<AudioSource>().PlayOneShot(btnClickSound,2);
    }

    /// <summary>
    /// Invoked from Start; skips the call if no help object is assigned.
    /// </summary>
    void HelpGameObjectOn()
    {
        if (helpGameObject)
        {
            helpGameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Shows the banner and an interstitial only on non-VR Android when AdsFree is "False";
    /// otherwise it does nothing.
    /// </summary>
    void ShowMissionCompleteADs()
    {
        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android && !VR_nonVRSelector.isVR_Control)
        {
            AdsManager.Instance.showBanner();
            AdsManager.Instance.ShowInterstitail();
        }
    }

    /// <summary>
    /// These loaders use synchronous Application.LoadLevel and do not set or check asyncLoad.
    /// </summary>
    public void Level1Load()
    {
        clickSound();
        Application.LoadLevel("Level_TLC_1");
    }
    public void Level2Load()
    {
        clickSound();
        Application.LoadLevel("Level_TLC_2");
    }
    public void Level3Load()
    {
        clickSound();
        Application.LoadLevel("Level_TLC_3");
    }
    public void Level4Load()
    {
        clickSound();
        Application.LoadLevel("Level_TLC_4");
    }
    public void Level5Load()
    {
        clickSound();
        Application.LoadLevel("Level_TLC_5");
    }

	/// <summary>
	/// Turns on the follow sound only when sound is enabled and the object is assigned. Repeated
	/// calls just keep it active.
	/// </summary>
	void TurnOnFollowSound()
	{
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			if(FollowSoundGO)
			 FollowSoundGO.SetActive (true);
		}
	}

	/// <summary>
	/// Load() is called as a plain method, so the coroutine body never runs. asyncLoad alone tracks
	/// the load.
	/// </summary>
	public void LoadLevel( string name)
	{
		// asyncLoad stays set after this call, so NextClicked will not start a second load.
		asyncLoad = Application.LoadLevelAsync(name);
		Load ();
	}

	IEnumerator Load()
	{

		yield return asyncLoad;
				
	}

    /// <summary>
    /// Sets health straight to the 1000 cap without spending any kits.
    /// </summary>
    public void RefillPlayerHealth()
    {
        FPSPlayer_script.hitPoints = 1000;
        print("RefillPlayerHealth");
    }
}
