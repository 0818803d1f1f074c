/*
 * Sets up the player rig at scene start according to whether VR control was chosen. Awake
 * publishes this instance in Static. Start handles a pending level restart and turns on the VR rig
 * right away, while non-VR play waits for StartBtnClick.
 */
using UnityEngine;

public class ControlsSelectionGameplay : MonoBehaviour
{
    /// <summary>
    /// Holds the instance whose Awake ran most recently.
    /// </summary>
    public static ControlsSelectionGameplay Static;
    public GameObject VRfps;
    public GameObject nonVRfps;

    public GameObject Vr_FPSPlayerGO;
    public GameObject non_vr_FPSPlayerGO;
    public GameObject Vr_playerWeapon;
    public GameObject Non_VR_playerWeapon;
    public GameObject Vr_FPsCam;
    public GameObject Non_Vr_FPsCam;
    public GameObject vrArrowHead;
    public GameObject non_vr_ArrowHead;
    public GameObject Lcamera, Rcamera;

    void Awake()
    {
        Static = this;
    }

    // Use this for initialization
    void Start()
    {
        if (GameController_TLC2.levelRestart == true)
        {
            // The restart flag is cleared before the description is skipped, so it applies to a
            // single load.
            GameController_TLC2.levelRestart = false;
            MDescription_TLC.Static.SkipDescription();
        }
        if (VR_nonVRSelector.isVR_Control == true)
        {
            if (VRfps)
            {
                VRfps.SetActive(true);
            }
        }
    }

    public void StartBtnClick()
    {
        if (VR_nonVRSelector.isVR_Control == true)
        {
            // In VR the button turns on the left and right cameras; the VR rig was already enabled
            // in Start.
            Lcamera.SetActive(true);
            Rcamera.SetActive(true);
        }
        else
        {
            if (nonVRfps)
            {
                nonVRfps.SetActive(true);
            }
        }
    }
}
