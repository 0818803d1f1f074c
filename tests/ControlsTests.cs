/*
 * Tests the control selection screens, ControllerSensitivity and NewVR_ControllerSensitivity, and
 * the level map's MissionActivator. Screen<T> fills every public field of a screen by reflection
 * and then shows it, and the tests call its button methods directly. They check the InputControl
 * mode flags, which objects are shown, the saved sensitivity and the scene that loads afterwards.
 * Map makes the map scene's load build seven mission places, and Places turns their visibility
 * into a digit string so a whole map state fits in one assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : GameTest
{
	// A control screen as its canvas holds it, every field set; pause panel, mode selector, player and
	// gameplay controls hidden behind it; the gyro toggle's change calls ToggleGyro. Then shown (OnEnable).
	static T Screen<T>() where T : MonoBehaviour
	{
		var s = Go(typeof(T).Name, false).AddComponent<T>();
		// Only public fields are filled, and each gets a fresh object chosen by the field's
		// declared type.
		foreach (var f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(GameObject))
			{
				// This is a substring test against one space-separated string, so a field is
				// created inactive when its name appears anywhere in that text.
				var g = Go(f.Name, !"PausePanelGO VR_NON_VR_Selector VR_NONVR_SelectorGO FPS_MainGO N_VR_T_GamePlayButtons".Contains(f.Name));
				// Only SliderVal gets a Slider, which is what the Slider helper reads back.
				if (f.Name == "SliderVal") g.AddComponent<Slider>();
				f.SetValue(s, g);
			}
			else if (f.FieldType == typeof(GameObject[])) f.SetValue(s, new[] { Go("Joystick", false), Go("FireButton", false) });
			else
			{
				// Any other field type is added as a component of that type on a new active object
				// named after the field.
				var c = Go(f.Name).AddComponent(f.FieldType);
				// Text components start disabled, so an assertion such as GyroNotSupported.enabled
				// shows that the screen turned the label on.
				if (c is Text t) t.enabled = false;
				// Setting isOn in a test runs ToggleGyro through this listener. A UI Toggle raises
				// onValueChanged only when the value actually changes.
				if (c is Toggle g) g.onValueChanged.AddListener(_ => typeof(T).GetMethod("ToggleGyro").Invoke(s, null));
				f.SetValue(s, c);
			}
		}
		s.gameObject.SetActive(true);
		return s;
	}

	static Slider Slider(GameObject g) { return g.GetComponent<Slider>(); }

	// The level map scene: seven mission places (open, locked, current marker), blinker, music, fade.
	static MissionActivator Map()
	{
		// The builder ignores the scene name it is given, so whatever scene loads while it is set
		// gets a map.
		Host.SceneBuilder = n =>
		{
			var m = Go("Map").AddComponent<MissionActivator>();
			// There are seven slots per array, indexed 0 to 6 for missions 1 to 7.
			m.openPlaces = new GameObject[7]; m.closedPlaces = new GameObject[7]; m.currentPlaces = new GameObject[7];
			// Each current marker is placed at x = i*10+5, so mission 7 (i = 6) sits at (65,2,0).
			// That lets the blinker's position show which place is current.
			for (int i = 0; i < 7; i++)
			{
				(m.openPlaces[i] = Go("Mission" + (i + 1))).AddComponent<LevelPlanesFuncs>();
				m.closedPlaces[i] = Go("Locked" + (i + 1));
				(m.currentPlaces[i] = Go("Current" + (i + 1))).transform.position = new Vector3(i * 10 + 5, 2, 0);
			}
			// Music and fade start hidden so the tests can see the map turn them on.
			m.blinkerGO = Go("Blinker"); m.BGmusicGO = Go("Music", false); m.FadeInGO = Go("FadeIn", false);
		};
		Application.LoadLevel("LevelSelectionMapNew");
		// The test waits two frames after the load before reading MissionActivator.Static.
		Host.Frame(2);
		return MissionActivator.Static;
	}

	// Per place: 1 open, 2 locked, 4 current (sums if several show).
	static string Places(MissionActivator m)
	{
		// Each place becomes one digit. For example, an open place that is also current gives 1+4
		// = 5, and a place that is only locked gives 2.
		return string.Concat(Enumerable.Range(0, 7).Select(i => (m.openPlaces[i].activeSelf ? 1 : 0) + (m.closedPlaces[i].activeSelf ? 2 : 0) + (m.currentPlaces[i].activeSelf ? 4 : 0)));
	}

	[Fact]
	public void M10_ControlSelection()
	{
		// The scene is loaded first so the later checks can show it changing from ControlSelection
		// to the map.
		Host.LoadScene("ControlSelection");
		PlayerPrefs.SetFloat("PlayerSensitivity", 0.6f);
		// A single named joystick counts as a connected gamepad, so the screen starts in gamepad
		// mode with the gyro toggle offered.
		Host.Joysticks = new[] { "Wireless Gamepad" };
		var s = Screen<ControllerSensitivity>();
		Assert.Equal(0.6f, Slider(s.SliderVal).value);
		Assert.Contains("ScreenVisit ControlSelectionScreen", UnityEngine.Analytics.Experimental.AnalyticsEvent.Sent);
		Assert.True(InputControl.PlayWithGamepad && s.GamepadTick.activeSelf && s.GamepadButton.interactable && s.GamepadConnectedText.activeSelf && s.GyroToggleButton.gameObject.activeSelf && s.ActiveTilt_Label.activeSelf);
		Assert.False(s.TouchpadTick.activeSelf || s.GamepadDisconnectedText.activeSelf || s.ActiveGYRO_Label.activeSelf);
		s.GyroToggleButton.isOn = true;
		Assert.True(InputControl.PlayWithGyrocontrols && s.DeactiveSlider.activeSelf && !s.SliderVal.activeSelf);
		s.SelectTouchpad();
		Assert.True(s.TouchpadTick.activeSelf && InputControl.PlayWithTouchControls && s.SliderVal.activeSelf && !s.DeactiveSlider.activeSelf);
		// Choosing touchpad clears the gamepad and gyro flags and also turns the gyro toggle off.
		Assert.False(s.GamepadTick.activeSelf || s.GyroToggleButton.gameObject.activeSelf || s.GyroToggleButton.isOn || InputControl.PlayWithGyrocontrols || InputControl.PlayWithGamepad);
		Slider(s.SliderVal).value = 0.8f;
		s.SensitivityOK();
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("PlayerSensitivity"));
		Assert.True(s.OfftheseThings.All(g => g.activeSelf) && s.N_VR_T_GamePlayButtons.activeSelf && s.FPS_MainGO.activeSelf);
		// The scene change must land between 0.46 s and 0.52 s after SensitivityOK.
		Host.Run(0.46f);
		Assert.Equal("ControlSelection", Application.loadedLevelName);
		Host.Run(0.06f);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M10_DetectionPauseAndBack()
	{
		// A joystick entry with an empty name is treated as no gamepad.
		Host.Joysticks = new[] { "" };
		var s = Screen<ControllerSensitivity>();
		// No sensitivity was saved, so the screen is expected to store and show 1.
		Assert.Equal(1f, PlayerPrefs.GetFloat("PlayerSensitivity"));
		Assert.Equal(1f, Slider(s.SliderVal).value);
		Assert.True(InputControl.PlayWithTouchControls && s.TouchpadTick.activeSelf && s.GamepadDisconnectedText.activeSelf);
		Assert.False(InputControl.PlayWithGamepad || s.GamepadTick.activeSelf || s.GamepadButton.interactable || s.GyroToggleButton.gameObject.activeSelf);
		s.SelectGamepad();
		// Gamepad stays ticked on the next showing even though the joystick list is now empty.
		Host.Joysticks = new string[0];
		s.gameObject.SetActive(false); s.gameObject.SetActive(true);
		Assert.True(s.GamepadTick.activeSelf && s.GamepadButton.interactable && s.GamepadConnectedText.activeSelf && s.GyroToggleButton.gameObject.activeSelf);
		foreach (var g in s.OfftheseThings) g.SetActive(true);
		// A zero timeScale stands for the paused game that SensitivityOKAtPause returns to, and
		// that call must leave the game paused.
		Time.timeScale = 0;
		Slider(s.SliderVal).value = 0.3f;
		s.SensitivityOKAtPause();
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("PlayerSensitivity"));
		Assert.True(s.PausePanelGO.activeSelf && Time.timeScale == 0);
		Assert.False(s.gameObject.activeSelf || s.OfftheseThings.Any(g => g.activeSelf));
		s.gameObject.SetActive(true);
		s.SensitivityOK();
		// With gamepad chosen, SensitivityOK leaves the on-screen gameplay buttons hidden, unlike
		// the touchpad case in M10_ControlSelection.
		Assert.False(s.N_VR_T_GamePlayButtons.activeSelf);
		Host.Run(0.52f);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		// A new screen is built here because the previous one was hidden by BackButton's path and
		// the scene changed.
		s = Screen<ControllerSensitivity>();
		s.BackButton();
		Assert.True(s.VR_NON_VR_Selector.activeSelf && !s.gameObject.activeSelf);
		s.BackToLevelselction();
		Host.Frame();
		Assert.Equal("LevelSelectionStarter", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M11_VRControlSettings()
	{
		// In VR mode with a gyroscope present, the VR screen defaults to gyro aiming with the
		// touchpad ticked and a slider value of 0.
		VR_nonVRSelector.isVR_Control = true;
		Host.Joysticks = new[] { "Wireless Gamepad" };
		Host.Gyroscope = true;
		var s = Screen<NewVR_ControllerSensitivity>();
		Assert.True(InputControl.PlayWithGyrocontrols && s.TouchpadTick.activeSelf && s.UseGyroforAim_Label.activeSelf && s.GamepadButton.interactable && s.GamepadConnectedText.activeSelf);
		Assert.False(InputControl.PlayWithGamepad || s.GamepadTick.activeSelf || s.GyroNotSupported.enabled || s.UseTiltForAim_Label.activeSelf || s.GyroToggleButton.gameObject.activeSelf);
		Assert.Equal(0f, Slider(s.SliderVal).value);
		s.SelectGamepad();
		Assert.True(InputControl.PlayWithGamepad && s.GamepadTick.activeSelf && s.GyroToggleButton.gameObject.activeSelf);
		Assert.False(InputControl.PlayWithGyrocontrols || s.TouchpadTick.activeSelf);
		s.GyroToggleButton.isOn = true;
		Assert.True(InputControl.PlayWithGyrocontrols && s.DeactiveSlider.activeSelf && !s.SliderVal.activeSelf);
		Slider(s.SliderVal).value = 0.7f;
		Time.timeScale = 0;
		s.SensitivityOK();
		Assert.True(PlayerPrefs.GetFloat("PlayerSensitivity") == 0.7f && s.FPS_MainGO.activeSelf);
		Host.Run(0.52f);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M11_ModeChoicesAndExits()
	{
		InputControl.PlayWithGamepad = true;
		var s = Screen<NewVR_ControllerSensitivity>();
		Assert.True(InputControl.PlayWithGamepad && s.GamepadTick.activeSelf && s.GamepadButton.interactable && s.GamepadConnectedText.activeSelf);
		InputControl.PlayWithGamepad = false; InputControl.PlayWithTouchControls = true;
		Host.Joysticks = new[] { "Wireless Gamepad" };
		// Hiding and showing the screen again reruns detection, and the connected joystick then
		// overrides the touch choice.
		s.gameObject.SetActive(false); s.gameObject.SetActive(true);
		Assert.True(InputControl.PlayWithGamepad && !InputControl.PlayWithGyrocontrols && s.GamepadTick.activeSelf);
		// With VR on but no gyroscope, gyro mode is still chosen while the not-supported text and
		// the tilt label are shown.
		InputControl.PlayWithGamepad = false; InputControl.PlayWithTouchControls = true; VR_nonVRSelector.isVR_Control = true;
		s.gameObject.SetActive(false); s.gameObject.SetActive(true);
		Assert.True(InputControl.PlayWithGyrocontrols && !InputControl.PlayWithGamepad && s.TouchpadTick.activeSelf && s.GyroNotSupported.enabled && s.UseTiltForAim_Label.activeSelf);
		s.BackTOMainSelector();
		Assert.True(s.VR_NONVR_SelectorGO.activeSelf && !s.gameObject.activeSelf && !VR_nonVRSelector.isVR_Control);
		s.gameObject.SetActive(true);
		Time.timeScale = 0;
		Slider(s.SliderVal).value = 0.4f;
		s.SensitivityOKAtPause();
		Assert.True(PlayerPrefs.GetFloat("PlayerSensitivity") == 0.4f && s.PausePanelGO.activeSelf && !s.gameObject.activeSelf && Time.timeScale == 0);
		s.gameObject.SetActive(true);
		Slider(s.SliderVal).value = 0.9f;
		// NEWSensitivityOK must also restore timeScale to 1 and reach the map within one frame.
		s.NEWSensitivityOK();
		Host.Frame();
		Assert.True(PlayerPrefs.GetFloat("PlayerSensitivity") == 0.9f && Time.timeScale == 1);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M12_LevelMap()
	{
		// MusicOn is set here because the map's music object is expected to turn on only from this
		// saved value.
		PlayerPrefs.SetString("MusicOn", "True");
		var m = Map();
		// On a fresh launch the map writes "false" for every levelNClear key.
		Assert.All(Enumerable.Range(1, 7), i => Assert.Equal("false", PlayerPrefs.GetString("level" + i + "Clear")));
		Assert.Equal("4222222", Places(m));
		Assert.Equal(m.currentPlaces[0].transform.position, m.blinkerGO.transform.position);
		Assert.Equal(1, SelectionLevel.imageCount);
		Assert.True(m.BGmusicGO.activeSelf);
		// Escape counts on key release: the fade shows after one frame, and the scene change comes
		// between 0.96 s and 1.02 s.
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.FadeInGO.activeSelf);
		Host.Run(0.96f);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Host.Run(0.06f);
		Assert.Equal("ControlSelection", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M12_CurrentMission()
	{
		// With levels 1 to 6 cleared, mission 7 is current (digit 4) and imageCount follows it as
		// 7.
		for (int i = 1; i <= 6; i++) PlayerPrefs.SetString("level" + i + "Clear", "true");
		var m = Map();
		Assert.Equal("1111114", Places(m));
		Assert.Equal(m.currentPlaces[6].transform.position, m.blinkerGO.transform.position);
		Assert.Equal(7, SelectionLevel.imageCount);
		// With a gap where 6 is uncleared but 7 is cleared, the current marker goes to place 6
		// ("1111141") and imageCount is 6. So the first uncleared level is current.
		PlayerPrefs.SetString("level6Clear", "false");
		PlayerPrefs.SetString("level7Clear", "true");
		m = Map();
		Assert.Equal("1111141", Places(m));
		Assert.Equal(m.currentPlaces[5].transform.position, m.blinkerGO.transform.position);
		Assert.Equal(6, SelectionLevel.imageCount);
		Assert.Empty(Host.Errors);
	}
}
