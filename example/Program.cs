// The start: one short session through the game's own classes. This program is only the host:
// it builds each scene's objects in code as the scene would hold them (scenes are not written),
// runs frames through the engine stand-in and presses what a player presses.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Analytics.Experimental;

/// <summary>
/// Holds what the scene builders create and Main reads back: each builder runs when Host loads its
/// scene, so these fields point at the objects of the scene that was loaded last.
/// </summary>
static class Program
{
	static menu Menu;
	static GameController_TLC2 Gc;
	static MissionActivator Map;
	static GameObject Player, Lock, Trigger, Prisoner;

	/// <summary>
	/// Runs the session as a script of steps that act, run frames and print. Check ends the process
	/// with exit code 1 at the first failed expectation, so 0 is returned only when every check has
	/// passed.
	/// </summary>
	static int Main()
	{
		// PlayerPrefs go to a file that starts empty, so every run is a first launch.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "example-playerprefs.txt");
		// File.Delete does not throw when the file is missing, so a first run on a clean machine
		// works too.
		File.Delete(PlayerPrefs.FilePath);
		// Host calls this on every load; a scene name not listed here gets an empty scene.
		Host.SceneBuilder = scene =>
		{
			if (scene == "MainMenu 1") BuildMenu();
			else if (scene == "Level1_TLC") BuildLevel1();
			else if (scene == "LevelSelectionMapNew") BuildMap();
		};

		Host.LoadScene("MainMenu 1");
		// At the default 0.02 s per frame, 2.1 s is 105 frames. The check below expects the
		// loading object to be hidden and the normal canvas shown by then.
		Host.Run(2.1f);
		Say("scene " + Application.loadedLevelName + " loaded; shown: " + Shown(Menu.loadingTex, Menu.NormalCanvas, Menu.gdpr, Menu.BGMusicGO, Menu.titleName));
		Say("first-run prefs: AdsFree=" + PlayerPrefs.GetString("AdsFree") + " TotalCash=" + PlayerPrefs.GetInt("TotalCash") + " SoundOn=" + PlayerPrefs.GetString("SoundOn")
			+ " MusicOn=" + PlayerPrefs.GetString("MusicOn") + " PlayerSensitivity=" + PlayerPrefs.GetFloat("PlayerSensitivity"));
		// The first-run cash of 1500 can only come from the menu's own defaults, because the prefs
		// file was deleted above.
		Check(Menu.NormalCanvas.activeSelf && !Menu.loadingTex.activeSelf && PlayerPrefs.GetInt("TotalCash") == 1500, "the main menu did not show with the first-run defaults");

		Say("press Play");
		Menu.PlayClicked();
		// The check expects the level load to be done after this single frame.
		Host.Frame();
		Check(Application.loadedLevelName == "Level1_TLC", "PlayClicked did not load Level1_TLC");
		var desc = MDescription_TLC.Static;
		// The level was built at the end of the previous frame, after that frame's Start pass, so
		// this is the first frame that runs Start and Update on the level's behaviours.
		Host.Frame();
		Say("scene " + Application.loadedLevelName + " loaded; shown: " + Shown(desc.DescriptionCamera, desc.gamePlayCanvas, Player, Gc.gamePlayMusic));

		Say("press L: skip the briefing");
		// The key is queued for the next frame and counts as down only during that one frame, here
		// the first of the 60 frames of Run(1.2f).
		Host.PressKey(KeyCode.L);
		Host.Run(1.2f);
		Say("shown: " + Shown(desc.DescriptionCamera, desc.gamePlayCanvas, desc.radarCamera, Player, ControlsSelectionGameplay.Static.non_vr_ArrowHead)
			+ "; health bar " + Gc.healthBarFG.GetComponent<Image>().fillAmount + ", ammo " + Gc.txt_ammo.text);
		Check(Player.activeInHierarchy && desc.gamePlayCanvas.activeSelf, "skipping the briefing did not hand over to the player");

		Say("shoot the lock");
		// Destroy only queues the lock, and the lock goes at the end of the next frame. The 75
		// frames of Run(1.5f) give the level's scripts time to react before RefugeesFree is
		// checked.
		UnityEngine.Object.Destroy(Lock);
		Host.Run(1.5f);
		// No physics runs, so entering the trigger is sent by hand. The guard skips the call while
		// the trigger is still inactive, as it is when built. The player stands at z = 4, the
		// trigger's own position, so the player is already inside it.
		if (Trigger.activeInHierarchy) Trigger.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
		Say("cell door open: " + OpenPrisonerDoor.RefugeesFree + ", prisoners follow: " + PrisonerAI_TLC.isFollowPlayer + "; shown: " + Shown(Trigger, GameObject.Find("ConvoBox"))
			+ "; refugee says \"" + GameObject.Find("RefugeeText").GetComponent<Text>().text + "\"");
		Check(OpenPrisonerDoor.RefugeesFree, "destroying the lock did not free the prisoners");

		Say("walk to the exit");
		var exit = Gc.finalDestination.transform.position;
		bool left = false;
		// The loop is capped at 1500 frames, 30 s of game time, so it cannot run forever if the
		// clear panel never shows.
		for (int i = 0; i < 1500 && !Gc.missionClearPanel.activeSelf; i++)
		{
			// Input moves the player only while InputControl is on; the clear turns it off.
			if (Player.GetComponent<InputControl>().enabled)
				Player.transform.position = Vector3.MoveTowards(Player.transform.position, exit, 4f * 0.02f);
			// The trigger sits at z = 4 with radius 1.5. After 19 steps the player is 1.52 away,
			// so the exit message goes once, on that frame; the left flag stops it from being sent
			// again.
			if (!left && Vector3.Distance(Player.transform.position, Trigger.transform.position) > Trigger.GetComponent<Collider>().radius)
			{
				left = true;
				Trigger.SendMessage("OnTriggerExit", Player.GetComponent<Collider>());
			}
			Host.Frame();
		}
		// One more second (50 frames) lets the clear panel and its effects settle before they are
		// printed.
		Host.Run(1f);
		Say("at game time " + Time.time.ToString("0.0") + " s: player " + Vector3.Distance(Player.transform.position, exit).ToString("0.0") + " from the exit, prisoner "
			+ Vector3.Distance(Prisoner.transform.position, exit).ToString("0.0") + "; shown: " + Shown(Gc.missionClearPanel, Gc.GamePlayBtnPanel, ControlsSelectionGameplay.Static.non_vr_ArrowHead));
		// Each analytics event name is printed once, with the number of times it was sent.
		Say("level1Clear=" + PlayerPrefs.GetString("level1Clear") + "; analytics: " + string.Join(", ", AnalyticsEvent.Sent.GroupBy(e => e).Select(e => e.Key + " x" + e.Count())));
		Check(Gc.missionClearPanel.activeSelf, "the mission clear panel never showed");
		Check(PlayerPrefs.GetString("level1Clear") == "true", "level1Clear is not \"true\"");

		Say("press Main Menu");
		Gc.MainMenuClicked();
		Host.Frame(2);
		Say("scene " + Application.loadedLevelName + " loaded; level1Clear=" + PlayerPrefs.GetString("level1Clear"));
		Check(Application.loadedLevelName == "LevelSelectionMapNew", "MainMenuClicked did not load LevelSelectionMapNew");
		// Each mission shows the first of its current, open and closed markers that is active.
		for (int i = 0; i < 7; i++)
			Say("  mission " + (i + 1) + ": " + (Map.currentPlaces[i].activeSelf ? "current" : Map.openPlaces[i].activeSelf ? "open" : Map.closedPlaces[i].activeSelf ? "closed" : "?"));
		// FindIndex gives -1 when no current marker shares the blinker's position, which prints as
		// mission 0.
		Say("selected mission (SelectionLevel.imageCount) = " + SelectionLevel.imageCount + ", blinker on mission " + (Array.FindIndex(Map.currentPlaces, p => p.transform.position == Map.blinkerGO.transform.position) + 1));
		// currentOpenMission and the arrays count from 0, so 1 is mission 2, while
		// SelectionLevel.imageCount counts from 1 and must be 2.
		Check(Map.currentOpenMission == 1 && Map.currentPlaces[1].activeSelf && SelectionLevel.imageCount == 2, "mission 2 is not the current one");

		// Script exceptions are caught and counted by Host instead of stopping the run, so they
		// are reported here even when every check passed.
		if (Host.Errors.Count > 0) Say("script errors: " + Host.Errors.Count);
		Say("done");
		return 0;
	}

	/// <summary>
	/// Host does not wake behaviours while a builder runs. Fields assigned after AddComponent are
	/// therefore already set when Awake and OnEnable run, after the builder returns.
	/// </summary>
	static void BuildMenu()
	{
		var g = Go("MenuManager");
		g.AddComponent<AudioSource>();
		Menu = g.AddComponent<menu>();
		Menu.buttonClick = new AudioClip { name = "click" };
		Menu.loadingTex = Go("Loading");
		Menu.NormalCanvas = Go("NormalCanvas", false);
		Menu.exitDialogueCanvas = Go("ExitDialogue", false);
		Menu.BGMusicGO = Go("BGMusic", false);
		Menu.titleName = Go("Title", false);
		Menu.gdpr = Go("GDPR");
		Menu.topBar = Go("TopBar", false);
		Menu.privacyPolicyBtn = Go("PrivacyPolicyBtn", false);
		Menu.dailyReward = Go("DailyReward", false);
	}

	static void BuildLevel1()
	{
		// The player rig, shown when the briefing ends.
		var rig = Go("FPS Rig", false);
		// The player is active itself but sits under the inactive rig, so it counts as in the
		// hierarchy only once the rig is shown. The check after the briefing relies on that.
		Player = Go("FPS Player", true, rig);
		// This matches the entrance trigger's position, so the player starts inside the cell
		// trigger.
		Player.transform.position = new Vector3(0, 0, 4);
		Player.AddComponent<FPSPlayer>();
		Player.AddComponent<InputControl>();
		Player.AddComponent<AudioSource>();
		Player.AddComponent<Collider>();
		var weapons = Go("Weapons", true, rig);
		var rifle = Go("Rifle", true, weapons);
		var wb = rifle.AddComponent<WeaponBehavior>();
		wb.bulletsLeft = 30; wb.ammo = 90;
		weapons.AddComponent<PlayerWeapons>().weaponOrder = new[] { rifle };
		var arrow = Go("ArrowHead", true, rig);
		var ah = arrow.AddComponent<ArrowHead>();
		ah.distanceText = Go("ArrowDistanceText", true, arrow);
		ah.distanceText2 = Go("ArrowDistanceText2", true, arrow);
		var cs = Go("ControlsSelection").AddComponent<ControlsSelectionGameplay>();
		cs.nonVRfps = rig; cs.non_vr_FPSPlayerGO = Player; cs.Non_VR_playerWeapon = weapons; cs.non_vr_ArrowHead = arrow;

		var d = Go("MissionDescription").AddComponent<MDescription_TLC>();
		d.cameraPositions = new[] { Go("BriefingView") };
		d.DescriptionCamera = Go("DescriptionCamera", false);
		d.descConvoBox = Go("DescConvoBox", false);
		d.gamePlayCanvas = Go("GamePlayCanvas", false);
		d.radarCamera = Go("RadarCamera", false);
		d.DescriptionSounds = new[] { Go("BriefingVoice") };
		d.BGMusic = Go("LevelBGMusic", false);

		var gcGo = Go("GameController");
		gcGo.AddComponent<AudioSource>();
		Gc = gcGo.AddComponent<GameController_TLC2>();
		// The HUD objects hang under the inactive gameplay canvas and stay hidden until the
		// briefing shows the canvas.
		var ui = d.gamePlayCanvas;
		Gc.GamePlayBtnPanel = Go("GamePlayBtnPanel", true, ui);
		Gc.healthBarFG = Go("HealthBarFG", true, ui);
		Gc.healthBarFG.AddComponent<Image>();
		Gc.txtHealthKitsRemaining = Go("HealthKitsText", true, ui).AddComponent<Text>();
		Gc.txt_ammo = Go("AmmoText", true, ui).AddComponent<Text>();
		Gc.distanceText = Go("DistanceText", true, ui);
		Gc.secondCrossHair = Go("SecondCrossHair", true, ui);
		Gc.radarParent = Go("Radar", true, ui);
		// The clear panel starts hidden; the walk loop stops as soon as it is shown.
		Gc.missionClearPanel = Go("MissionClearPanel", false);
		Gc.missionFailedPanel = Go("MissionFailedPanel", false);
		Gc.missionFailedPanel_VR = Go("MissionFailedPanel_VR", false);
		Gc.missionCompleteSound = Go("MissionCompleteSound");
		Gc.missionCompleteSound.AddComponent<AudioSource>().enabled = false;
		Gc.gamePlayMusic = Go("GamePlayMusic", false);
		Gc.gamePlayMusic.AddComponent<AudioSource>();
		Gc.finalDestination = Go("FinalDestination");
		Gc.finalDestination.transform.position = new Vector3(0, 0, 34);
		Go("TimeManager").AddComponent<TimeManager>();

		// The cell: a door with its lock, the entrance trigger and one prisoner.
		var door = Go("PrisonDoor");
		door.AddComponent<Animator>().enabled = false;
		var od = door.AddComponent<OpenPrisonerDoor>();
		Lock = od.myLock = Go("Lock", true, door);
		Lock.AddComponent<Collider>();
		// The trigger starts inactive, and it must be activated before the walk can send it
		// messages.
		Trigger = od.entranceTriggerCube = Go("EntranceTrigger", false);
		Trigger.transform.position = new Vector3(0, 0, 4);
		Trigger.AddComponent<Collider>().isTrigger = true;
		Trigger.GetComponent<Collider>().radius = 1.5f;
		Trigger.AddComponent<PlayerInsideCell>();
		od.convoBox = Go("ConvoBox", false);
		od.AllTextRefugee = Go("RefugeeText", true, od.convoBox).AddComponent<Text>();
		od.AllTextCommando = Go("CommandoText", true, od.convoBox).AddComponent<Text>();
		od.allMessages = new[] { "Thank you!", "Stay close." };
		od.letterPause = 0.05f;
		od.TypingSoundGO = Go("TypingSound", false);
		od.distanceText = Gc.distanceText;

		Prisoner = Go("Prisoner");
		// The prisoner starts at z = -3; its waypoints lead to z = -1 and then to the cell exit at
		// z = 3, just short of the trigger at z = 4.
		Prisoner.transform.position = new Vector3(0, 0, -3);
		var ai = Prisoner.AddComponent<PrisonerAI_TLC>();
		Prisoner.AddComponent<Animation>();
		ai.idle = new AnimationClip { name = "idle" }; ai.walk = new AnimationClip { name = "walk" }; ai.runAnim = new AnimationClip { name = "run" };
		ai.myMinDistanceFromPlayerinCell = 1.5f; ai.myDistFromPlayerOutCell = 3f;
		var hm = Prisoner.AddComponent<hoMove>();
		hm.enabled = false;
		var p1 = Go("CellPoint"); p1.transform.position = new Vector3(0, 0, -1);
		ai.myLastHoMovePoint = Go("CellExitPoint"); ai.myLastHoMovePoint.transform.position = new Vector3(0, 0, 3);
		hm.waypoints = new[] { p1.transform, ai.myLastHoMovePoint.transform };
		Prisoner.AddComponent<NavMeshAgent>().enabled = false;
	}

	static void BuildMap()
	{
		Map = Go("MissionActivator").AddComponent<MissionActivator>();
		// Each of the seven slots gets three markers; index i is mission i + 1.
		Map.openPlaces = new GameObject[7]; Map.closedPlaces = new GameObject[7]; Map.currentPlaces = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			var place = Go("Mission" + (i + 1));
			Map.openPlaces[i] = Go("Open" + (i + 1), true, place);
			Map.openPlaces[i].AddComponent<LevelPlanesFuncs>();
			Map.closedPlaces[i] = Go("Closed" + (i + 1), true, place);
			Map.currentPlaces[i] = Go("Current" + (i + 1), true, place);
			// The place is moved after its markers are attached, and the markers keep local
			// position zero, so they follow it. For example, the markers of mission 3 end up at
			// (20, 0, 0).
			place.transform.position = new Vector3(i * 10, 0, 0);
		}
		Map.blinkerGO = Go("Blinker");
		Map.BGmusicGO = Go("MapBGMusic", false);
		Map.FadeInGO = Go("FadeIn", false);
	}

	static GameObject Go(string name, bool active = true, GameObject parent = null)
	{
		var g = new GameObject(name);
		// Setting the parent keeps the world position, and every new object starts at the origin,
		// so the child's local position stays zero.
		if (parent != null) g.transform.parent = parent.transform;
		if (!active) g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The implicit bool test skips entries that are null or destroyed; only objects active in the
	/// hierarchy are named.
	/// </summary>
	static string Shown(params GameObject[] gos) { return string.Join(", ", gos.Where(g => g && g.activeInHierarchy).Select(g => g.name)); }
	static void Say(string s) { Console.WriteLine("== " + s); }
	static void Check(bool ok, string what)
	{
		if (ok) return;
		Console.Error.WriteLine("FAILED: " + what + (Host.Errors.Count > 0 ? " (script errors: " + Host.Errors.Count + ")" : ""));
		// Environment.Exit ends the process at once, so nothing after a failed check runs.
		Environment.Exit(1);
	}
}
