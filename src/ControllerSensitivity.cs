/*
 * Drives the control setup screen: it shows the saved look sensitivity, offers gyro or tilt, and
 * picks gamepad or touch controls, keeping the choice in InputControl's static flags. OnEnable
 * fills the screen from PlayerPrefs, device capabilities and connected joysticks. The Select and
 * Toggle methods are UI callbacks that change the flags. SensitivityOK or SensitivityOKAtPause
 * then saves the slider value and applies the choice: the first loads the level map, the second
 * returns to the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics.Experimental;

public class ControllerSensitivity : MonoBehaviour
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
    public GameObject ActiveGYRO_Label;
    public GameObject ActiveTilt_Label;
    public GameObject DeactiveSlider;
    public GameObject VR_NON_VR_Selector;
    public GameObject BlackBGGo;
    public GameObject FPS_MainGO;
    public GameObject N_VR_T_GamePlayButtons;

    void OnEnable()
    {
        AnalyticsEvent.ScreenVisit("ControlSelectionScreen", null);
        // Seeds a default of 1 on first run, so the slider read below always finds a stored value.
        if (!PlayerPrefs.HasKey("PlayerSensitivity"))
        {
            PlayerPrefs.SetFloat("PlayerSensitivity", 1f);
        }
        StopAds();

        SliderVal.GetComponent<Slider>().value = PlayerPrefs.GetFloat("PlayerSensitivity");

		//GYRO :::::
		
		if (SystemInfo.supportsGyroscope)
		{			
			// Only one of the two labels is shown, depending on whether the device reports a
			// gyroscope.
			ActiveGYRO_Label.SetActive (true);
			ActiveTilt_Label.SetActive(false);
		}
		else
		{			
			ActiveGYRO_Label.SetActive (false);
			ActiveTilt_Label.SetActive(true);
		}

		// DeactiveSlider is shown in place of the sensitivity slider while the gyro toggle is on,
		// and the reverse when it is off.
		SliderVal.SetActive(!GyroToggleButton.isOn);
		DeactiveSlider.SetActive(GyroToggleButton.isOn);
		
		//Joystick Detection
        if (Input.GetJoystickNames().Length > 0)
        {
            string[] sticks = Input.GetJoystickNames();
			Debug.Log(sticks[0]);
			
            // Only the first joystick name is examined. An empty name there is treated as no
            // gamepad, the same as an empty list.
            if (sticks[0].Equals(string.Empty))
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

        // Get Device Type By Joystic Detection
        if (InputControl.PlayWithTouchControls || InputControl.PlayWithGamepad)
        {

            // A scheme chosen earlier (either flag set) wins over detection. The ticks follow it,
            // and a gamepad choice shows the gamepad as connected even when detection above said
            // otherwise.
            GamepadTick.SetActive(InputControl.PlayWithGamepad);
            TouchpadTick.SetActive(InputControl.PlayWithTouchControls);
            if (InputControl.PlayWithGamepad)
            {
                GamepadButton.interactable = true;
                GamepadDisconnectedText.SetActive(false);
                GamepadConnectedText.SetActive(true);
                GyroToggleButton.gameObject.SetActive(true);
            }
            if (InputControl.PlayWithTouchControls)
            {
				GyroToggleButton.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no earlier choice, detection decides: a named first joystick selects gamepad,
            // otherwise touch, and exactly one flag ends up true.
            if (Input.GetJoystickNames().Length > 0)
            {
                string[] sticks = Input.GetJoystickNames();
                Debug.Log(sticks[0]);
                if (sticks[0].Equals(string.Empty))
                {
                    InputControl.PlayWithTouchControls = true;
                    InputControl.PlayWithGamepad = false;
                    GamepadConnectedText.SetActive(false);
                    GamepadDisconnectedText.SetActive(true);
                    GyroToggleButton.gameObject.SetActive(false);
                }
                else
                {
                    InputControl.PlayWithTouchControls = false;
                    InputControl.PlayWithGamepad = true;
                    GamepadDisconnectedText.SetActive(false);
                    GamepadConnectedText.SetActive(true);
                    GyroToggleButton.gameObject.SetActive(true);
                }
            }
            else
            {
                InputControl.PlayWithTouchControls = true;
                InputControl.PlayWithGamepad = false;
                GamepadConnectedText.SetActive(false);
                GamepadDisconnectedText.SetActive(true);
                GyroToggleButton.gameObject.SetActive(false);
            }
            GamepadTick.SetActive(InputControl.PlayWithGamepad);
            TouchpadTick.SetActive(InputControl.PlayWithTouchControls);
        }
    }

    private void StopAds()
    {
        if (Application.platform == RuntimePlatform.Android)
		{
			
        }
    }

    public void BackToLevelselction()
    {
        Application.LoadLevel("LevelSelectionStarter");
    }

    public void SensitivityOK()
    {
        // Stores the slider value under the same key that OnEnable reads.
        PlayerPrefs.SetFloat("PlayerSensitivity", SliderVal.GetComponent<Slider>().value);
        // Restores normal time. Invoke counts scaled time, so the 0.5 s LoadNextLevel delay below
        // would not pass while time is stopped.
        Time.timeScale = 1;

        if (InputControl.PlayWithGamepad)
        {
            // OfftheseThings are hidden for gamepad play and shown for touch; unassigned entries
            // are skipped.
            for (int i = 0; i < OfftheseThings.Length; i++)
            {
                if (OfftheseThings[i])
                    OfftheseThings[i].SetActive(false);
            }
        }
        if (InputControl.PlayWithTouchControls)
        {

            for (int i = 0; i < OfftheseThings.Length; i++)
            {
                if (OfftheseThings[i])
                    OfftheseThings[i].SetActive(true);
            }
        }
        InputControl.PlayWithGyrocontrols = GyroToggleButton.isOn;

        // The extra touch buttons are turned on only outside VR, and only for touch play without a
        // gamepad.
        if (VR_nonVRSelector.isVR_Control == false)
        {
            if (InputControl.PlayWithTouchControls == true && InputControl.PlayWithGamepad == false)
            {

                N_VR_T_GamePlayButtons.SetActive(true);
            }
        }


        if (FPS_MainGO)
        {
            FPS_MainGO.SetActive(true);
        }
        Invoke("LoadNextLevel", 0.5f);

    }

    private void LoadNextLevel()
    {
        Application.LoadLevel("LevelSelectionMapNew");
    }

    /// <summary>
    /// Saves and applies the choice like SensitivityOK but leaves the time scale and the scene as
    /// they are; instead it shows the pause panel and hides this screen.
    /// </summary>
    public void SensitivityOKAtPause()
    {
        PlayerPrefs.SetFloat("PlayerSensitivity", SliderVal.GetComponent<Slider>().value);
        if (InputControl.PlayWithGamepad)
        {
            for (int i = 0; i < OfftheseThings.Length; i++)
            {
                if (OfftheseThings[i])
                    OfftheseThings[i].SetActive(false);
            }
        }
        if (InputControl.PlayWithTouchControls)
        {

            for (int i = 0; i < OfftheseThings.Length; i++)
            {
                if (OfftheseThings[i])
                    OfftheseThings[i].SetActive(true);
            }
        }
        InputControl.PlayWithGyrocontrols = GyroToggleButton.isOn;
        if (PausePanelGO)
        {
            PausePanelGO.SetActive(true);
        }
		ShowAds();

        gameObject.SetActive(false);
    }

    private void ShowAds()
    {
        if (Application.platform == RuntimePlatform.Android)
		{

        }
    }

	public void SelectGamepad(){
		InputControl.PlayWithTouchControls = false;
		InputControl.PlayWithGamepad = true;
		GamepadTick.SetActive (InputControl.PlayWithGamepad);
		TouchpadTick.SetActive (InputControl.PlayWithTouchControls);
		GyroToggleButton.gameObject.SetActive(true);
	}
	
	public void SelectTouchpad(){

		InputControl.PlayWithGamepad = false;
		InputControl.PlayWithTouchControls = true;
		GamepadTick.SetActive (InputControl.PlayWithGamepad);
		TouchpadTick.SetActive (InputControl.PlayWithTouchControls);
		// Choosing touch also clears gyro, both on the toggle and in InputControl, and hides the
		// toggle.
		GyroToggleButton.isOn = false;
		GyroToggleButton.gameObject.SetActive(false);
		InputControl.PlayWithGyrocontrols = false;
	}

	public void ToggleGyro(){
		InputControl.PlayWithGyrocontrols = GyroToggleButton.isOn;
		// Repeats the slider swap done in OnEnable.
		SliderVal.SetActive(!GyroToggleButton.isOn);
		DeactiveSlider.SetActive(GyroToggleButton.isOn);
	}

    public void BackButton()
    {
        // Returns to the VR/non-VR selection screen.
        VR_NON_VR_Selector.SetActive(true);
        this.gameObject.SetActive(false);
    }

}
