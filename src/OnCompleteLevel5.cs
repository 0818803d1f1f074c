/*
 * Plays the end-of-mission sequence. Start turns on the fader, hides the player rig, weapon,
 * radar, arrow, joystick and crosshair for the current VR or non-VR mode, and schedules three
 * timed steps. At 2.7 s the helicopter is moved to its end pose and flies off while the end camera
 * drifts. At 4 s the final chat audio starts. At 18 s the mission is flagged cleared and the
 * matching complete canvas is shown, and in VR the game advances on its own 3 s later.
 */
using UnityEngine;

public class OnCompleteLevel5 : MonoBehaviour
{

	public GameObject FaderGO;
	public GameObject MC_CameraGO,MC_Camera_Vr;
	public GameObject joystickGO;
	public GameObject Heli;
	public GameObject missionCompleteCanvas,missionCompleteCanvas_Vr;

    bool isFly;
    GameObject crossHairClone;
    public GameObject radar;

    public GameObject arrowHeadGO;
    public GameObject crossHairGO;
    public GameObject heliPos_MC;

    public GameObject gamePlayCanvas;
    public GameObject BGMusic;
    public GameObject FinalChatAudio;

	// Use this for initialization
	void Start ()
	{
		FaderGO.SetActive (true);

        // Invoke counts scaled time, so all three steps wait for as long as timeScale is 0.
        Invoke("MC_CameraGOActive", 2.7f);
        Invoke("PlayFinalAudioChat", 4f);
		Invoke("MissionComplete",18f); 


        // The lookup uses the exact clone name, and the result is used without a null check, so an
        // active object with that name must exist when Start runs.
        crossHairClone = GameObject.Find("Crosshair(Clone)");

        if (VR_nonVRSelector.isVR_Control)
        {

            ControlsSelectionGameplay.Static.Vr_FPSPlayerGO.SetActive(false);
            ControlsSelectionGameplay.Static.Vr_playerWeapon.SetActive(false);
           
            GameController_TLC2.Static.radarParentL_Vr.SetActive(false);
            GameController_TLC2.Static.radarParentR_Vr.SetActive(false);

            ControlsSelectionGameplay.Static.vrArrowHead.SetActive(false);

            ControlsSelectionGameplay.Static.Vr_FPsCam.SetActive(false);
        }
        else
        {
  
            ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO.SetActive(false);
            ControlsSelectionGameplay.Static.Non_VR_playerWeapon.SetActive(false);

            GameController_TLC2.Static.radarParent.SetActive(false);
            ControlsSelectionGameplay.Static.non_vr_ArrowHead.SetActive(false);

            ControlsSelectionGameplay.Static.Non_Vr_FPsCam.SetActive(false);
        }
        
        joystickGO.SetActive(false);
        crossHairClone.SetActive(false);
        crossHairGO.SetActive(false);

        if (arrowHeadGO)
        {
            arrowHeadGO.SetActive(false);
        }
        radar.SetActive(false);



    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isFly)
        {
            // Translate works in the helicopter's local axes: each second it climbs 0.5 units and
            // moves 5 units back along its own z. By the 18 s mark (15.3 s of flight) that is
            // about 7.65 units up and 76.5 units back, and the motion continues because isFly is
            // never cleared.
            Heli.transform.Translate(0, Time.deltaTime*0.5f, (-Time.deltaTime) * 5);
			if (VR_nonVRSelector.isVR_Control) {
				// The end camera drifts only 0.01 units per second on x and y, which makes a slow
				// pan rather than a follow.
				MC_Camera_Vr.transform.Translate (Time.deltaTime * 0.01f, Time.deltaTime * 0.01f, 0);
			} else {
				MC_CameraGO.transform.Translate (Time.deltaTime * 0.01f, Time.deltaTime * 0.01f, 0);
			}

        }
	}


	void MC_CameraGOActive()
	{
		
        isFly = true;
        // Snapping to heliPos_MC first gives the flight in Update a fixed starting pose.
        Heli.transform.position = heliPos_MC.transform.position;
        Heli.transform.rotation = heliPos_MC.transform.rotation;
        gamePlayCanvas.SetActive(false);
		if (VR_nonVRSelector.isVR_Control) {
			MC_Camera_Vr.SetActive (true);
		} else {
			MC_CameraGO.SetActive (true);
		}
        Heli.GetComponent<AudioSource>().volume = 0.2f;
        BGMusic.SetActive(false);
	}

    void PlayFinalAudioChat()
    {
        FinalChatAudio.SetActive(true);
    }


	void MissionComplete()
	{	
        // level5Clear is stored as the string "true" only when the loaded scene is Level5_TLC.
        if(Application.loadedLevelName == "Level5_TLC")
        {
            PlayerPrefs.SetString("level5Clear", "true");
        }

        // The five TLC scene names route the cleared flag to GameController_TLC2, and every other
        // scene uses MissionManager. Both branches make the same canvas choice.
        if (Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName == "Level2_TLC" || Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
        {
            GameController_TLC2.isMCleared = true;
            if (VR_nonVRSelector.isVR_Control)
            {
                missionCompleteCanvas_Vr.SetActive(true);
            }
            else
            {
                missionCompleteCanvas.SetActive(true);
            }
            print("GameController_TLC2");
        }
        else
        {
            MissionManager.isMCleared = true;
            if (VR_nonVRSelector.isVR_Control)
            {
                missionCompleteCanvas_Vr.SetActive(true);
            }
            else
            {
                missionCompleteCanvas.SetActive(true);
            }
            print("MissionManager");
        }


        // Only VR advances on its own, calling NextClicked 3 s after the canvas appears.
        if (VR_nonVRSelector.isVR_Control)
        {
            Invoke("LEvlecom", 3f);
        }
	}

    public void LEvlecom()
    {
        GameController_TLC2.Static.NextClicked();
    }
}
