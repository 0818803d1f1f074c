/*
 * Runs a level's opening description phase for both the PC and VR camera setups, then hands over
 * to gameplay. Each time the component is enabled, it moves the description cameras to the next
 * entry of cameraPositions. Once the list is used up, it ends the phase. Start unpauses time, may
 * turn on music, shows the camera for the current mode, and a second later shows the conversation
 * box. SkipDescription can be triggered by running out of positions, by the L key, or from other
 * scripts through Static; it turns on gameplay objects, and a second later radarCamActive swaps
 * the description cameras for the radar cameras.
 */
using UnityEngine;

public class MDescription_TLC : MonoBehaviour
{
    //////////////////// Description Camera Make In Inspector ////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////////////////
    public static MDescription_TLC Static;
    public GameObject[] cameraPositions;
    public GameObject DescriptionCamera; //main camera use
    public GameObject VrDesCam;         //vr camera
    public GameObject VrDesCam2;         //vr camera r
    public GameObject descConvoBox; //main camera UI
    public GameObject vrdescConvoBox;    //vr ui
    public GameObject gamePlayCanvas;   //main camera gameplay UI

    public GameObject radarCamera;      //mainc camera radar

    public GameObject LradarCamera;     //vr camera radar
    public GameObject RradarCamera;     //vr camera2 radar

    public GameObject descriptionCanvas;    //description ui for mouse look
    //////////////////// Description Camera Make In Inspector ////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////////////////



    [HideInInspector]
    public GameObject AllWeapons;
    public GameObject JoystickGO;
    public GameObject GameControllerGO;     //ps4 controller
    public GameObject[] DescriptionSounds;
    public GameObject BGMusic;
    [HideInInspector]
    public GameObject crossHairClone;
    public GameObject TimeManager;
    /// <summary>
    /// Starts at -1 so the first enable moves to index 0. With three positions, the first three
    /// enables use indices 0, 1 and 2, and the fourth calls SkipDescription.
    /// </summary>
    private int currentCamPos = -1;

    private void Awake()
    {
        // A later instance's Awake replaces this reference, so Static points at the most recently
        // awakened instance.
        Static = this;
    }

    private void OnEnable () {
        // The check comes before the increment, so the index never goes past Length - 1. An empty
        // array skips straight away on the first enable, which runs before Start.
        if (currentCamPos < cameraPositions.Length - 1)
        {
            currentCamPos++;
            if (DescriptionCamera != null)  //for pc
            {
                DescriptionCamera.transform.position = cameraPositions[currentCamPos].transform.position;
                DescriptionCamera.transform.rotation = cameraPositions[currentCamPos].transform.rotation;
            }
            if (VrDesCam != null)    //vr
            {
                VrDesCam.transform.position = cameraPositions[currentCamPos].transform.position;
                VrDesCam.transform.rotation = cameraPositions[currentCamPos].transform.rotation;

                // The second VR camera is only positioned when VrDesCam is assigned.
                if (VrDesCam2 != null)
                {
                    VrDesCam2.transform.position = cameraPositions[currentCamPos].transform.position;
                    VrDesCam2.transform.rotation = cameraPositions[currentCamPos].transform.rotation;
                }
            }
            
        }
        else
        {
            SkipDescription();
        }
    }
    void Start()
    {
        // Invoke counts scaled time, so a timeScale of 0 would hold back both delayed calls.
        Time.timeScale = 1;  //make sure game does not start paused. 

        Invoke("DescriptionCanvasActive", 1);     //delay canvas object

        //========================== Start Game With Music
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            if (BGMusic)
            {
                BGMusic.SetActive(true);
            }
        }
        //========================== Start Game With Music

        //========================== Crosshair
        if (GameObject.Find("Crosshair(Clone)"))
        {
            crossHairClone = GameObject.Find("Crosshair(Clone)");
        }
        //========================== Crosshair

        if (VR_nonVRSelector.isVR_Control)   //vr
        {
            // Unlike the other uses of these fields, the VR branch has no null check here.
            VrDesCam.SetActive(true);
            VrDesCam2.SetActive(true);
        }
        else
        {
            DescriptionCamera.SetActive(true);
        }
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            SkipDescription();
        }
    }

    /// <summary>
    /// Runs one second after Start. It shows the conversation box for the current mode and hides
    /// the crosshair while the description plays; SkipDescription shows the crosshair again.
    /// </summary>
    void DescriptionCanvasActive()
    {
        if (VR_nonVRSelector.isVR_Control)   //vr
        {
            if (vrdescConvoBox)
            {
                vrdescConvoBox.SetActive(true);
            }
        }
        else     //pc
        {
            if (descConvoBox)
            {
                descConvoBox.SetActive(true);
            }
        }
        if (crossHairClone)
        {
            crossHairClone.GetComponent<GUITexture>().enabled = false;
        }
    }

    public void SkipDescription(){

        // Tells ControlsSelectionGameplay to start play before the gameplay objects below are
        // turned on.
        ControlsSelectionGameplay.Static.StartBtnClick();
        // A skip within Start's first second drops the pending conversation box and crosshair hide.
        CancelInvoke("DescriptionCanvasActive");

        // The camera swap is delayed by one second of scaled time, so the description view stays
        // up briefly after a skip.
        Invoke("radarCamActive", 1);     //delay radar active


        if (GameControllerGO)
        {
            GameControllerGO.SetActive(true);
        }

        if (!VR_nonVRSelector.isVR_Control)  //pc
        {
            gamePlayCanvas.SetActive(true);
        }

        if (AllWeapons){

			AllWeapons.SetActive (true);

		}

        if(JoystickGO){

			JoystickGO.SetActive (true); 

		}

        if (crossHairClone)
        {
            crossHairClone.GetComponent<GUITexture>().enabled = true;
        }

        // Every entry must be assigned, because a null entry throws before the editor log line
        // runs.
        for (int i = 0; i < DescriptionSounds.Length; i++)
        {
            DescriptionSounds[i].SetActive(false);
        }

        if (Application.platform == RuntimePlatform.WindowsEditor)
            print("SkipBtnClick");
    }

    /// <summary>
    /// Turns on the radar cameras for the current mode only, then deactivates every assigned
    /// description camera and canvas, whichever mode is active.
    /// </summary>
    public void radarCamActive()
    {
        if (!VR_nonVRSelector.isVR_Control)   //pc
        {
             if (radarCamera)
            {
                 radarCamera.SetActive (true);
            }
        }
        else
        {
             if (LradarCamera)
             {
                 LradarCamera.SetActive(true);
             }
             if (RradarCamera)
             {
                 RradarCamera.SetActive(true);
             }
        }

        if (DescriptionCamera)      //pc
        {
             DescriptionCamera.SetActive (false);
        }

         if (descriptionCanvas)  //mouse look
         {
             descriptionCanvas.SetActive (false);
         }

         if (VrDesCam)           //vr
         {
             VrDesCam.SetActive (false);
         }
        if (VrDesCam2)           //vr2
        {
            VrDesCam2.SetActive(false);
        }

    }

}
