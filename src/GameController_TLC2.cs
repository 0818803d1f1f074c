/*
 * Runs one mission scene: at Start it picks the VR or non-VR player rig, then each frame it
 * updates the health and ammo read-outs, handles pausing and checks the win or fail rules of
 * whichever level the scene name selects. Static flags such as isPlayerHealthEnded, isMFailed,
 * isMCleared, the level 2 key and briefcase flags and the two ads flags are shared with other
 * classes, and Start resets them for each load. A fail begins when isPlayerHealthEnded turns true:
 * Update hides the HUD and queues ShowMFpanel. A clear queues or calls ShowMClearedPanel. Both
 * panels send analytics, store progress in PlayerPrefs and, in VR, restart or advance by
 * themselves after 3 seconds.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Analytics.Experimental;

public class GameController_TLC2 : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to this instance so other scripts can reach the controller; if several exist,
	/// the last one to wake wins.
	/// </summary>
	public static GameController_TLC2 Static = null;       
	private bool isPaused;
	private bool isRadarFullScreen;

	/// <summary>
	/// Update acts on this once per fail and then sets it back to false, so the fail sequence and
	/// its ShowMFpanel Invoke are queued only once.
	/// </summary>
	public static bool isPlayerHealthEnded;
	
	private FPSPlayer FPSPlayer_script;
	
	private PlayerWeapons playerWeapons;
	
	private GameObject FPSPlayerGO;
	
	[Header("Boolean Variable")]	
	public static bool isMFailed;
	public static bool isMCleared;
	
	
	
	[Header("Array GameObject :")]	
	public GameObject[] OfftheseThings;
	/// <summary>
	/// Turned on by AciveAfter2Secs, which Start schedules only for Level3_TLC, Level4_TLC and
	/// Level5_TLC.
	/// </summary>
	public GameObject[] ActiveAfter2Secs;
	/// <summary>
	/// Read with the same index as bombs in level 3, so this array must be at least as long as
	/// bombs or the loop runs past its end.
	/// </summary>
	public GameObject[] colorChangingGOs;
	
	public GameObject[] bombs;
	
	/// <summary>
	/// Activated on every level 2 frame while isKeyCollectedL2 is true, not only on the first one.
	/// </summary>
	public GameObject[] level2AfterKeyColActivations;
	
	
	
	[Header("Panel Dialog : ")]
	public GameObject pausedPanel;
	[Space (5)]
	public GameObject missionFailedPanel;
	public GameObject missionFailedPanel_VR;
	[Space (5)]
	public GameObject missionClearPanel;
	public GameObject missionClearPanel_VR;
	
	[Space (5)]
	public GameObject HintForPlayerMissionCompletion;
	public GameObject HintFPMC_non_Vr;
	public GameObject HintFPMC_Vr;
	
	
	[Header("Radar :")]	
	public GameObject radarParent;
	/// <summary>
	/// The left VR radar is null-checked before every use but the right one is not, so
	/// radarParentR_Vr must be assigned for VR play.
	/// </summary>
	public GameObject radarParentL_Vr;
	public GameObject radarParentR_Vr;
	

	[Header("GamePlay :")]
	[Space (5)]
	public GameObject GamePlayBtnPanel;
	public GameObject sitBtnGO;
	public GameObject standBtnGO;
	public GameObject ChangeWeaponBtnGO;
	
	
	
	[Header("GameObjects 2 :")]
	public GameObject healthBarBG;
	public GameObject healthBarFG;
	
	public GameObject shieldBarBG;
	public GameObject shieldBarFG;
	
	public GameObject distanceText;
	
	/// <summary>
	/// Start overwrites this with the arrow from ControlsSelectionGameplay, so the Inspector value
	/// is not used at run time.
	/// </summary>
	public GameObject ArrowHeadGo;
	
	public GameObject joystickGO;
	
	// player
	public GameObject prisoner;
	

	//destination
	public GameObject finalDestination;
	
	
	
	private GameObject radarCamera;
	private GameObject radarPoint;
	private GameObject radarOccluder;
	
	public GameObject secondCrossHair;
	
	public GameObject missionCompleteMusic;
	public GameObject missionCompleteSound;
	public GameObject gamePlayMusic;
	public GameObject typingSoundGO;
	public GameObject ObjectInstantiator;
	
	public GameObject helpGameObject;
	
	public GameObject PlayerChildMine;
	
	
	public GameObject mission3CompleterGO;
	
	public GameObject bombBeep;
	
	private GameObject CrossHairClone;
	
	
	public GameObject mission5CompleterGO;
	
	public GameObject level5MC_GO;
	public GameObject RewardedVideoDialogueGO;
	public GameObject sensitivityGO;
	public GameObject PauseSensitivitySettingGO;
	
	
	
	[Header("GameObject  Variables Level 3")]
	public GameObject BombTimer;
	public GameObject BombTimer_VR;
	/// <summary>
	/// bomberTimer is counted down in seconds in level 3 while either bomb timer is visible; from
	/// 11 the display shows two digits until it drops to 10, then a zero-padded digit.
	/// </summary>
	[Header("Flaot Variables")]
	public float bomberTimer=11f;


	
	
	[Header("AudioClip Variables")]
	public AudioClip btnClickSound;

	[Header("Text Variables")]
	public Text txt_ammo;
		public Text txtHealthKitsRemaining;
	
	// MISCELLANEOUS
	
	public static bool levelRestart=false;
	
	//isAdszDisplayed
	public static bool isGameOverAdsCall;
	/// <summary>
	/// Set by ShowMClearedPanel the first time it gets past its guard, which keeps the auto-advance
	/// or the mission-complete ads from being queued twice and stops level 3 from calling the panel
	/// every frame.
	/// </summary>
	public static bool isGameCompleteAdsCall;
	
	//for lvel3 boolean
	public static bool mission3CompleteBombStart;
	
	
	
	//Level2 New Cases
	public static bool isKeyCollectedL2;
	/// <summary>
	/// Both level 2 flags are cleared in Start, so a reload begins with neither item held.
	/// </summary>
	public static bool isBriefcaseCollectedL2;
	
	/// <summary>
	/// A targetFrameRate only applies while vSyncCount is 0, so both are set together; pausing
	/// drops the cap to 24 and the end panels drop it to 25.
	/// </summary>
	void Awake(){
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		// Assigned in Awake so that other scripts' Start methods can already use Static.
		Static = this;
		
	}
	
	
	/// <summary>
	/// Relies on ControlsSelectionGameplay.Static being set before this runs, because every rig
	/// reference is taken from it.
	/// </summary>
	void Start() {
		
		// Scene names map to analytics level numbers 1 to 7; Level_TLC_1 reports 6 and Level_TLC_2
		// reports 7. The same mapping is repeated for LevelFail and LevelComplete.
		if(Application.loadedLevelName.Equals("Level1_TLC")){
			AnalyticsEvent.LevelStart(1);
		}
		
		if(Application.loadedLevelName.Equals("Level2_TLC")){
			AnalyticsEvent. LevelStart (2);
		}
		if(Application.loadedLevelName.Equals("Level3_TLC")){
			AnalyticsEvent.LevelStart(3);
		}
		if(Application.loadedLevelName.Equals("Level4_TLC")){
			AnalyticsEvent.LevelStart(4);
		}
		if(Application.loadedLevelName.Equals("Level5_TLC")){
			AnalyticsEvent.LevelStart(5);
		}
		if(Application.loadedLevelName.Equals("Level_TLC_1")){
			AnalyticsEvent.LevelStart(6);
		}
		if(Application.loadedLevelName.Equals("Level_TLC_2")){
			AnalyticsEvent.LevelStart(7);
		}
		
		
		
		
		
		
		
		
		
		
		isPlayerHealthEnded=false;
		
		// The VR branch takes the VR player, weapon holder and arrow. The other branch takes the
		// non-VR ones. All later health, ammo and distance checks use whichever rig is chosen
		// here.
		if(VR_nonVRSelector.isVR_Control){
			FPSPlayerGO = ControlsSelectionGameplay.Static.Vr_FPSPlayerGO;
			FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer>();
			playerWeapons = ControlsSelectionGameplay.Static.Vr_playerWeapon.GetComponent<PlayerWeapons>();
			ArrowHeadGo = ControlsSelectionGameplay.Static.vrArrowHead;
			
			if(HintFPMC_Vr!=null){
				HintForPlayerMissionCompletion = HintFPMC_Vr;
			}
		
			
		}
		else{
			FPSPlayerGO = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
			FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer>();
			playerWeapons = ControlsSelectionGameplay.Static.Non_VR_playerWeapon.GetComponent<PlayerWeapons>();
			
			
			ArrowHeadGo = ControlsSelectionGameplay.Static.non_vr_ArrowHead;
			
			if(HintFPMC_non_Vr!=null){
				HintForPlayerMissionCompletion = HintFPMC_non_Vr;
			}
		}
		
		
		// prisoner becomes the player object itself, so the Level 1 distance checks both measure
		// the player.
		prisoner= FPSPlayerGO;
		
		radarCamera =  GameObject.Find("radar_camera");
		
		radarPoint =  GameObject.Find("radar_point");
		
		radarOccluder =  GameObject.Find("radar_occluder");
		isMFailed=false;
		
		// Music is switched on only when the stored string is exactly "True"; a missing key reads
		// as an empty string and leaves the music object as the scene had it.
		if (PlayerPrefs.GetString("MusicOn") == "True") {
			gamePlayMusic.SetActive(true);
		}
		
		isKeyCollectedL2=false;
		isBriefcaseCollectedL2=false;
		
		if(ObjectInstantiator){
			ObjectInstantiator.SetActive(true);
		}
		
		// The help object appears 2 seconds in until the FirstTimeInstall key exists; ShowMFpanel
		// writes that key, so after the first mission failure help is no longer shown.
		if(!PlayerPrefs.HasKey("FirstTimeInstall")){
			Invoke("HelpGameObjectOn", 2);
		}
		
		//TO AVOID COMPLETING OR OVER THE LEVEL ONCE CALLED THE ADS
		isGameOverAdsCall=false;
		isGameCompleteAdsCall=false;
		
		//MISSION 3 COMPLETE OR CLEAR
		
		mission3CompleteBombStart=false;
		
		isMCleared=false;
		
		if(Application.loadedLevelName=="Level3_TLC" || Application.loadedLevelName=="Level4_TLC" || Application.loadedLevelName=="Level5_TLC"){
			Invoke("AciveAfter2Secs", 2);
		}
		
		//banner ad stuff
			
			if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android){
			// Hides the banner when the game is not ads-free on Android; with no AdsFree key the
			// string is empty, not "False", so no call is made.
			AdsManager.Instance.hideBanner();
			}
		
		CrossHairClone = GameObject.Find("Crosshair(Clone)");
		if(InputControl.PlayWithGamepad){
			for(int i=0;i<OfftheseThings.Length;i++){
				if(OfftheseThings[i]){
					OfftheseThings[i].SetActive(false);
				}
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Invoked 2 seconds after Start; null entries are skipped.
	/// </summary>
	void AciveAfter2Secs(){
		
		for(int i=0;i<ActiveAfter2Secs.Length;i++){
			if(ActiveAfter2Secs[i]){
				ActiveAfter2Secs[i].SetActive(true);
			}
		}
	}
	
	public void SensitivitySetting(){
		sensitivityGO.SetActive(true);
	}
	
	public void PauseSensitivitySetting(){
		PauseSensitivitySettingGO.SetActive(true);
		pausedPanel.SetActive(false);
	}
	
	
	
	/// <summary>
	/// Each stored health kit is worth 100 points and at most 9 are used per call, always capped at
	/// 1000. For example, 150 points with 4 kits gives 550 and leaves 0 kits; 150 points with 12
	/// kits gives 1050, capped to 1000, and leaves 3 kits. Nothing happens at 900 points or more.
	/// </summary>
	public void healthInjectionAutoRefill(){
		
		print("healthInjectionAutoRefill");
		// With zero kits left, the first branch adds nothing, so Update keeps calling this every
		// frame while health stays at 200 or below.
		if(FPSPlayer_script.hitPoints<900){
			if(PlayerPrefs.GetInt("TotalHealthKits") <= 9)
			{
				
				FPSPlayer_script.hitPoints +=PlayerPrefs.GetInt("TotalHealthKits") * 100;
				print("FPSPlayer_script.hitPoints   : " + FPSPlayer_script.hitPoints);
				
				if(FPSPlayer_script.hitPoints > 1000)
				{
					FPSPlayer_script.hitPoints = 1000;
				}	
				PlayerPrefs.SetInt("TotalHealthKits",0);
				
			}
			else
			{
				
				FPSPlayer_script.hitPoints += 900;
				if(FPSPlayer_script.hitPoints > 1000)
				{
					FPSPlayer_script.hitPoints = 1000;
				}	
				PlayerPrefs.SetInt("TotalHealthKits",PlayerPrefs.GetInt("TotalHealthKits") - 9);
				print("FPSPlayer_s   : " + FPSPlayer_script.hitPoints);
			}
		}
		
	}
	
	void Update() {
		// Divides hitPoints by 1000, so a full bar is 1000 points.
		healthBarFG.GetComponent<Image>().fillAmount = (FPSPlayer_script.hitPoints/1000) ;
		// The kit count is read from PlayerPrefs on every frame, so changes made by
		// healthInjectionAutoRefill show at once.
		txtHealthKitsRemaining.text = string.Empty + PlayerPrefs.GetInt("TotalHealthKits") ;
		
		// At 200 points or below, stored kits are used up automatically each frame until health
		// rises above 200 or none remain.
		if(FPSPlayer_script.hitPoints<=200){
			print("health Less than 20");
			healthInjectionAutoRefill();
		}
		// The fail sequence hides the crosshair, buttons, distance texts, joystick, arrow and the
		// radar for the current rig, then shows the failed panel 1.2 seconds later.
		if(isPlayerHealthEnded)
		{
			FPSPlayer_script.crosshairEnabled = false;
			
			GamePlayBtnPanel.SetActive(false);
			ArrowHead.Static.distanceText.SetActive(false);
			
			if(ArrowHead.Static.distanceText2){
				ArrowHead.Static.distanceText2.SetActive(false);
			}
			
			
			if(joystickGO){
				joystickGO.SetActive(false);
			}
			if(ArrowHeadGo){
				ArrowHeadGo.SetActive(false);
			}
			
			if(VR_nonVRSelector.isVR_Control){
				if(radarParentL_Vr){
					radarParentL_Vr.SetActive(false);
				}
				radarParentR_Vr.SetActive(false);
			}
			else{
				if(radarParent){
					radarParent.SetActive(false);
				}
				
			}
			
			
			Invoke("ShowMFpanel", 1.2f);
			
			if(secondCrossHair){
				secondCrossHair.SetActive(false);
			}
			
			isPlayerHealthEnded=false;
		}
		
		// Escape toggles pause only while the player is alive, no mission result is shown and the
		// pause sensitivity panel is closed; otherwise the key is ignored.
		if(Input.GetKeyUp(KeyCode.Escape) && !isPlayerHealthEnded && FPSPlayer_script.hitPoints > 0 && !isMFailed && !isMCleared && !PauseSensitivitySettingGO.activeInHierarchy) {
			
			clickSound();
			PauseToggle();
		}
		
		if(Application.loadedLevelName == "Level1_TLC"){
			// Level 1 clears once the player is within 5 units of the destination after the
			// refugees are freed. prisoner is the player object here, so the 7-unit check always
			// passes when the 5-unit check does. isMCleared is set at once, so the clear is queued
			// once.
			if(Vector3.Distance (FPSPlayerGO.transform.position,finalDestination.transform.position) < 5f && OpenPrisonerDoor.RefugeesFree){
				if(Vector3.Distance (prisoner.transform.position,finalDestination.transform.position) < 7f && !isMCleared){
					//missionComplete realated stuff
					isMCleared=true;
					Invoke("ShowMClearedPanel",2);
					
				}
			}else{
				if(HintForPlayerMissionCompletion)
					HintForPlayerMissionCompletion.SetActive(false);
				
			}
		}
		
		// Once the key is collected, the activation list is turned on; the mission clears only
		// with the briefcase held and the player within 5 units of the destination.
		if(Application.loadedLevelName == "Level2_TLC"){
			if(isKeyCollectedL2){
				for(int i=0;i<level2AfterKeyColActivations.Length;i++){
					if(level2AfterKeyColActivations[i]){
						
						level2AfterKeyColActivations[i].SetActive(true);
					}
				}
			}
			
			if(isBriefcaseCollectedL2 && Vector3.Distance (FPSPlayerGO.transform.position,finalDestination.transform.position) < 5f && !isMCleared){
				print("mission completed");
				isMCleared=true;
				Invoke("ShowMClearedPanel",2);
			}
			
		}
		
		//----------------level3--------------
		if(Application.loadedLevelName == "Level3_TLC"){
			// The countdown runs only while a bomb timer is visible in the hierarchy, using
			// Time.deltaTime so pausing with timeScale 0 also stops it.
			if(BombTimer.activeInHierarchy ||BombTimer_VR.activeInHierarchy){
				bomberTimer-=Time.deltaTime;
				
				// Below 1 second this block repeats every frame while the timer stays visible.
				// Inside 3 units the completer object is shown; farther away the mine is shown and
				// 1000 damage is sent by SendMessage, which does not fail if no receiver exists.
				if(bomberTimer<1){
					if(bombBeep){
						bombBeep.SetActive(false);
					}
					
					
					for(int i=0;i<bombs.Length;i++){
						
						if(bombs[i]){
							bombs[i].SetActive(true);
						}
						
						if(colorChangingGOs[i]){
							colorChangingGOs[i].gameObject.GetComponent<Renderer>().material.color = new Color(0,0,0,1);
						}
						
						
					}
					
					
					if(Vector3.Distance (FPSPlayerGO.transform.position,finalDestination.transform.position) < 3f){
						mission3CompleterGO.SetActive(true);
					}else{
						if(PlayerChildMine){
							PlayerChildMine.SetActive(true);
						}
						FPSPlayerGO.SendMessage("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
					}
					
				}
				
				
				// Formats the remaining time as seconds: 10.4 becomes "00:10" through the first
				// branch, and 9.7 is cut to 9 and padded to "00:09" through the second.
				if(bomberTimer>10f){
					
					
					
					if(bomberTimer>0f){
						if(VR_nonVRSelector.isVR_Control){
							TimeManager.Static.Time1_VR.text = "00:" + (int)bomberTimer;
							TimeManager.Static.Time2_VR.text = "00:" + (int)bomberTimer;
						}else{
							TimeManager.Static.TimeNonVR.text = "00:" + (int)bomberTimer;
						}
					}
					
					
					
				}else{
					
					if(bomberTimer>0f){
						
						if(VR_nonVRSelector.isVR_Control){
							TimeManager.Static.Time1_VR.text = "00:0" + (int)bomberTimer;
							TimeManager.Static.Time2_VR.text = "00:0" + (int)bomberTimer;
						}else{
							TimeManager.Static.TimeNonVR.text = "00:0" + (int)bomberTimer;
						}
					}
					
					
					
				}
				
				// Reaching the destination hides both bomb timers, so the countdown block stops
				// running from the next frame.
				if(Vector3.Distance (FPSPlayerGO.transform.position,finalDestination.transform.position) < 3f){
					GamePlayBtnPanel.SetActive(false);
					ArrowHead.Static.distanceText.SetActive(false);
					ArrowHead.Static.distanceText2.SetActive(false);
					
					mission3CompleterGO.SetActive(true);
					BombTimer.SetActive(false);
					BombTimer_VR.SetActive(false);
					
				}
				
				
				
			}
			
			// After completion, the bombs are shown and the marked objects turned black only while
			// mission3CompleteBombStart is true.
			if(mission3CompleterGO.activeInHierarchy && mission3CompleteBombStart){//true
				for(int i=0;i<bombs.Length;i++){
					
					if(bombs[i]){
						bombs[i].SetActive(true);
					}
					
					if(colorChangingGOs[i]){
						colorChangingGOs[i].gameObject.GetComponent<Renderer>().material.color = new Color(0,0,0,1);
					}
					
					
				}
			}
			
			// In level 3, ShowMClearedPanel runs once isMCleared is set; its ad flag, set by that
			// call, keeps it to a single call.
			if(isMCleared && !isGameCompleteAdsCall){
				ShowMClearedPanel();
			}
			
			// Turns off the beep once the mission has failed.
			if(isMFailed){
				bombBeep.SetActive(false);
			}
		}
		
		//-------level 4-------------
		if(Application.loadedLevelName == "Level4_TLC"){
			// Turning the destination off makes its activeInHierarchy test false on later frames,
			// so the clear is queued only once.
			if(Vector3.Distance (FPSPlayerGO.transform.position,finalDestination.transform.position) < 2f && !isPlayerHealthEnded && finalDestination.gameObject.activeInHierarchy){
				finalDestination.SetActive(false);
				
				
				isMCleared=true;
				Invoke("ShowMClearedPanel",1f);
				
			}
		}
		
		//-----level5--------
		if(Application.loadedLevelName == "Level5_TLC"){
			// Level 5 does not call ShowMClearedPanel here; it only shows mission5CompleterGO,
			// whose being active also blocks pausing in PauseToggle.
			if(Vector3.Distance (FPSPlayerGO.transform.position,finalDestination.transform.position) < 2f && !isPlayerHealthEnded && finalDestination.gameObject.activeInHierarchy){
				finalDestination.SetActive(false);

				mission5CompleterGO.SetActive(true);			
			}
		}
		
		
		
		// Weapon indexes 1 and 8 show an empty ammo text; any other index reads bulletsLeft and
		// ammo from that slot of weaponOrder.
		if(playerWeapons.currentWeapon != 1 && playerWeapons.currentWeapon !=8){
			wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
			txt_ammo.text = wb.bulletsLeft +"/"+ wb.ammo;
		} else {
			txt_ammo.text = string.Empty;
		}
		
		
	}
	
	
	#region gameplay UI
	/// <summary>
	/// Holds the WeaponBehavior found in Update's latest ammo refresh.
	/// </summary>
	private WeaponBehavior wb;
	public void SitClicked() {
		sitBtnGO.SetActive(false);
		standBtnGO.SetActive(true);
	}
	
	public void StandClicked() {
		standBtnGO.SetActive(false);
		sitBtnGO.SetActive(true);
	}
	#endregion
	
	

	
	
	#region pause/restart/mainmenu/next
	/// <summary>
	/// Outside Level5_TLC each call flips isPaused, shows or hides the HUD, stops time and lowers
	/// the frame cap, and on Android without ads-free shows a banner and an interstitial. In
	/// Level5_TLC the same toggle happens only while level5MC_GO is inactive, and the frame cap is
	/// left unchanged.
	/// </summary>
	public void PauseToggle() {
		
		if(Application.loadedLevelName != "Level5_TLC"){
			isPaused = !isPaused;
			
			pausedPanel.SetActive(isPaused);
			
			AnalyticsEvent.ScreenVisit("PauseDialogScreen");
			
			if(VR_nonVRSelector.isVR_Control){
				if(radarParentL_Vr){
					radarParentL_Vr.SetActive(!isPaused);
				}
				
				radarParentR_Vr.SetActive(!isPaused);
			}else{
				if(radarParent){
					radarParent.SetActive(!isPaused);
				}
				GamePlayBtnPanel.SetActive(!isPaused);
				if(joystickGO){
					joystickGO.SetActive(!isPaused);
				}
				
				distanceText.SetActive(!isPaused);
			}
			
			ArrowHeadGo.SetActive(!isPaused);
			
			
			
			if(VR_nonVRSelector.isVR_Control){
				// While paused in VR the standard and touch modules take over UI input and the VR
				// module is off; unpausing reverses this.
				GameObject.Find("EventSystem").GetComponent<StandaloneInputModule>().enabled = isPaused;
				GameObject.Find("EventSystem").GetComponent<TouchInputModule>().enabled = isPaused;
				GameObject.Find("EventSystem").GetComponent<VRInputModule>().enabled = !isPaused;
			}
			
			if(isPaused) {
				QualitySettings.vSyncCount= 0;
				Application.targetFrameRate = 24;
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
					AdsManager.Instance.showBanner();
					AdsManager.Instance.ShowInterstitail();
				}
				// With timeScale at 0, Invoke calls and Time.deltaTime-based logic such as the
				// level 3 countdown halt until unpause.
				Time.timeScale = 0f;
				
				
			} else {
				
				Time.timeScale = 1f;
				QualitySettings.vSyncCount= 0;
				Application.targetFrameRate = 60;
				
				
				
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
					AdsManager.Instance.hideBanner();
				}
				
			}
			clickSound();
		}else{
			
			if(!level5MC_GO.activeInHierarchy){
				isPaused = !isPaused;
				pausedPanel.SetActive(isPaused);
				
				distanceText.SetActive(!isPaused);
				
				
				if(VR_nonVRSelector.isVR_Control){
					if(radarParentL_Vr){
						radarParentL_Vr.SetActive(!isPaused);
					}
					
					radarParentR_Vr.SetActive(!isPaused);
				}else{
					if(radarParent){
						radarParent.SetActive(!isPaused);
					}
					GamePlayBtnPanel.SetActive(!isPaused);
					joystickGO.SetActive(!isPaused);
				}
				
				ArrowHeadGo.SetActive(!isPaused);
				
				
				if(isPaused) {
					if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
						AdsManager.Instance.showBanner();
						AdsManager.Instance.ShowInterstitail();
					}
					Time.timeScale = 0f;
					
					
				} else {
					
					Time.timeScale = 1f;
					
					if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
						AdsManager.Instance.hideBanner();
					}
					
				}
				clickSound();
			}
		}
		// For Level5_TLC in VR, this is the only place where the input modules follow isPaused; it
		// also runs when the toggle was skipped, leaving the modules as before.
		if(VR_nonVRSelector.isVR_Control){
			GameObject.Find("EventSystem").GetComponent<StandaloneInputModule>().enabled = isPaused;
			GameObject.Find("EventSystem").GetComponent<TouchInputModule>().enabled = isPaused;
			GameObject.Find("EventSystem").GetComponent<VRInputModule>().enabled = !isPaused;
		}
		
		
	}
	public void RestartClicked() {
		levelRestart = true;
		clickSound();
		// timeScale outlives the scene load, so a pause or the fail panel's stop is ended here.
		Time.timeScale = 1;
		
		
		// Reloads the current scene by its build index; the banner is hidden afterwards in the
		// same call.
		Application.LoadLevel(Application.loadedLevel);
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
			AdsManager.Instance.hideBanner();
			}
	}
	
	public void MainMenuClicked() {
		clickSound();
		levelRestart = false;
		Time.timeScale = 1;
		Application.LoadLevel ("LevelSelectionMapNew");
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
			AdsManager.Instance.hideBanner();
			}
		
	}
	
	/// <summary>
	/// Each level loads the next one in order, and Level5_TLC leads to Level_TLC_1. No branch
	/// covers Level_TLC_1 or Level_TLC_2, so there this call only hides the banner.
	/// </summary>
	public void NextClicked() {
		
		if(Application.loadedLevelName=="Level1_TLC"){
			Application.LoadLevel("Level2_TLC");
		}
		if(Application.loadedLevelName=="Level2_TLC"){
			Application.LoadLevel("Level3_TLC");
		}
		if(Application.loadedLevelName=="Level3_TLC"){
			Application.LoadLevel("Level4_TLC");
		}
		if(Application.loadedLevelName=="Level4_TLC"){
			Application.LoadLevel("Level5_TLC");
		}
		if(Application.loadedLevelName=="Level5_TLC"){
			Application.LoadLevel("Level_TLC_1");
		}
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
			AdsManager.Instance.hideBanner();
			}
		
	}
	
	/// <summary>
	/// The VR branch keeps timeScale at 1, so the RestartClicked Invoke fires after 3 seconds and
	/// the level restarts by itself. The non-VR branch sets timeScale to 0, which would hold any
	/// Invoke, so the failed panel waits for a button press.
	/// </summary>
	private void ShowMFpanel() {
		
		if(VR_nonVRSelector.isVR_Control){
			isMFailed = true;
			
			
			missionFailedPanel_VR.SetActive(true);
			
			missionClearPanel.SetActive(!isMFailed);
			
			distanceText.SetActive(!isMFailed);
			ArrowHead.Static.distanceText.SetActive(false);
			ArrowHead.Static.distanceText2.SetActive(false);
			
			typingSoundGO.SetActive(!isMFailed);
			// The player's AudioSource is enabled here because isMFailed is already true.
			FPSPlayerGO.GetComponent<AudioSource>().enabled = isMFailed;
			// Writing FirstTimeInstall on the first failure stops Start from scheduling the help
			// object in later loads.
			if(!PlayerPrefs.HasKey("FirstTimeInstall")){
				PlayerPrefs.SetString("FirstTimeInstall","False");
			}
			
			if(!isGameOverAdsCall){
				isGameOverAdsCall = true;
				
				Invoke("RestartClicked",3);
				
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android && !VR_nonVRSelector.isVR_Control){
					AdsManager.Instance.showBanner();
					AdsManager.Instance.ShowInterstitail();
				}
				
				
			}
			
		}else{
			Time.timeScale = 0f;
			isMFailed = true;
			missionFailedPanel.SetActive(isMFailed);
			missionClearPanel.SetActive(!isMFailed);
			
			distanceText.SetActive(!isMFailed);
			typingSoundGO.SetActive(!isMFailed);
			FPSPlayerGO.GetComponent<AudioSource>().enabled = isMFailed;
			if(!PlayerPrefs.HasKey("FirstTimeInstall")){
				PlayerPrefs.SetString("FirstTimeInstall","False");
			}
			
			if(!isGameOverAdsCall){
				isGameOverAdsCall = true;
				
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android && !VR_nonVRSelector.isVR_Control){
					AdsManager.Instance.showBanner();
					AdsManager.Instance.ShowInterstitail();
				}
				
				
			}
		}
		
			//gameData
		Dictionary<string,object> gameData = new Dictionary<string, object>()
		{
			{"Player_Health",FPSPlayer_script.hitPoints},
		};
		if(Application.loadedLevelName.Equals("Level1_TLC")){
			AnalyticsEvent.LevelFail(1,"LevelNumber",gameData);
		}
		
		if(Application.loadedLevelName.Equals("Level2_TLC")){
			AnalyticsEvent.LevelFail(2,"LevelNumber",gameData);
		}
		if(Application.loadedLevelName.Equals("Level3_TLC")){
			AnalyticsEvent.LevelFail(3,"LevelNumber",gameData);
		}
		if(Application.loadedLevelName.Equals("Level4_TLC")){
			AnalyticsEvent.LevelFail(4,"LevelNumber",gameData);
		}
		if(Application.loadedLevelName.Equals("Level5_TLC")){
			AnalyticsEvent.LevelFail(5,"LevelNumber",gameData);
		}
		if(Application.loadedLevelName.Equals("Level_TLC_1")){
			AnalyticsEvent.LevelFail(6,"LevelNumber",gameData);
		}
		if(Application.loadedLevelName.Equals("Level_TLC_2")){
			AnalyticsEvent.LevelFail(7,"LevelNumber",gameData);
		}
		
		QualitySettings.vSyncCount= 0;
		Application.targetFrameRate = 25;
	}
	

	
	/// <summary>
	/// Marks the current level as cleared in PlayerPrefs with the string "true", hides the HUD,
	/// disables the player's InputControl and lowers the music to 0.7 volume. VR then loads the
	/// next level after 3 seconds. Non-VR shows the clear panel and the mission-complete ads once.
	/// </summary>
	private void ShowMClearedPanel() {
		
		if(VR_nonVRSelector.isVR_Control){
			
			if(Application.loadedLevelName == "Level1_TLC"){
				PlayerPrefs.SetString("level1Clear", "true");
			}
			if(Application.loadedLevelName == "Level2_TLC"){
				PlayerPrefs.SetString("level2Clear", "true");
			}
			if(Application.loadedLevelName == "Level3_TLC"){
				PlayerPrefs.SetString("level3Clear", "true");
			}
			if(Application.loadedLevelName == "Level4_TLC"){
				PlayerPrefs.SetString("level4Clear", "true");
			}
			if(Application.loadedLevelName == "Level5_TLC"){
				PlayerPrefs.SetString("level5Clear", "true");
			}
			
			
			isMCleared = true;
			
			if(HintForPlayerMissionCompletion){
				HintForPlayerMissionCompletion.SetActive(false);
			}
			
			if(PlayerPrefs.GetString("SoundOn") == "True") {
				
				// The completion sound plays only when SoundOn is exactly "True", by enabling its
				// AudioSource.
				missionCompleteSound.GetComponent<AudioSource>().enabled = isMCleared;
			}
			
			joystickGO.SetActive(!isMCleared);			
			missionClearPanel_VR.SetActive(isMCleared);
			
			GamePlayBtnPanel.SetActive(!isMCleared);
			
			
			ArrowHead.Static.distanceText.SetActive(!isMCleared);
			ArrowHead.Static.distanceText2.SetActive(!isMCleared);
			
			missionFailedPanel.SetActive(!isMCleared);
			missionFailedPanel_VR.SetActive(!isMCleared);
			
			distanceText.SetActive(!isMCleared);
			ArrowHeadGo.SetActive(!isMCleared);
			
			// Turning off InputControl stops player input after the clear; moveInput is also
			// zeroed below so no held movement stays applied.
			FPSPlayerGO.GetComponent<InputControl>().enabled=false;
			
			
			if(VR_nonVRSelector.isVR_Control){
				if(radarParentL_Vr){
					radarParentL_Vr.SetActive(!isMCleared);
				}
				
				radarParentR_Vr.SetActive(!isMCleared);
			}else{
				if(radarParent){
					radarParent.SetActive(!isMCleared);
				}
				
			}
			secondCrossHair.SetActive(!isMCleared);
			
			gamePlayMusic.GetComponent<AudioSource>().volume=0.7f;
			
			FPSPlayer_script.crosshairEnabled = false;
			
			if(!isGameCompleteAdsCall){
				isGameCompleteAdsCall = true;
				
				// Guarded by isGameCompleteAdsCall so repeated calls, such as level 3's per-frame
				// call, queue NextClicked only once.
				Invoke("NextClicked", 3);
				
				
			}
			
		}else{
			
			if(Application.loadedLevelName == "Level1_TLC"){
				PlayerPrefs.SetString("level1Clear", "true");
			}
			if(Application.loadedLevelName == "Level2_TLC"){
				PlayerPrefs.SetString("level2Clear", "true");
			}
			if(Application.loadedLevelName == "Level3_TLC"){
				PlayerPrefs.SetString("level3Clear", "true");
			}
			if(Application.loadedLevelName == "Level4_TLC"){
				PlayerPrefs.SetString("level4Clear", "true");
			}
			if(Application.loadedLevelName == "Level5_TLC"){
				PlayerPrefs.SetString("level5Clear", "true");
			}
			
			
			isMCleared = true;
			
			if(HintForPlayerMissionCompletion){
				HintForPlayerMissionCompletion.SetActive(false);
			}
			
			if(PlayerPrefs.GetString("SoundOn") == "True") {
				
				missionCompleteSound.GetComponent<AudioSource>().enabled = isMCleared;
			}
			
			if(joystickGO){
				joystickGO.SetActive(!isMCleared);
			}
			
			missionClearPanel.SetActive(isMCleared);
			
			GamePlayBtnPanel.SetActive(!isMCleared);
			
			
			ArrowHead.Static.distanceText.SetActive(!isMCleared);
			
			if(ArrowHead.Static.distanceText2){
				ArrowHead.Static.distanceText2.SetActive(!isMCleared);
			}
			
			
			missionFailedPanel.SetActive(!isMCleared);
			missionFailedPanel_VR.SetActive(!isMCleared);
			
			distanceText.SetActive(!isMCleared);
			ArrowHeadGo.SetActive(!isMCleared);
			
			FPSPlayerGO.GetComponent<InputControl>().enabled=false;
			
			
			if(VR_nonVRSelector.isVR_Control){
				if(radarParentL_Vr){
					radarParentL_Vr.SetActive(!isMCleared);
				}
				
				radarParentR_Vr.SetActive(!isMCleared);
			}else{
				if(radarParent){
					radarParent.SetActive(!isMCleared);
				}
				
			}
			secondCrossHair.SetActive(!isMCleared);
			
			gamePlayMusic.GetComponent<AudioSource>().volume=0.7f;
			
			FPSPlayer_script.crosshairEnabled = false;
			
			if(!isGameCompleteAdsCall){
				isGameCompleteAdsCall = true;
				
				// An Invoke with a zero delay runs ShowMissionCompleteADs on a later frame, not
				// inside this call.
				Invoke("ShowMissionCompleteADs", 0f);
				
				
			}
		}
		
		
			if(Application.loadedLevelName.Equals("Level1_TLC")){
				AnalyticsEvent.LevelComplete(1);
				}
			
			
			if(Application.loadedLevelName.Equals("Level2_TLC")){
				AnalyticsEvent.LevelComplete(2);
			}
			if(Application.loadedLevelName.Equals("Level3_TLC")){
				AnalyticsEvent.LevelComplete(3);
			}
			if(Application.loadedLevelName.Equals("Level4_TLC")){
				AnalyticsEvent.LevelComplete(4);
			}
			if(Application.loadedLevelName.Equals("Level5_TLC")){
				AnalyticsEvent.LevelComplete(5);
			}
			if(Application.loadedLevelName.Equals("Level_TLC_1")){
				AnalyticsEvent.LevelComplete(6);
			}
			if(Application.loadedLevelName.Equals("Level_TLC_2")){
				AnalyticsEvent.LevelComplete(7);
			}
		
			// Zeroing the shared move input keeps the player from continuing to move after input
			// is disabled.
			InputControl.Static.moveInput=Vector2.zero;
		
			AnalyticsEvent.ScreenVisit("MissionCompleteScreen");
		
			QualitySettings.vSyncCount= 0;
			Application.targetFrameRate = 25;
	}
	
	
	
	public void RadarClicked() {
		isRadarFullScreen = !isRadarFullScreen;
	}
	
	#endregion
	
	#region Audio
	
	/// <summary>
	/// Plays only when SoundOn is exactly "True", at twice the clip's normal volume scale, from
	/// this object's AudioSource.
	/// </summary>
	public void clickSound() {
		if(PlayerPrefs.GetString("SoundOn") == "True"){
			GetComponent<AudioSource>().PlayOneShot(btnClickSound, 2F);
		}
	}
	#endregion
	
	
	void HelpGameObjectOn(){
		if(helpGameObject){
			helpGameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Shows the banner and interstitial only on Android, when not ads-free and not in VR.
	/// </summary>
	void ShowMissionCompleteADs(){
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android && !VR_nonVRSelector.isVR_Control){
			AdsManager.Instance.showBanner();
			AdsManager.Instance.ShowInterstitail();
		}
		
	}
	
	/// <summary>
	/// Sets full health directly, without using any stored health kits.
	/// </summary>
	public void RefillPlayerHealth(){
		FPSPlayer_script.hitPoints = 1000;
			print("RefillPlayerHealth");
	}
	
}
