/*
 * Runs a timed mission ending. Start hides the player rig, weapon, radar, arrow, joystick,
 * crosshair and bomb beep, and takes the VR or non-VR clear panel from GameController_TLC2. At 2.7
 * s the helicopter is hidden and the end camera and heli view are shown. At 6 s the bomb-start
 * flag is raised, and at 8.5 s the mission is flagged cleared and the panel is shown. At 17 s the
 * camera stops rising.
 */
using UnityEngine;

public class OnCompletionLevel3 : MonoBehaviour
{
    public GameObject joystickGO;
    public GameObject faderGO;
    public GameObject missionCompleteCanvas;
    public GameObject heli;
    GameObject crossHairClone;
    public GameObject bombBeep;
    public GameObject radar;
    [HideInInspector]
    public GameObject arrowHeadGO;
    public GameObject crossHairGO;

    [Header("GameObecjy Variable")]
    public GameObject heliView;
   	public GameObject heliView_Vr;
    public GameObject MC_Camera;
	public GameObject MC_Camera_Vr;
    
    /// <summary>
    /// This starts true, so the end camera rises from the first frame, before it is shown at 2.7 s,
    /// until isFlyUpFalse runs at 17 s.
    /// </summary>
    bool isFlyUp = true;

    // Use this for initialization
    void Start()
    {
        crossHairClone = GameObject.Find("Crosshair(Clone)");

        #region//vr_nonVR

        if (VR_nonVRSelector.isVR_Control)
        {

            ControlsSelectionGameplay.Static.Vr_FPSPlayerGO.SetActive(false);
            ControlsSelectionGameplay.Static.Vr_playerWeapon.SetActive(false);
            // The inspector value of missionCompleteCanvas is replaced here by the controller's
            // panel for the current mode.
            missionCompleteCanvas = GameController_TLC2.Static.missionClearPanel_VR;
            GameController_TLC2.Static.radarParentL_Vr.SetActive(false);
            GameController_TLC2.Static.radarParentR_Vr.SetActive(false);

            ControlsSelectionGameplay.Static.vrArrowHead.SetActive(false);

        }
        else
        {

            ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO.SetActive(false);
            ControlsSelectionGameplay.Static.Non_VR_playerWeapon.SetActive(false);
            missionCompleteCanvas = GameController_TLC2.Static.missionClearPanel;
            GameController_TLC2.Static.radarParent.SetActive(false);
            ControlsSelectionGameplay.Static.non_vr_ArrowHead.SetActive(false);
        }
        #endregion

        joystickGO.SetActive(false);
        faderGO.SetActive(true);
        crossHairClone.SetActive(false);

        bombBeep.SetActive(false);
        crossHairGO.SetActive(false);

        Invoke("ActiveNewCamera", 2.7f);
        Invoke("ExplodeBombs", 6);
        Invoke("MissionComplete", 8.5f);
        Invoke("isFlyUpFalse", 17f);

    }

    // Update is called once per frame
    void Update()
    {
        if (isFlyUp)
        {

			if (VR_nonVRSelector.isVR_Control) {
				// The camera moves 2 units per second along its own y axis, about 34 units over
				// the 17 s before isFlyUp is cleared.
				MC_Camera_Vr.transform.Translate (0, Time.deltaTime * 2, 0);
			} else {
				MC_Camera.transform.Translate (0, Time.deltaTime * 2, 0);
			}
            
        }
    }

    void ActiveNewCamera()
    {
       
        heli.SetActive(false);
   
		if (VR_nonVRSelector.isVR_Control) {
			heliView_Vr.SetActive (true);
			MC_Camera_Vr.SetActive (true);
            // Both branches turn off the non-VR FPS camera.
            ControlsSelectionGameplay.Static.Non_Vr_FPsCam.SetActive(false);
		} else {
			heliView.SetActive (true);
			MC_Camera.SetActive (true);
            ControlsSelectionGameplay.Static.Non_Vr_FPsCam.SetActive(false);
		}
    }

    void ExplodeBombs()
    {
        // The same five-scene test as in MissionComplete decides which controller gets the
        // bomb-start flag; every other scene goes to MissionManager.
        if (Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName == "Level2_TLC" || Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
        {
            GameController_TLC2.mission3CompleteBombStart = true;
            print("GameController_TLC2");
        }
        else
        {
            MissionManager.mission3CompleteBombStart = true;
            print("MissionManager");
        }

    }
    
    void MissionComplete()
    {
        if (Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName == "Level2_TLC" || Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
        {
            GameController_TLC2.isMCleared = true;
            missionCompleteCanvas.SetActive(true);
        }
        else
        {
            MissionManager.isMCleared = true;
            missionCompleteCanvas.SetActive(true);
        }

        // Only VR moves on by itself, through NextClicked, 3 s after the panel appears.
        if (VR_nonVRSelector.isVR_Control)
        {
            Invoke("LEvlecom", 3f);
        }
    }

    public void LEvlecom()
    {
        GameController_TLC2.Static.NextClicked();
    }

    void isFlyUpFalse()
    {
        isFlyUp = false;
    }
}
