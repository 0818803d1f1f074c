// Jobs G1-G8: the mission controllers GameController_TLC2, MissionManager and GameController_TLC in a
// level scene with the player rig (ControlsSelectionGameplay), briefing, TimeManager and ArrowHead.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics.Experimental;
using Xunit;

/// <summary>
/// Each test loads a level through Level, whose scene builder fills S with named objects and wires
/// a new mission controller into C. The helpers read S by name, so they always see the latest
/// loaded level.
/// </summary>
public class MissionTests : GameTest
{
	/// <summary>
	/// Keys double as controller field names; several keys share one object, for example Player,
	/// FPSPlayerGO and prisoner.
	/// </summary>
	Dictionary<string, GameObject> S;
	/// <summary>
	/// C is replaced on every Build, which lets the tests detect a reload by comparing it with
	/// Assert.Same or NotSame.
	/// </summary>
	MonoBehaviour C;
	FPSPlayer P { get { return S["Player"].GetComponent<FPSPlayer>(); } }
	bool On(string n) { return S[n].activeSelf; }
	string Txt(string n) { return S[n].GetComponent<Text>().text; }
	/// <summary>
	/// The fill amount is hit points over 1000, so 500 reads as 0.5 and 250 as 0.25.
	/// </summary>
	float Fill { get { return S["healthBarFG"].GetComponent<Image>().fillAmount; } }
	/// <summary>
	/// This moves the player onto finalDestination, placed at (100,0,0) by Build.
	/// </summary>
	void AtExit() { S["Player"].transform.position = S["finalDestination"].transform.position; }
	void Escape() { Host.ReleaseKey(KeyCode.Escape); Host.Frame(); }
	static bool Sent(string start) { return AnalyticsEvent.Sent.Exists(s => s.StartsWith(start)); }
	/// <summary>
	/// Exactly one matching event is required, so a duplicate send makes the test fail.
	/// </summary>
	static void SentOnce(string start) { Assert.Single(AnalyticsEvent.Sent, s => s.StartsWith(start)); }

	// Loads a level whose mission controller is T and runs its Start.
	T Level<T>(string level) where T : MonoBehaviour { return (T)Level(level, typeof(T)); }
	/// <summary>
	/// Only scene names containing "TLC" are built, so loading the map keeps the previous S and C.
	/// </summary>
	MonoBehaviour Level(string level, Type type)
	{
		Host.SceneBuilder = n => { if (n.Contains("TLC")) Build(type); };
		Application.LoadLevel(level);
		Host.Frame(2);
		return C;
	}

	// A level as its scene wires it: the controller's inspector fields get the objects named after them.
	void Build(Type type)
	{
		S = new Dictionary<string, GameObject>();
		Func<string, bool, GameObject> G = (n, on) => S[n] = Go(n, on);
		// These objects start shown and are the HUD pieces the controller is expected to hide on
		// pause, death or clear.
		foreach (var n in "GamePlayBtnPanel joystickGO distanceText distanceText2 Radar radarParentR_Vr secondCrossHair typingSoundGO bombBeep BombTimer healthBarFG txt_ammo txtHealthKitsRemaining missionCompleteSound colorChanging finalDestination".Split(' ')) G(n, true);
		// These start hidden and are the panels and effects the controller is expected to turn on.
		foreach (var n in "pausedPanel missionFailedPanel missionFailedPanel_VR missionClearPanel missionClearPanel_VR HintForPlayerMissionCompletion helpGameObject PauseSensitivitySettingGO level5MC_GO mission5CompleterGO mission3CompleterGO PlayerChildMine BombTimer_VR loadingRotator FollowSoundGO StampSoundGO gamePlayMusic bomb gamePlayCanvas nonVRfps DescriptionCamera Lcamera".Split(' ')) G(n, false);
		S["radarParent"] = S["Radar"];
		S["finalDestination"].transform.position = new Vector3(100, 0, 0);
		S["healthBarFG"].AddComponent<Image>();
		S["txt_ammo"].AddComponent<Text>(); S["txtHealthKitsRemaining"].AddComponent<Text>();
		// BombTime is the Text both TimeManager and the controller can reach; it is nested under
		// BombTimer.
		var time = (S["BombTime"] = Go("BombTime", true, S["BombTimer"])).AddComponent<Text>();
		Go("TimeManager").AddComponent<TimeManager>().TimeNonVR = time;
		S["missionCompleteSound"].AddComponent<AudioSource>(); S["gamePlayMusic"].AddComponent<AudioSource>();
		S["colorChanging"].AddComponent<Renderer>();
		var p = S["FPSPlayerGO"] = S["prisoner"] = G("Player", true);
		p.AddComponent<FPSPlayer>(); p.AddComponent<InputControl>(); p.AddComponent<AudioSource>();
		// Seven bullets loaded and 25 in reserve make the ammo text "7/25".
		var gun = Go("M1911").AddComponent<WeaponBehavior>(); gun.bulletsLeft = 7; gun.ammo = 25;
		// Slots other than the pistol, such as 1 and 8, are expected to clear the ammo text.
		G("playerWeapons", true).AddComponent<PlayerWeapons>().weaponOrder = new[] { gun.gameObject };
		var arrow = G("ArrowHead", true).AddComponent<ArrowHead>();
		arrow.distanceText = S["distanceText"]; arrow.distanceText2 = S["distanceText2"];
		var rig = Go("Rig").AddComponent<ControlsSelectionGameplay>();
		// One player object fills both the VR and non-VR slots, so either mode finds it.
		rig.non_vr_FPSPlayerGO = rig.Vr_FPSPlayerGO = p;
		rig.Non_VR_playerWeapon = rig.Vr_playerWeapon = S["playerWeapons"];
		rig.non_vr_ArrowHead = rig.vrArrowHead = S["ArrowHead"];
		rig.nonVRfps = S["nonVRfps"]; rig.Lcamera = rig.Rcamera = S["Lcamera"];
		var brief = Go("Briefing").AddComponent<MDescription_TLC>();
		brief.cameraPositions = new[] { Go("View") };
		brief.DescriptionCamera = brief.VrDesCam = brief.VrDesCam2 = S["DescriptionCamera"];
		brief.gamePlayCanvas = S["gamePlayCanvas"]; brief.DescriptionSounds = new GameObject[0];
		G("GA", true).AddComponent<GoogleAnalyticsV3>();
		var ctl = Go("GameController"); ctl.AddComponent<AudioSource>();
		C = (MonoBehaviour)ctl.AddComponent(type);
		// Public fields are matched by name: arrays get bombs or colorChangingGOs (one item each)
		// or an empty array, and others get the named object or its component of the field's type.
		// Unmatched fields stay unset.
		foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			GameObject g;
			if (f.FieldType == typeof(GameObject[])) f.SetValue(C, f.Name == "bombs" ? new[] { S["bomb"] } : f.Name == "colorChangingGOs" ? new[] { S["colorChanging"] } : new GameObject[0]);
			else if (S.TryGetValue(f.Name, out g)) f.SetValue(C, f.FieldType == typeof(GameObject) ? g : typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(f.FieldType).Invoke(g, null));
		}
		// Two enemies set the kill target that G7 reaches by setting enemyKillCounter to 2.
		if (C is MissionManager) ((MissionManager)C).totalEnemies = 2;
	}

	[Fact]
	public void G1_Hud()
	{
		PlayerPrefs.SetInt("TotalHealthKits", 3);
		var c = Level<GameController_TLC2>("Level1_TLC");
		P.hitPoints = 500; Host.Frame();
		Assert.Equal(0.5f, Fill);
		Assert.Equal("3", Txt("txtHealthKitsRemaining"));
		Assert.Equal("7/25", Txt("txt_ammo"));
		foreach (int slot in new[] { 1, 8 })
		{
			S["playerWeapons"].GetComponent<PlayerWeapons>().currentWeapon = slot; Host.Frame();
			Assert.Equal("", Txt("txt_ammo"));
		}
		// With 200 hit points and 3 kits, all kits are used at 100 each: 200 + 300 = 500, leaving
		// 0.
		P.hitPoints = 200; Host.Frame(2);
		Assert.Equal(500f, P.hitPoints);
		Assert.Equal("0", Txt("txtHealthKitsRemaining"));
		c.RefillPlayerHealth(); Host.Frame();
		Assert.Equal(1f, Fill);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G1_KitRefillBounds()
	{
		foreach (var type in new[] { typeof(GameController_TLC2), typeof(MissionManager) })
		{
			Level("Level_TLC_1", type);
			// hit points, kits -> hit points, kits left
			foreach (var k in new[] { new[] { 201, 5, 201, 5 }, new[] { 150, 4, 550, 0 }, new[] { 200, 9, 1000, 0 }, new[] { 150, 10, 1000, 1 }, new[] { 50, 12, 950, 3 } })
			{
				P.hitPoints = k[0]; PlayerPrefs.SetInt("TotalHealthKits", k[1]); Host.Frame();
				Assert.Equal(k[2], P.hitPoints);
				Assert.Equal(k[3], PlayerPrefs.GetInt("TotalHealthKits"));
			}
		}
	}

	[Fact]
	public void G2_Pause()
	{
		var c = Level<GameController_TLC2>("Level1_TLC");
		Escape();
		Assert.True(On("pausedPanel"));
		// Pausing hides the controls, radar and arrow and stops time.
		Assert.False(On("GamePlayBtnPanel") || On("joystickGO") || On("Radar") || On("ArrowHead"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("ScreenVisit PauseDialogScreen", AnalyticsEvent.Sent);
		c.PauseToggle(); Host.Frame();
		Assert.False(On("pausedPanel"));
		Assert.True(On("GamePlayBtnPanel") && On("joystickGO") && On("Radar") && On("ArrowHead"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void G2_PauseRefused()
	{
		var c = Level<GameController_TLC2>("Level5_TLC");
		// An active level5MC_GO makes PauseToggle do nothing.
		S["level5MC_GO"].SetActive(true);
		c.PauseToggle(); Host.Frame();
		Assert.False(On("pausedPanel"));
		Assert.Equal(1f, Time.timeScale);
		Level<GameController_TLC2>("Level4_TLC");
		// Pause is also refused once the player has reached the exit.
		AtExit(); Host.Frame(); Escape();
		Assert.False(On("pausedPanel"));
		Level<GameController_TLC2>("Level2_TLC");
		P.ApplyDamage(1000); Host.Frame(); Escape();
		Assert.False(On("pausedPanel"));
		// Escape stays ignored after death, even once the failed panel is up.
		Host.Run(1.3f); Escape();
		Assert.False(On("pausedPanel"));
		Assert.True(On("missionFailedPanel"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void G3_Fail()
	{
		var c = Level<GameController_TLC2>("Level2_TLC");
		S["Player"].SendMessage("ApplyDamage", 1000); Host.Frame();
		Assert.False(On("GamePlayBtnPanel") || On("joystickGO") || On("ArrowHead") || On("Radar") || On("distanceText") || On("secondCrossHair"));
		// The failed panel appears between 1.1 s and 1.3 s after death.
		Host.Run(1.1f);
		Assert.False(On("missionFailedPanel"));
		Host.Run(0.2f);
		Assert.True(On("missionFailedPanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("False", PlayerPrefs.GetString("FirstTimeInstall"));
		Assert.True(Sent("LevelFail 2"));
		// In VR the VR failed panel is shown instead, and the level reloads between 4.1 s and 4.3
		// s after death.
		VR_nonVRSelector.isVR_Control = true;
		c = Level<GameController_TLC2>("Level2_TLC");
		P.ApplyDamage(1000); Host.Run(1.3f);
		Assert.True(On("missionFailedPanel_VR"));
		Host.Run(2.8f);
		Assert.Same(c, C);
		Host.Run(0.2f);
		Assert.NotSame(c, C);
		Assert.Equal("Level2_TLC", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G4_ClearPerLevel()
	{
		Level<GameController_TLC2>("Level1_TLC");
		// Reaching the exit in level 1 clears nothing until the refugees are freed. After that,
		// the clear panel appears between 1.9 s and 2.1 s.
		AtExit(); Host.Run(2.5f);
		Assert.False(On("missionClearPanel"));
		OpenPrisonerDoor.RefugeesFree = true; Host.Run(1.9f);
		Assert.False(On("missionClearPanel"));
		Host.Run(0.2f);
		Assert.True(On("missionClearPanel"));
		Assert.False(On("GamePlayBtnPanel"));
		Assert.False(S["Player"].GetComponent<InputControl>().enabled);
		Assert.Equal("true", PlayerPrefs.GetString("level1Clear"));
		Host.Run(1);
		// The completion event is sent once, up to a second after the panel appears.
		SentOnce("LevelComplete 1");
		var c = Level<GameController_TLC2>("Level2_TLC");
		var gate = Go("Gate", false); c.level2AfterKeyColActivations = new[] { gate };
		var key = Go("Key").AddComponent<CollectItemL2>(); var briefcase = Go("Briefcase").AddComponent<CollectItemL2>();
		briefcase.item = CollectItemL2.Item.Briefcase;
		var player = S["Player"].AddComponent<Collider>(); player.name = "FPS Player";
		// Only a collider named "FPS Player" collects the key; the enemy's touch leaves the key
		// and the gate unchanged.
		key.SendMessage("OnTriggerEnter", Go("Enemy").AddComponent<Collider>()); Host.Frame();
		Assert.True(key && !gate.activeSelf);
		key.SendMessage("OnTriggerEnter", player); Host.Frame();
		Assert.True(!key && gate.activeSelf);
		// Level 2 also needs the briefcase, so reaching the exit with only the key does not clear
		// it.
		AtExit(); Host.Run(2.5f);
		Assert.False(On("missionClearPanel"));
		briefcase.SendMessage("OnTriggerEnter", player); Host.Run(2.1f);
		Assert.True(On("missionClearPanel") && !briefcase);
		Assert.Equal("true", PlayerPrefs.GetString("level2Clear"));
		Level<GameController_TLC2>("Level4_TLC");
		// In level 4, arrival hides the destination and the clear panel follows within a second.
		AtExit(); Host.Frame();
		Assert.False(On("finalDestination"));
		Assert.False(On("missionClearPanel"));
		Host.Run(1f);
		Assert.True(On("missionClearPanel"));
		Assert.Equal("true", PlayerPrefs.GetString("level4Clear"));
		Level<GameController_TLC2>("Level5_TLC");
		// Level 5 shows its completer object instead of the clear panel.
		AtExit(); Host.Run(3f);
		Assert.True(On("mission5CompleterGO"));
		Assert.False(On("missionClearPanel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G5_Level3Bomb()
	{
		Level<GameController_TLC2>("Level3_TLC");
		Assert.Equal("00:10", Txt("BombTime"));
		Host.Run(2f);
		Assert.Equal("00:08", Txt("BombTime"));
		// Reaching the exit stops the timer, which stays at 00:08, and the bomb never goes off.
		AtExit(); Host.Frame();
		Assert.False(On("BombTimer"));
		Assert.True(On("mission3CompleterGO"));
		Host.Run(12f);
		Assert.Equal("00:08", Txt("BombTime"));
		Assert.False(On("bomb"));
		Assert.Equal(1000f, P.hitPoints);
		// The shared isMCleared flag finishes level 3, and the panel shows within three frames.
		GameController_TLC2.isMCleared = true; Host.Frame(3);
		Assert.True(On("missionClearPanel"));
		SentOnce("LevelComplete 3");
	}

	[Fact]
	public void G5_BombCountdown()
	{
		var c = Level<GameController_TLC2>("Level3_TLC");
		// timer before the frame -> text after it
		foreach (var t in new[] { Tuple.Create(10.03f, "00:10"), Tuple.Create(10.01f, "00:09"), Tuple.Create(1.03f, "00:01") })
		{
			c.bomberTimer = t.Item1; Host.Frame();
			Assert.Equal(t.Item2, Txt("BombTime"));
		}
		Assert.False(On("bomb"));
		// Expiry shows the bomb and the mine, turns the colour object black and kills the player.
		Host.Frame();
		Assert.Equal("00:00", Txt("BombTime"));
		Assert.True(On("bomb") && On("PlayerChildMine"));
		Assert.Equal(new Color(0, 0, 0, 1), S["colorChanging"].GetComponent<Renderer>().material.color);
		Assert.True(P.hitPoints <= 0);
		Host.Run(1.3f);
		Assert.True(On("missionFailedPanel"));
		Assert.False(On("bombBeep"));
		c = Level<GameController_TLC2>("Level3_TLC");
		// When the exit is reached in the same frame the timer expires, the bomb shows but the
		// player is unharmed.
		c.bomberTimer = 1.01f; AtExit(); Host.Frame();
		Assert.True(On("bomb") && On("mission3CompleterGO"));
		Assert.False(On("PlayerChildMine"));
		Assert.Equal(1000f, P.hitPoints);
	}

	[Fact]
	public void G6_Navigation()
	{
		var c = Level<GameController_TLC2>("Level2_TLC");
		// The gameplay canvas starts hidden on a fresh load, but after RestartClicked it is shown
		// at once.
		Assert.False(On("gamePlayCanvas"));
		c.RestartClicked(); Host.Frame(2);
		Assert.NotSame(c, C);
		Assert.Equal("Level2_TLC", Application.loadedLevelName);
		Assert.True(On("gamePlayCanvas") && On("nonVRfps"));
		((GameController_TLC2)C).NextClicked(); Host.Frame(2);
		Assert.False(On("gamePlayCanvas"));
		((GameController_TLC2)C).PauseToggle(); ((GameController_TLC2)C).MainMenuClicked(); Host.Frame();
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		// Each level's NextClicked loads the following entry; Level5_TLC leads to Level_TLC_1.
		var order = new[] { "Level1_TLC", "Level2_TLC", "Level3_TLC", "Level4_TLC", "Level5_TLC", "Level_TLC_1" };
		for (int i = 0; i < 5; i++)
		{
			Level<GameController_TLC2>(order[i]).NextClicked(); Host.Frame();
			Assert.Equal(order[i + 1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void G7_MissionManager()
	{
		PlayerPrefs.SetString("SoundOn", "True"); PlayerPrefs.SetInt("TotalHealthKits", 4);
		var m = Level<MissionManager>("Level_TLC_1");
		// Using 150 + 4*100 gives 550, the same kit rule as GameController_TLC2.
		P.hitPoints = 150; Host.Frame();
		Assert.Equal(550f, P.hitPoints);
		Assert.Equal("7/25", Txt("txt_ammo"));
		Escape();
		Assert.True(On("pausedPanel"));
		Assert.False(On("GamePlayBtnPanel"));
		Assert.Equal(0f, Time.timeScale);
		Escape();
		Assert.False(On("pausedPanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(On("HintForPlayerMissionCompletion") || On("ArrowHead") || On("distanceText"));
		// Meeting the kill target shows the hint, arrow, distance and follow sound within 1.1 s.
		MissionManager.enemyKillCounter = 2; Host.Run(1.1f);
		Assert.True(On("HintForPlayerMissionCompletion") && On("ArrowHead") && On("distanceText") && On("FollowSoundGO"));
		AtExit(); Host.Run(1.1f);
		Assert.True(On("missionClearPanel") && On("StampSoundGO"));
		Assert.False(On("HintForPlayerMissionCompletion"));
		Assert.False(S["Player"].GetComponent<InputControl>().enabled);
		// Level_TLC_1 is saved and reported as level 6, and Level_TLC_2 as level 7 (813).
		Assert.Equal("true", PlayerPrefs.GetString("level6Clear"));
		Host.Run(0.5f);
		SentOnce("LevelComplete 6");
		m.NextClicked();
		// The loading rotator shows at once, and the next level loads two frames later.
		Assert.True(On("loadingRotator"));
		Host.Frame(2);
		Assert.Equal("Level_TLC_2", Application.loadedLevelName);
		P.ApplyDamage(1000); Host.Frame();
		Assert.False(On("GamePlayBtnPanel") || On("joystickGO"));
		Host.Run(2f);
		Assert.True(On("missionFailedPanel"));
		Assert.Equal("False", PlayerPrefs.GetString("FirstTimeInstall"));
		Host.Run(0.5f);
		SentOnce("LevelFail 7");
		for (int i = 1; i <= 5; i++)
		{
			// Level1Load to Level5Load are called by reflection and each loads Level_TLC_ with the
			// same number.
			typeof(MissionManager).GetMethod("Level" + i + "Load").Invoke(C, null); Host.Frame(2);
			Assert.Equal("Level_TLC_" + i, Application.loadedLevelName);
		}
		Escape(); ((MissionManager)C).MainMenuClicked(); Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G8_OlderController()
	{
		var g = Level<GameController_TLC>("Level1_TLC");
		// This controller reports through GoogleAnalyticsV3 hits rather than AnalyticsEvent.
		var hits = S["GA"].GetComponent<GoogleAnalyticsV3>().Hits;
		Assert.Contains("Screen Level 1", hits);
		P.hitPoints = 250; Host.Frame();
		Assert.Equal(0.25f, Fill);
		Assert.Equal("7/25", Txt("txt_ammo"));
		Escape();
		Assert.True(On("pausedPanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Event GameStopped/Paused/Mission1Paused/3", hits);
		g.PauseToggle(); Host.Frame();
		Assert.False(On("pausedPanel"));
		Assert.Equal(1f, Time.timeScale);
		OpenPrisonerDoor.RefugeesFree = true; AtExit(); Host.Run(2.1f);
		Assert.True(On("missionClearPanel"));
		Assert.False(S["Player"].GetComponent<InputControl>().enabled);
		Assert.Equal("true", PlayerPrefs.GetString("level1Clear"));
		Assert.Contains("Event Achievement/MissionUnlocked/Mission1Completed/1", hits);
		Level<GameController_TLC>("Level2_TLC");
		hits = S["GA"].GetComponent<GoogleAnalyticsV3>().Hits;
		// Its failed panel appears later, between 5.9 s and 6.1 s after death.
		P.ApplyDamage(1000); Host.Run(5.9f);
		Assert.False(On("missionFailedPanel"));
		Assert.False(On("GamePlayBtnPanel"));
		Host.Run(0.2f);
		Assert.True(On("missionFailedPanel"));
		Assert.Contains("Event Achievement/MissionFailed/Mission2Failed/2", hits);
		// Pausing right after the level 3 load leaves the bomb timer at 00:10.
		Level<GameController_TLC>("Level3_TLC").PauseToggle();
		Assert.Equal("00:10", Txt("BombTime"));
		((GameController_TLC)C).MainMenuClicked(); Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}
}
