/*
 * Drives the control-setup panel. On enable it picks gyro or gamepad mode from the static
 * InputControl flags and the connected joysticks, then syncs the tick marks, gamepad status text,
 * gyro toggle and sensitivity slider. Its button handlers save the slider to the PlayerSensitivity
 * pref and leave the panel by loading a scene, reopening the pause panel or returning to the mode
 * selector. SelectGamepad and SelectGyro always set the gamepad and gyro flags as opposites, and
 * OnEnable also calls them, so the UI fields must be assigned before the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewVR_ControllerSensitivity : MonoBehaviour
{
    public GameObject SliderVal;
    public GameObject GamepadTick;
    public GameObject TouchpadTick;

    public Button GamepadButton;
    public GameObject GamepadConnectedText;
    public GameObject GamepadDisconnectedText;

    public GameObject[] OfftheseThings;
    public GameObject PausePanelGO;
    public Toggle GyroToggleButton;

    public GameObject UseGyroforAim_Label;
    public GameObject UseTiltForAim_Label;
    public GameObject DeactiveSlider;

    public GameObject VR_NONVR_SelectorGO;
    public GameObject FPS_MainGO;
    public Text GyroNotSupported;

    void OnEnable()
    {
        // If none of the three flags is set, or only gyro is set, the panel falls back to gyro.
        // Gamepad alone keeps gamepad, and touch alone switches to gyro only in VR. Any other
        // combination, such as touch alone outside VR, calls neither method and is resolved by the
        // else branch further down.
        if ((!InputControl.PlayWithGamepad && !InputControl.PlayWithGyrocontrols && !InputControl.PlayWithTouchControls)
            || (!InputControl.PlayWithGamepad && InputControl.PlayWithGyrocontrols && !InputControl.PlayWithTouchControls))
        {
            SelectGyro();
        }

        else if (InputControl.PlayWithGamepad && !InputControl.PlayWithGyrocontrols && !InputControl.PlayWithTouchControls)
        {
            SelectGamepad();
        }


        else if (InputControl.PlayWithTouchControls && !InputControl.PlayWithGamepad && !InputControl.PlayWithGyrocontrols && VR_nonVRSelector.isVR_Control)
            SelectGyro();

        StopAds();

        // GetFloat returns 0 when the key has never been saved, so on a first run the slider is
        // set to 0, clamped to the slider's own range.
        SliderVal.GetComponent<Slider>().value=PlayerPrefs.GetFloat ("PlayerSensitivity");

        // The notice appears only when VR mode is on and the device has no gyroscope. Nothing here
        // hides it again.
        if(VR_nonVRSelector.isVR_Control)
        if (!SystemInfo.supportsGyroscope)
        { 
            GyroNotSupported.enabled=true;
        }

        Invoke("EventsystemSetting_NonVR",0);

        // The label wording follows the hardware: the gyroscope label when one exists, otherwise
        // the tilt label.
        if(SystemInfo.supportsGyroscope)
        {
        UseGyroforAim_Label.SetActive(true);
        UseTiltForAim_Label.SetActive(false);
        }
        else
        {
          UseGyroforAim_Label.SetActive(false);
          UseTiltForAim_Label.SetActive(true);
        }


        GamepadTick.SetActive(InputControl.PlayWithGamepad);
        TouchpadTick.SetActive(InputControl.PlayWithGyrocontrols);

        // Only the first joystick name is checked, and an empty name is handled the same as having
        // no joystick at all.
        if (Input.GetJoystickNames().Length>0)
        {
            string[] sticks = Input.GetJoystickNames();
            Debug.Log(sticks[0]);

            if(sticks[0].Equals(string.Empty)==true)
            {
                GamepadButton.interactable = false;
                GamepadConnectedText.SetActive(false);
                GamepadDisconnectedText.SetActive(true);
                GyroToggleButton.gameObject.SetActive(false);
            }
            else
            {
                GamepadButton.interactable = true;
                GamepadDisconnectedText.SetActive(false);
                GamepadConnectedText.SetActive(true);
                GyroToggleButton.gameObject.SetActive(true);
            }
        }
        else
        {
            GamepadButton.interactable = false;
            GamepadConnectedText.SetActive(false);
            GamepadDisconnectedText.SetActive(true);
            GyroToggleButton.gameObject.SetActive(false);
        }

        // After the selection above, this branch runs whenever gyro or gamepad is set. Its checks
        // override the joystick status just shown: the gamepad flag forces the connected state,
        // and the gyro flag hides the toggle.
        if (InputControl.PlayWithGyrocontrols || InputControl.PlayWithGamepad)
        {
            GamepadTick.SetActive(InputControl.PlayWithGamepad);
            // In VR the touchpad tick keeps the value set above instead of being set again here.
            if(!VR_nonVRSelector.isVR_Control) 
			TouchpadTick.SetActive(InputControl.PlayWithGyrocontrols);
        if (InputControl.PlayWithGamepad)
        {
            GamepadButton.interactable =true;
            GamepadDisconnectedText.SetActive(false);
            GamepadConnectedText.SetActive(true);
            GyroToggleButton.gameObject.SetActive(true);
        }

        if (InputControl.PlayWithGyrocontrols)
        {
            GyroToggleButton.gameObject.SetActive(false);
        }
            
           

        }
        else
        {
            // This is reached only when neither gyro nor gamepad is set, for example touch alone
            // outside VR. A non-empty first joystick name selects gamepad, anything else selects
            // gyro, and the ticks are then redrawn from the new flags.
            if(Input.GetJoystickNames().Length>0)
            {

                string[] sticks = Input.GetJoystickNames();
                Debug.Log(sticks[0]);

                if (sticks[0].Equals(string.Empty)==true)
                {
                    InputControl.PlayWithGyrocontrols = true;
                    InputControl.PlayWithGamepad = false;
                    GamepadConnectedText.SetActive(false);
                    GamepadDisconnectedText.SetActive(true);
                    GyroToggleButton.gameObject.SetActive(false);
                }

                else
                {
                    InputControl.PlayWithGyrocontrols = false;
                    InputControl.PlayWithGamepad = true;
                    GamepadDisconnectedText.SetActive(false);
                    GamepadConnectedText.SetActive(true);
                    GyroToggleButton.gameObject.SetActive(true);
                }


            }
            else
            {
                InputControl.PlayWithGyrocontrols = true;
                InputControl.PlayWithGamepad = false;
                GamepadConnectedText.SetActive(false);
                GamepadDisconnectedText.SetActive(true);
                GyroToggleButton.gameObject.SetActive(false);
            }


            GamepadTick.SetActive(InputControl.PlayWithGamepad);
            TouchpadTick.SetActive(InputControl.PlayWithGyrocontrols);
        }



    }

    void StopAds()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    public void BackToLevelselction()
    {
        Application.LoadLevel("LevelSelectionStarter");
    }

    /// <summary>
    /// This returns to the VR/non-VR chooser and clears the static VR flag, so the next OnEnable
    /// takes its non-VR paths.
    /// </summary>
    public void BackTOMainSelector()
    {
        VR_NONVR_SelectorGO.SetActive(true);
        VR_nonVRSelector.isVR_Control = false;
        gameObject.SetActive(false);
    }

    public void SensitivityOK()
    {
        PlayerPrefs.SetFloat ("PlayerSensitivity",SliderVal.GetComponent<Slider>().value);
        // The time scale must be back at 1 before the delayed load below, because Invoke counts
        // scaled time and would never fire while timeScale is 0.
        Time.timeScale = 1;

            if (FPS_MainGO)
            {
                FPS_MainGO.SetActive(true);
            }

        EventsystemSettingVR();

        Invoke("LoadNextLevel", 0.5f);

	}

    void LoadNextLevel()
    {
        Application.LoadLevel("LevelSelectionMapNew");
    }

    /// <summary>
    /// This is the pause-menu variant. It saves the slider but leaves timeScale unchanged, reopens
    /// the pause panel if one is assigned, and hides this panel.
    /// </summary>
    public void SensitivityOKAtPause()
    {
        PlayerPrefs.SetFloat("PlayerSensitivity", SliderVal.GetComponent<Slider>().value);
        EventsystemSetting_NonVR();

        if (PausePanelGO)
        {
            PausePanelGO.SetActive(true);
        }

        ShowAds();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// This saves and loads the map scene at once, with no delay and no FPS_MainGO or event-system
    /// step.
    /// </summary>
    public void NEWSensitivityOK()
    {
        PlayerPrefs.SetFloat("PlayerSensitivity", SliderVal.GetComponent<Slider>().value);
        Time.timeScale = 1;

        Application.LoadLevel("LevelSelectionMapNew");
    }

    void ShowAds()
	{
    }

    #region //Corousel  selectors

    /// <summary>
    /// The flags are set as a pair so that only gamepad is on. The ticks mirror the flags, and the
    /// gyro toggle is shown.
    /// </summary>
    public void SelectGamepad()
    {
        InputControl.PlayWithGyrocontrols = false;
        InputControl.PlayWithGamepad = true;
        GamepadTick.SetActive(InputControl.PlayWithGamepad);
        TouchpadTick.SetActive(InputControl.PlayWithGyrocontrols);
        GyroToggleButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// This forces the gyro toggle's isOn to false and hides it. A device with no gyroscope also
    /// gets the not-supported notice.
    /// </summary>
    public void SelectGyro()
    {
        InputControl.PlayWithGamepad = false;
        InputControl.PlayWithGyrocontrols = true;
        GamepadTick.SetActive(InputControl.PlayWithGamepad);
        TouchpadTick.SetActive(InputControl.PlayWithGyrocontrols);
        GyroToggleButton.isOn = false;
        GyroToggleButton.gameObject.SetActive(false);

        if (!SystemInfo.supportsGyroscope)
        {
            GyroNotSupported.enabled=true;
        }

    }

    /// <summary>
    /// A checked toggle sets the gyro flag, hides the sensitivity slider and shows the
    /// DeactiveSlider object in its place; unchecking reverses all three. The gamepad flag is not
    /// touched.
    /// </summary>
    public void ToggleGyro()
    {
        InputControl.PlayWithGyrocontrols = GyroToggleButton.isOn;

        SliderVal.SetActive(!GyroToggleButton.isOn);
        DeactiveSlider.SetActive(GyroToggleButton.isOn);

    }

    #endregion

    void EventsystemSettingVR()
    {
    }

    void EventsystemSetting_NonVR()
    {
    }

}
