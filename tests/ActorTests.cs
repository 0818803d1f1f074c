/*
 * Drives the level actor scripts through the simulated Host by building each scene in code and
 * stepping time. Scene installs a builder on Host.SceneBuilder for one load, then Host.Frame and
 * Host.Run advance frames or seconds before the tests check active flags, texts, positions and
 * animation state. Make fills a script's public GameObject and Text fields the way the inspector
 * would. Rig and Controller add the player rig and the level controller, which the tests read back
 * through ControlsSelectionGameplay.Static and GameController_TLC2.Static. Statics such as
 * VR_nonVRSelector.isVR_Control and PlayerPrefs are set before a scene loads, and Host.Reset comes
 * before a second scene in the same test; most tests end by checking that Host.Errors stayed
 * empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// The level actors (jobs G9-G16): briefing, endings, prisoners, enemies, tank, effects, motion, overlays.
public class ActorTests : GameTest
{
	// A script's object as the inspector fills it: each GameObject field an object named after it (hidden
	// when named in off), each Text field a label; [HideInInspector] fields stay empty.
	static T Make<T>(string off = "") where T : MonoBehaviour
	{
		var s = Go(typeof(T).Name).AddComponent<T>();
		// Type.GetFields() with no flags returns public fields only, so private state is never
		// filled; static ones are skipped as well.
		foreach (var f in typeof(T).GetFields())
			if (f.IsStatic || f.IsDefined(typeof(HideInInspector), false)) continue;
			else if (f.FieldType == typeof(GameObject)) f.SetValue(s, Go(f.Name, !(" " + off + " ").Contains(" " + f.Name + " ")));
			else if (f.FieldType == typeof(Text)) f.SetValue(s, Label(f.Name));
		return s;
	}

	// Loads a scene holding what build makes.
	static T Scene<T>(string name, Func<T> build)
	{
		T r = default(T);
		// The scene name the builder receives is ignored. The lambda writes its result into r,
		// which Scene returns once LoadScene has run the builder.
		Host.SceneBuilder = n => r = build();
		Host.LoadScene(name);
		// Cleared before returning, so the builder serves only this load and is not carried into a
		// later scene load in the same test.
		Host.SceneBuilder = null;
		return r;
	}

	// The level's player rig; the non-VR player is "FPS Player" (tag Player, FPSPlayer, a collider).
	static ControlsSelectionGameplay Rig()
	{
		// All four rig roots start hidden, and the tests then check which of them the scripts
		// switch on, VR or non-VR.
		var r = Make<ControlsSelectionGameplay>("VRfps nonVRfps Lcamera Rcamera");
		var p = r.non_vr_FPSPlayerGO;
		// The collider is what G11 passes to the cell's OnTriggerExit when the player walks out.
		p.name = "FPS Player"; p.tag = "Player"; p.AddComponent<FPSPlayer>(); p.AddComponent<Collider>().radius = 1;
		return r;
	}

	// The level's controller, there for its panels and NextClicked (its own rules are G1-G6's).
	static void Controller() { Make<GameController_TLC2>("missionClearPanel missionClearPanel_VR").enabled = false; }

	/// <summary>
	/// A length of 1 gives every clip a known duration for the timed checks.
	/// </summary>
	static AnimationClip Clip(string n) { return new AnimationClip { name = n, length = 1 }; }
	static GameObject At(string n, float x, float y, float z) { var g = Go(n); g.transform.position = new Vector3(x, y, z); return g; }
	static GameObject Prefab(string n) { return Host.Prefab(Go(n)); }
	static bool Playing(Component c, string n) { return c.GetComponent<Animation>().IsPlaying(n); }
	/// <summary>
	/// A tolerance of 0.05 absorbs the rounding left by stepping time frame by frame.
	/// </summary>
	static void Near(float a, float b) { Assert.True(Math.Abs(a - b) < 0.05f, a + " vs " + b); }
	static void Near(Vector3 a, Vector3 b) { Assert.True((a - b).magnitude < 0.05f, a + " vs " + b); }
	/// <summary>
	/// CallerFilePath fills f with this source file's path, so Dir() is the test folder; G14 uses
	/// it to find the Resources folder beside it.
	/// </summary>
	static string Dir([CallerFilePath] string f = "") { return Path.GetDirectoryName(f); }

	[Fact]
	public void G9_Briefing()
	{
		// Music and sound are switched on before the scene loads, because the first-frame check
		// expects the music objects already active.
		PlayerPrefs.SetString("MusicOn", "True"); PlayerPrefs.SetString("SoundOn", "True");
		var (m, t, b) = Scene("Level1_TLC", () =>
		{
			Rig(); Go("Crosshair(Clone)").AddComponent<GUITexture>();
			var d = Make<MDescription_TLC>("DescriptionCamera descConvoBox gamePlayCanvas radarCamera JoystickGO BGMusic");
			d.cameraPositions = new[] { At("View0", 0, 0, 0), At("View1", 5, 2, 0) };
			d.DescriptionSounds = new[] { Go("Voice") };
			var y = Make<DescriptionTextType>("TypingSoundGO BGMusicGO");
			// The second message has a null voice, which covers a line with no sound. With
			// letterPause 0.1, "Go" takes two steps: "G" at 1.3 s and "Go" 0.1 s later.
			y.allMessages = new[] { "Go", "Now" }; y.descStopTimer = new[] { 1f, 1f }; y.descSounds = new[] { Go("Voice0", false), null }; y.letterPause = 0.1f;
			var o = Make<BinocularCameraScript>("AnimBGSound");
			o.gameObject.AddComponent<Camera>();
			return (d, y, o);
		});
		var cross = GameObject.Find("Crosshair(Clone)").GetComponent<GUITexture>();
		Host.Frame();
		Assert.True(m.DescriptionCamera.activeSelf && m.BGMusic.activeSelf && t.BGMusicGO.activeSelf && !m.descConvoBox.activeSelf);
		Assert.Equal(Vector3.zero, m.DescriptionCamera.transform.position);
		Assert.True(!b.canvas.activeSelf && !b.player.activeSelf && !b.EnvSoundsGO1.activeSelf && b.AnimBGSound.activeSelf && b.gameObject.activeSelf);
		// By 1.3 s the conversation box has opened and the first letter shows, and the crosshair
		// texture has been switched off.
		Host.Run(1.3f);
		Assert.True(m.descConvoBox.activeSelf && !cross.enabled && t.descSounds[0].activeSelf);
		Assert.Equal("G", t.AllTextRefugee.text);
		Host.Run(0.1f);
		Assert.Equal("Go", t.AllTextRefugee_2.text);
		Assert.False(t.TypingSoundGO.activeSelf);
		Host.Run(0.5f);
		Assert.Equal("Go", t.AllTextRefugee.text);
		Host.Run(1);
		Assert.Equal("Now", t.AllTextRefugee_1.text);
		// Each disable and enable pair moves the briefing one step on: the first pair puts the
		// camera on View1 at (5,2,0), and the second pair brings up gameplay.
		m.enabled = false; m.enabled = true;
		Assert.Equal(new Vector3(5, 2, 0), m.DescriptionCamera.transform.position);
		Assert.False(m.gamePlayCanvas.activeSelf);
		m.enabled = false; m.enabled = true;
		var rig = ControlsSelectionGameplay.Static;
		// isVR_Control is left false in this test, so the non-VR rig is the one expected on.
		Assert.True(rig.nonVRfps.activeSelf && !rig.VRfps.activeSelf && m.gamePlayCanvas.activeSelf && m.JoystickGO.activeSelf && cross.enabled && !m.DescriptionSounds[0].activeSelf);
		Assert.False(m.radarCamera.activeSelf);
		// The radar camera turns on only a second after gameplay starts, and the description
		// camera and canvas go off at the same time.
		Host.Run(1);
		Assert.True(m.radarCamera.activeSelf && !m.DescriptionCamera.activeSelf && !m.descriptionCanvas.activeSelf);
		b.SkipAnimation();
		Assert.True(b.canvas.activeSelf && b.player.activeSelf && b.GOMaincanvas.activeSelf && b.GOgameController.activeSelf && b.envSoundGO1.activeSelf);
		Assert.False(b.BinocularCanvas.activeSelf || b.AnimBGSound.activeSelf || b.typingSoundGO.activeSelf);
		Host.Run(0.2f);
		// UnityEngine.Object converts to false once destroyed, so this checks that the binocular
		// object is gone within 0.2 s of the skip.
		Assert.False(b);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G9_VRRestartSkipsBriefing()
	{
		// Both statics are set before the scene loads; the first frame must clear levelRestart and
		// show the VR rig with no briefing.
		VR_nonVRSelector.isVR_Control = GameController_TLC2.levelRestart = true;
		var m = Scene("Level2_TLC", () =>
		{
			Rig();
			var d = Make<MDescription_TLC>("VrDesCam VrDesCam2 gamePlayCanvas LradarCamera RradarCamera GameControllerGO");
			d.cameraPositions = new[] { At("View0", 1, 1, 1) }; d.DescriptionSounds = new GameObject[0];
			return d;
		});
		var rig = ControlsSelectionGameplay.Static;
		Host.Frame();
		Assert.True(!GameController_TLC2.levelRestart && rig.VRfps.activeSelf && rig.Lcamera.activeSelf && rig.Rcamera.activeSelf && m.GameControllerGO.activeSelf);
		Assert.False(rig.nonVRfps.activeSelf || m.gamePlayCanvas.activeSelf || m.LradarCamera.activeSelf);
		// With a single camera position, the VR description camera is expected to sit at View0
		// (1,1,1).
		Assert.Equal(new Vector3(1, 1, 1), m.VrDesCam2.transform.position);
		Host.Run(1);
		Assert.True(m.LradarCamera.activeSelf && m.RradarCamera.activeSelf && !m.VrDesCam.activeSelf && !m.VrDesCam2.activeSelf);
		Assert.Empty(Host.Errors);
	}

	// L skips before the conversation box's delayed call: the box stays closed and the crosshair on.
	[Fact]
	public void G9_EarlySkip()
	{
		var m = Scene("Level1_TLC", () =>
		{
			Rig(); Go("Crosshair(Clone)").AddComponent<GUITexture>();
			var d = Make<MDescription_TLC>("DescriptionCamera descConvoBox gamePlayCanvas");
			d.cameraPositions = new[] { Go("View0") }; d.DescriptionSounds = new GameObject[0];
			return d;
		});
		Host.Frame();
		// In G9_Briefing the box opens at 1.3 s, so 1.5 s passes that point and shows that the
		// early L press cancelled it.
		Host.PressKey(KeyCode.L); Host.Run(1.5f);
		Assert.True(m.gamePlayCanvas.activeSelf && !m.descConvoBox.activeSelf && m.crossHairClone.GetComponent<GUITexture>().enabled);
	}

	[Fact]
	public void G10_Endings()
	{
		// The fader is not in the hidden list, and the test checks that it is on after the first
		// frame while the player, weapon, arrow, radar, joystick and crosshair are off.
		var e = Scene("Level3_TLC", () => { Rig(); Controller(); Go("Crosshair(Clone)"); return Make<OnCompletionLevel3>("heliView heliView_Vr MC_Camera MC_Camera_Vr faderGO"); });
		var rig = ControlsSelectionGameplay.Static; var gc = GameController_TLC2.Static;
		Host.Frame();
		Assert.False(rig.non_vr_FPSPlayerGO.activeSelf || rig.Non_VR_playerWeapon.activeSelf || rig.non_vr_ArrowHead.activeSelf || gc.radarParent.activeSelf || e.joystickGO.activeSelf || e.crossHairGO.activeSelf || e.bombBeep.activeSelf);
		Assert.True(e.faderGO.activeSelf && GameObject.Find("Crosshair(Clone)") == null);
		// The ending timeline adds up step by step: heli view at 2.75 s, bomb start by 6.05 s,
		// mission cleared by 8.55 s, and after 17.55 s the cleared camera is near y = 34 with no
		// level change.
		Host.Run(2.75f);
		Assert.True(!e.heli.activeSelf && e.heliView.activeSelf && e.MC_Camera.activeSelf && !rig.Non_Vr_FPsCam.activeSelf);
		Host.Run(3.3f);
		Assert.True(GameController_TLC2.mission3CompleteBombStart && !gc.missionClearPanel.activeSelf);
		Host.Run(2.5f);
		Assert.True(GameController_TLC2.isMCleared && gc.missionClearPanel.activeSelf);
		Host.Run(9);
		Near(e.MC_Camera.transform.position.y, 34);
		Assert.Equal("Level3_TLC", Application.loadedLevelName);

		Host.Reset();
		VR_nonVRSelector.isVR_Control = true;
		// faderGO is not hidden this time; this run only checks that the VR cameras are chosen
		// once isVR_Control is true.
		e = Scene("Level3_TLC", () => { Rig(); Controller(); Go("Crosshair(Clone)"); return Make<OnCompletionLevel3>("heliView heliView_Vr MC_Camera MC_Camera_Vr"); });
		Host.Run(2.8f);
		Assert.True(e.heliView_Vr.activeSelf && e.MC_Camera_Vr.activeSelf && !ControlsSelectionGameplay.Static.Non_Vr_FPsCam.activeSelf);
		Host.Reset();
		var f = Scene("Level5_TLC", () =>
		{
			Rig(); Controller(); Go("Crosshair(Clone)");
			var l = Make<OnCompleteLevel5>("MC_CameraGO MC_Camera_Vr missionCompleteCanvas missionCompleteCanvas_Vr FinalChatAudio FaderGO");
			// heliPos_MC is placed at y = 50, so the later height check (above 50.6) shows the
			// heli rising from that point.
			l.Heli.AddComponent<AudioSource>(); l.heliPos_MC.transform.position = new Vector3(0, 50, 0);
			return l;
		});
		rig = ControlsSelectionGameplay.Static; gc = GameController_TLC2.Static;
		Host.Frame();
		Assert.False(rig.Vr_FPSPlayerGO.activeSelf || rig.Vr_playerWeapon.activeSelf || rig.vrArrowHead.activeSelf || rig.Vr_FPsCam.activeSelf || gc.radarParentL_Vr.activeSelf || gc.radarParentR_Vr.activeSelf || f.radar.activeSelf || f.joystickGO.activeSelf || f.arrowHeadGO.activeSelf);
		Assert.True(f.FaderGO.activeSelf && GameObject.Find("Crosshair(Clone)") == null);
		Host.Run(2.75f);
		Assert.True(f.MC_Camera_Vr.activeSelf && !f.MC_CameraGO.activeSelf && !f.gamePlayCanvas.activeSelf && !f.BGMusic.activeSelf && !f.FinalChatAudio.activeSelf);
		// Within 2.75 s the heli audio has been turned down to 0.2.
		Assert.Equal(0.2f, f.Heli.GetComponent<AudioSource>().volume);
		Host.Run(1.3f);
		Assert.True(f.FinalChatAudio.activeSelf);
		Assert.True(f.Heli.transform.position.y > 50.6f && f.Heli.transform.position.z < -6);
		// At 18.05 s in total the VR clear canvas shows and level5Clear is stored as "true", and 3
		// s later the game loads Level_TLC_1.
		Host.Run(14);
		Assert.True(GameController_TLC2.isMCleared && f.missionCompleteCanvas_Vr.activeSelf && !f.missionCompleteCanvas.activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("level5Clear"));
		Host.Run(3);
		Assert.Equal("Level_TLC_1", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G11_Prisoners()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		var (d, p) = Scene("Level1_TLC", () =>
		{
			// The player stands at (2,0,0), to the +x side of the prisoner at the origin, which is
			// why the prisoner later turns to a yaw of 90.
			Rig().non_vr_FPSPlayerGO.transform.position = new Vector3(2, 0, 0);
			var o = Make<OpenPrisonerDoor>("entranceTriggerCube convoBox TypingSoundGO");
			// The door Animator starts off and must turn on only once myLock is destroyed.
			o.gameObject.AddComponent<Animator>().enabled = false;
			o.allMessages = new[] { "Hi", "Go" }; o.letterPause = 0.1f;
			var g = Go("Prisoner");
			g.AddComponent<NavMeshAgent>().enabled = false; g.AddComponent<Animation>();
			// The waypoint mover starts disabled, with one waypoint, Gate at (0,0,4). With
			// hoMove's default speed of 2, one second of walking reaches z = 2, as the later check
			// expects.
			var h = g.AddComponent<hoMove>(); h.enabled = false; h.waypoints = new[] { At("Gate", 0, 0, 4).transform };
			var a = g.AddComponent<PrisonerAI_TLC>();
			a.idle = Clip("idle"); a.walk = Clip("walk"); a.runAnim = Clip("run"); a.myLastHoMovePoint = h.waypoints[0].gameObject; a.myDistFromPlayerOutCell = 3;
			Go("Cell").AddComponent<PlayerInsideCell>();
			return (o, a);
		});
		var player = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
		// Five frames with the lock still in place must change nothing.
		Host.Frame(5);
		Assert.False(d.convoBox.activeSelf || d.GetComponent<Animator>().enabled || OpenPrisonerDoor.RefugeesFree);
		Assert.Equal(Quaternion.identity, p.transform.rotation);
		UnityEngine.Object.Destroy(d.myLock);
		Host.Frame(2);
		Assert.True(d.GetComponent<Animator>().enabled && OpenPrisonerDoor.RefugeesFree && PrisonerAI_TLC.isFollowPlayer && d.convoBox.activeSelf && d.TypingSoundGO.activeSelf);
		Assert.False(d.arrowHeadGO.activeSelf || d.distanceText.activeSelf || d.entranceTriggerCube.activeSelf);
		Assert.Equal("H", d.AllTextRefugee.text);
		Host.Run(0.1f);
		Assert.Equal("Hi", d.AllTextRefugee.text);
		Host.Run(2);
		// After 2.1 s the refugee line is cleared and the commando starts typing its first letter,
		// "G".
		Assert.Equal(("", "G"), (d.AllTextRefugee.text, d.AllTextCommando.text));
		Assert.True(d.entranceTriggerCube.activeSelf && Playing(p, "idle"));
		Near(p.transform.eulerAngles.y, 90);
		Host.Run(7.2f);
		Assert.Equal("Go", d.AllTextCommando.text);
		Assert.True(!d.convoBox.activeSelf && !d.TypingSoundGO.activeSelf && d.arrowHeadGO.activeSelf && d.distanceText.activeSelf);
		// The cell's trigger is told the player's collider left it, and the player is moved far
		// away to z = 20.
		GameObject.Find("Cell").SendMessage("OnTriggerExit", player.GetComponent<Collider>());
		player.transform.position = new Vector3(0, 0, 20);
		Host.Run(1);
		Near(p.transform.position.z, 2);
		// The prisoner reaches Gate at z = 4 one second later; after that the NavMeshAgent takes
		// over and the prisoner runs past z = 5.
		Host.Run(1.5f);
		Assert.True(p.GetComponent<NavMeshAgent>().enabled && !p.GetComponent<hoMove>().enabled && Playing(p, "run"));
		Assert.True(p.transform.position.z > 5);
		// At 5 units from the player the prisoner walks, and at 2 units, closer than
		// myDistFromPlayerOutCell (3), it idles.
		player.transform.position = p.transform.position + new Vector3(0, 0, 5);
		Host.Frame();
		Assert.True(Playing(p, "walk"));
		player.transform.position = p.transform.position + new Vector3(0, 0, 2);
		Host.Frame();
		Assert.True(Playing(p, "idle"));
		// Once the mission is cleared, skipping the typing must leave the arrow and distance text
		// hidden.
		d.arrowHeadGO.SetActive(false); d.distanceText.SetActive(false); GameController_TLC2.isMCleared = true; d.SkipTypingText();
		Assert.False(d.arrowHeadGO.activeSelf || d.distanceText.activeSelf);

		Host.Reset();
		Scene("Level_TLC_1", () =>
		{
			// The enemy is tagged EnemyRoot, and the door gets an Animation so its DoorOpening
			// state can be checked.
			Go("Player").AddComponent<FPSInputController>(); Go("Enemy").tag = "EnemyRoot"; Go("Door").AddComponent<Animation>();
			var g = Go("Prisoner"); g.AddComponent<NavMeshAgent>(); g.AddComponent<Animation>();
			var a = g.AddComponent<PrisonerAI>();
			a.patrolPointsInsidePrison = new[] { At("P0", 0, 0, 2), At("P1", 3, 0, 2) }; a.runInside = Clip("run"); a.afraidAnims = new[] { Clip("afraid") };
			a.AfterMissionCompletePoint = At("Exit", 0, 0, -10); a.door = GameObject.Find("Door"); a.lockGO = Go("Lock", false);
			return a;
		});
		var q = GameObject.Find("Prisoner").GetComponent<PrisonerAI>();
		Host.Frame();
		Assert.True(Playing(q, "maleWalk"));
		Host.Run(1);
		Assert.True(Playing(q, "afraid"));
		// Fire1 makes the prisoner run to the second patrol point (3,0,2), which it reaches within
		// 0.5 s and becomes afraid again.
		Host.PressButton("Fire1");
		Host.Run(0.5f);
		Assert.True(Playing(q, "run"));
		Host.Run(0.5f);
		Assert.True(Playing(q, "afraid") && q.transform.position == new Vector3(3, 0, 2));
		// Killing the enemy alone does not free the prisoner: the lock still exists, so the door
		// stays shut.
		UnityEngine.Object.Destroy(GameObject.Find("Enemy"));
		Host.Frame(2);
		Assert.True(q.lockGO.activeSelf && Playing(q, "afraid") && !Playing(q.door.transform, "DoorOpening"));
		// Destroying the lock then opens the door with ClampForever, which holds the last pose,
		// and sends the prisoner walking at speed 1.8. Eight seconds later it stands at the exit
		// point.
		UnityEngine.Object.Destroy(q.lockGO);
		Host.Frame(2);
		Assert.True(Playing(q, "maleWalk") && Playing(q.door.transform, "DoorOpening"));
		Assert.Equal(1.8f, q.GetComponent<NavMeshAgent>().speed);
		Assert.Equal(WrapMode.ClampForever, q.door.GetComponent<Animation>()["DoorOpening"].wrapMode);
		Host.Run(8);
		Assert.True(Playing(q, "afraid"));
		Assert.Equal(new Vector3(0, 0, -10), q.transform.position);
		Assert.Empty(Host.Errors);
	}

	// A Level3_TLC enemy (Animator, FiringScript with a BulletDamage bullet) with one attack point 2 units
	// off its way; the player 10 units ahead; a wall that can block the sight.
	static MobileAttackEnemyAI_TLC Gunner(bool linear)
	{
		return Scene("Level3_TLC", () =>
		{
			Rig().non_vr_FPSPlayerGO.transform.position = new Vector3(0, 0, 10);
			// The wall starts with its collider off, so the sight line to the player is open until
			// a test enables it.
			Go("PlayerLegs"); At("Wall", 1, 0.5f, 5).AddComponent<Collider>().enabled = false;
			var g = Go("Enemy"); g.AddComponent<NavMeshAgent>(); g.AddComponent<Animator>();
			// Tagging the bullet prefab lets Bullets() count the fired copies.
			var f = g.AddComponent<FiringScript>(); f.bullet = Prefab("Bullet"); f.bullet.tag = "Bullet"; f.bullet.AddComponent<BulletDamage>();
			var a = g.AddComponent<MobileAttackEnemyAI_TLC>();
			a.attackPoints = new[] { At("Post", 5, 0, 0) }; a.AttackPointLeastDelay = a.AttackPointMostDelay = 30; a.isLinearPathFollow = linear;
			return a;
		});
	}
	static int Bullets() { return GameObject.FindGameObjectsWithTag("Bullet").Length; }

	[Fact]
	public void G12_Enemies()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		var shot = new AudioClip { length = 1 };
		MobileAttackEnemyAI Enemy(string n, bool linear, params GameObject[] points)
		{
			// Linear enemies start at z = -20 and the others at the origin, so they can be told
			// apart by position.
			var g = At(n, 0, 0, linear ? -20 : 0); g.AddComponent<NavMeshAgent>(); g.AddComponent<Animation>(); g.AddComponent<AudioSource>();
			var a = g.AddComponent<MobileAttackEnemyAI>();
			a.attackPoints = points; a.runAnim = Clip("run"); a.AttackAnimations = new[] { Clip("attack") }; a.fireSound = shot;
			a.myFireEffect = Go("Flash", false); a.AttackPointLeastDelay = 2; a.AttackPointMostDelay = 3; a.isLinearPathFollow = linear;
			return a;
		}
		var (e, l, tank) = Scene("Level_TLC_1", () =>
		{
			At("Player", 0, 0, 10);
			Go("Dead1").AddComponent<Animator>(); GameObject.Find("Dead1").AddComponent<RandomDeathAnimator>().myPickup = Prefab("Ammo");
			var d = Go("Dead2"); d.AddComponent<Animation>(); d.AddComponent<AudioSource>().enabled = false;
			d.AddComponent<RandomDeathAnims_TLC>().deathAnims = new[] { Clip("fall"), Clip("fall") };
			Go("Ragdoll").AddComponent<RagdollCS>();
			// The soldier's scale of 2 and position of (3,0,3) should carry over to the dead-body
			// copy. The blood is expected 1.5 above that point, at (3,1.5,3).
			At("Soldier", 3, 0, 3).transform.localScale = new Vector3(2, 2, 2);
			var c = Go("Tank"); c.AddComponent<hoMove>();
			var k = c.AddComponent<ChildEnemyDeathCode>();
			k.enemyToBeDestroyed = GameObject.Find("Soldier"); k.DeadBodyReplacement = Prefab("Body"); k.bloodPrefab = Prefab("BloodFx"); k.stopTank = true;
			return (Enemy("E1", false, At("A", 7, 0, 0)), Enemy("E2", true, At("B0", 0, 0, -30), At("B1", 10, 0, -25)), c);
		});
		Host.Frame(2);
		Assert.True(Playing(e, "run") && !e.myFireEffect.activeSelf);
		Assert.Equal(new Vector3(7, 0, 0), e.GetComponent<NavMeshAgent>().destination);
		Assert.Equal(2, MissionManager.enemyKillCounter);
		Assert.InRange(GameObject.Find("Dead1").GetComponent<Animator>().GetInteger("AnimState"), 8, 9);
		Assert.True(Playing(GameObject.Find("Dead2").transform, "fall") && GameObject.Find("Dead2").GetComponent<AudioSource>().enabled);
		Assert.Contains(GameObject.Find("Dead2").GetComponent<RandomDeathAnims_TLC>().deathAnims, a => a.wrapMode == WrapMode.ClampForever);
		var body = GameObject.Find("Body(Clone)"); var blood = GameObject.Find("BloodFx(Clone)");
		Assert.True(GameObject.Find("Soldier") == null && body.transform.localScale == new Vector3(2, 2, 2) && body.transform.position == new Vector3(3, 0, 3) && blood.transform.position == new Vector3(3, 1.5f, 3));
		// stopTank sets the tank's hoMove speed to 0.
		Assert.Equal(0, tank.GetComponent<hoMove>().speed);
		// Five frames later the body copy is gone while the blood effect remains; the blood is
		// gone by 3 s.
		Host.Frame(5);
		Assert.True(!body && blood);
		Host.Run(3);
		Assert.True(!blood && Playing(e, "attack") && e.myFireEffect.activeSelf && e.GetComponent<NavMeshAgent>().isStopped);
		Assert.Equal(new[] { shot }, e.GetComponent<AudioSource>().PlayedOneShots);
		Assert.InRange(e.transform.eulerAngles.y, 330, 345);
		Host.Run(2);
		Assert.True(Playing(l, "attack") && !GameObject.Find("Dead1"));
		// Dead1 sits at the origin, so its ammo pickup drops 0.2 above it.
		Assert.Equal(new Vector3(0, 0.2f, 0), GameObject.Find("Ammo(Clone)").transform.position);
		// A hit animation interrupts the attack; 1.15 s after it ends, the enemy runs on to B1 at
		// (10,0,-25) with the muzzle flash off.
		l.GetComponent<Animation>().Play("HitFromFront"); Host.Run(0.6f);
		l.GetComponent<Animation>().Stop(); Host.Run(0.55f);
		Assert.True(Playing(l, "run") && !l.myFireEffect.activeSelf);
		Assert.Equal(new Vector3(10, 0, -25), l.GetComponent<NavMeshAgent>().destination);
		Assert.Empty(Host.Errors);

		Host.Reset();
		var t = Gunner(false);
		var player = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO.GetComponent<FPSPlayer>();
		Host.Frame(3);
		// For the first frames the gun is off and AnimState is 12. By 2.5 s the gun is on,
		// AnimState is 3, and bullets exist.
		Assert.True(!t.GetComponent<FiringScript>().enabled && t.GetComponent<Animator>().GetInteger("AnimState") == 12 && Bullets() == 0);
		Host.Run(2.5f);
		Assert.True(t.GetComponent<FiringScript>().enabled && t.GetComponent<Animator>().GetInteger("AnimState") == 3 && Bullets() > 0);
		var b = GameObject.FindGameObjectsWithTag("Bullet");
		Assert.True(Vector3.Dot(b[0].transform.forward, (player.transform.position - t.transform.position).normalized) > 0.999f);
		// One bullet hits the player and one hits the attack post. Both are destroyed, and the
		// player's hit points end at 920.
		b[0].SendMessage("OnCollisionEnter", new Collision { gameObject = player.gameObject });
		b[1].SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Post") });
		Host.Frame();
		Assert.Equal(920, player.hitPoints);
		Assert.False(b[0] || b[1]);
		// Enabling the wall blocks the sight line. After one frame the bullet count n is taken; a
		// second later it must be unchanged, with the gun off and AnimState 0.
		GameObject.Find("Wall").GetComponent<Collider>().enabled = true;
		Host.Frame();
		int n = Bullets();
		Host.Run(1);
		Assert.True(!t.GetComponent<FiringScript>().enabled && t.GetComponent<Animator>().GetInteger("AnimState") == 0 && Bullets() == n);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G12_LinearEnemyFiresOnlyInSight()
	{
		var t = Gunner(true);
		var gun = t.GetComponent<FiringScript>(); var wall = GameObject.Find("Wall").GetComponent<Collider>();
		Host.Run(2.5f);
		Assert.True(gun.enabled && Bullets() > 0);
		wall.enabled = true;
		Host.Frame();
		int n = Bullets();
		Host.Run(1);
		Assert.True(!gun.enabled && Bullets() == n && t.GetComponent<Animator>().GetInteger("AnimState") == 0);
		wall.enabled = false;
		// Opening the sight line again restarts firing within a second, so the count grows past n.
		Host.Run(1);
		Assert.True(gun.enabled && Bullets() > n);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G13_Tank()
	{
		var t = Scene("Level4_TLC", () =>
		{
			// The player is at x = 30, so after 2.9 s the turret must face along +x.
			At("Player", 30, 0, 0).tag = "Player";
			var o = Go("OnScreenBloodEffectTank").AddComponent<OnscreenBlood>(); o.enabled = false; o.bloodOverlay = Go("Overlay", false);
			var r = Prefab("Rocket"); r.tag = "Rocket"; r.AddComponent<RocketPropeller>(); r.AddComponent<RocketHitDetection>().explosionPrefab = Prefab("Blast");
			var k = Make<TankTurretRotator>(); k.rocketPrefab = r; k.rocketInsPoint = k.transform;
			return k;
		});
		var player = GameObject.Find("Player"); var blood = GameObject.Find("OnScreenBloodEffectTank").GetComponent<OnscreenBlood>();
		Host.Run(2.9f);
		Assert.True(Quaternion.Dot(t.myTurret.transform.rotation, Quaternion.LookRotation(Vector3.right)) > 0.999f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Rocket"));
		// The first rocket appears between 2.9 s and 3.1 s, and only one exists until 3.4 s, when
		// it is near x = 11.4.
		Host.Run(0.2f);
		var r = GameObject.FindGameObjectsWithTag("Rocket").Single();
		Host.Run(0.3f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Rocket"));
		Near(r.transform.position.x, 11.4f);
		// Moving the player straight ahead of the rocket along +z turns the rocket's forward to +z
		// within one frame.
		player.transform.position = new Vector3(r.transform.position.x, 0, 10);
		Host.Frame();
		Assert.Equal(Vector3.forward, r.transform.forward);
		// The blast spawns at the contact point (1,2,3). The blood overlay shows at once, and the
		// rocket is removed only 0.3 s later.
		r.SendMessage("OnCollisionEnter", new Collision { gameObject = player, contacts = new[] { new ContactPoint { point = new Vector3(1, 2, 3) } } });
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Blast(Clone)").transform.position);
		Assert.True(blood.enabled && blood.bloodOverlay.activeSelf && r);
		Host.Run(0.3f);
		Assert.False(r);
		// The overlay turns off 1.6 s after the hit.
		Host.Run(1.3f);
		Assert.False(blood.bloodOverlay.activeSelf);
		r = UnityEngine.Object.Instantiate(t.rocketPrefab);
		// A rocket hitting anything other than the player explodes without the blood overlay.
		r.SendMessage("OnCollisionEnter", new Collision { gameObject = Go("Wall"), contacts = new[] { new ContactPoint() } });
		Host.Run(0.3f);
		Assert.True(!r && !blood.bloodOverlay.activeSelf && GameObject.FindGameObjectsWithTag("Rocket").Length == 0);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G14_Effects()
	{
		PlayerPrefs.SetString("SoundOn", "True"); PlayerPrefs.SetString("MusicOn", "True"); PlayerPrefs.SetString("AdsFree", "False");
		// Each of these states is set the wrong way before loading. The scene must restore time
		// scale 1, clear firstFire and hide the banner.
		Time.timeScale = 0; AudioListener.pause = true; FPSInputController.firstFire = true; AdsManager.Instance.showBanner();
		// Points texture loading at the test folder, so "blood" finds a texture and "none" gives
		// none.
		Resources.Root = Path.Combine(Dir(), "Resources");
		Scene("Level1_TLC", () =>
		{
			var p = At("FPS Player", 0, 0, 20); p.AddComponent<FPSInputController>(); p.AddComponent<FPSPlayer>();
			// The terrain at y = 2 is where the blood object, starting at y = 5, is expected to
			// land.
			At("Ground", 0, 2, 0).AddComponent<Terrain>();
			// The blood starts invisible (alpha 0) at scale 0.1 and after about 7.7 s reaches
			// alpha 1 and a scale near 0.172.
			var b = At("Blood", 1, 5, 1); b.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f); b.AddComponent<Renderer>().material.color = new Color(1, 0, 0, 0); b.AddComponent<BloodSpread>();
			var f = Go("Spark"); f.AddComponent<AudioSource>().enabled = false; f.AddComponent<DestroyMe>();
			// The crate is destroyed once the hero stands 2.5 units from it, and the
			// DestroyWhenNear component goes with it.
			Go("Hero").AddComponent<DestroyWhenNear>().toBeDestroyed = At("Crate", 0, 0, 10);
			Go("Spawner").AddComponent<deleteFakeEnemy>().myFake = Go("Fake");
			Go("Ambience").AddComponent<AudioSource>(); GameObject.Find("Ambience").AddComponent<DecreaseMySound>();
			var m = Go("Music"); m.AddComponent<AudioSource>().enabled = false; var c = m.AddComponent<Check_Sound_Music_ON_or_OFF>(); c.iAmMusic = c.destroyWhenPlayerDies = true;
			Go("Init").AddComponent<OnStartInitializations>();
			var a = Go("ActionCam"); a.AddComponent<Camera>().enabled = false; a.AddComponent<AudioListener>(); a.AddComponent<OnlyForActionCameraNew>();
			foreach (var n in new[] { "blood", "none" }) { var w = Go(n); w.AddComponent<Renderer>(); w.AddComponent<LoadFromResouces>().nameOfTexture = n; }
			Go("Reusable").AddComponent<ReusableAsset>();
			return 0;
		});
		T C<T>(string n) { return GameObject.Find(n).GetComponent<T>(); }
		// These checks run before any Frame, so they must hold right after the load.
		Assert.True(Time.timeScale == 1 && !FPSInputController.firstFire && !AdsManager.Instance.BannerShown && C<AudioSource>("Spark").enabled);
		Assert.Equal("blood", C<Renderer>("blood").material.mainTexture.name);
		Assert.Null(C<Renderer>("none").material.mainTexture);
		Host.Frame();
		Assert.True(!AudioListener.pause && GameObject.Find("Fake") == null && C<AudioSource>("Music").enabled && !C<AudioListener>("ActionCam").enabled);
		Assert.Equal(new Vector3(1, 2, 1), GameObject.Find("Blood").transform.position);
		// The action camera's listener follows the camera: off while the camera is disabled, on
		// one frame after it is enabled.
		C<Camera>("ActionCam").enabled = true;
		GameObject.Find("Hero").transform.position = new Vector3(0, 0, 7.5f);
		Host.Frame();
		Assert.True(C<AudioListener>("ActionCam").enabled && GameObject.Find("Crate") == null && C<DestroyWhenNear>("Hero") == null && C<AudioSource>("Ambience").volume == 1);
		Host.PressButton("Fire1");
		// After Fire1 the ambience volume falls, levels off above 0.2, and the DecreaseMySound
		// component is removed.
		Host.Run(0.7f);
		var amb = C<AudioSource>("Ambience");
		Assert.True(amb.volume < 0.99f && !GameObject.Find("Spark"));
		Host.Run(4.5f);
		var v = amb.volume;
		Host.Run(2);
		Assert.True(v > 0.2f && amb.volume == v && C<DecreaseMySound>("Ambience") == null);
		var blood = GameObject.Find("Blood").transform;
		Assert.Equal(1, blood.GetComponent<Renderer>().material.color.a);
		Near(blood.localScale.x, 0.172f);
		// 1000 damage is expected to kill the player, which destroys the music source marked
		// destroyWhenPlayerDies.
		C<FPSPlayer>("FPS Player").ApplyDamage(1000);
		Host.Frame();
		Assert.Null(C<AudioSource>("Music"));
		// After loading the next level, Reusable is still found and Music is not.
		Application.LoadLevel("Level2_TLC");
		Host.Frame();
		Assert.True(GameObject.Find("Reusable") && !GameObject.Find("Music"));
		Assert.Empty(Host.Errors);
	}

	// movment's player between Ltarget (-1,0,0) and Rtarget (1,0,0), with its movement sound.
	static movment Jeep()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		return Scene("Level_TLC_2", () =>
		{
			Go("PlayerMovementSound").AddComponent<AudioSource>();
			var j = Make<movment>("leftGlow RightGlow leftArrow RightArrow");
			// Ltarget and Rtarget are the stops at x = -1 and x = 1 that bound the player's
			// sideways movement.
			j.Ltarget.transform.position = Vector3.left; j.Rtarget.transform.position = Vector3.right;
			return j;
		});
	}

	[Fact]
	public void G15_Motion()
	{
		var (r, z, a, x, m, g) = Scene("MainMenu", () =>
		{
			var c = At("Center", 0, 0, 0).transform;
			var o = At("Moon", 1, 0, 0).AddComponent<Rotate>(); o.Target = c; o.RotationFactor = 90;
			var u = At("Gear", 1, 0, 0).AddComponent<Rotate_TLC>(); u.Target = c; u.RotationFactor = 90;
			return (o, u, Go("Fan").AddComponent<RotateAround>(), Go("Coin").AddComponent<RotateAroundAxis>(), Go("Drone").AddComponent<RotateMe>(), Go("Menu").AddComponent<MenuGUIRotator>());
		});
		// The rotators all start from zero and run for one second. At 90°/s around Center, the
		// Moon at (1,0,0) swings to (0,0,-1) and the Gear to (0,1,0).
		a.rotationAxisSpeeds = new Vector3(0, 90, 0); x.z_Axis = 45; g.Target = Go("Logo").transform;
		Host.Run(1);
		Near(r.transform.position, Vector3.back); Near(z.transform.position, Vector3.up);
		Near(a.transform.eulerAngles.y, 90); Near(x.transform.eulerAngles.z, 45); Near(g.Target.eulerAngles.z, 125); Near(m.transform.eulerAngles.z, 25);
		Assert.InRange(m.transform.position.y, 0.3f, 0.7f);

		Host.Reset();
		var j = Jeep();
		var sound = GameObject.Find("PlayerMovementSound").GetComponent<AudioSource>();
		// A touch at x = 760 moves the player right to x ≈ 0.49 in 1 s. A touch at x = 90 then
		// moves it back to x ≈ 0.25 in 0.5 s.
		Host.Touches.Add(new Vector2(760, 220));
		Host.Run(1);
		Near(j.transform.position.x, 0.49f);
		Assert.True(sound.enabled && j.RightArrow.activeSelf && j.RightGlow.activeSelf && j.leftArrow.activeSelf);
		Host.Touches[0] = new Vector2(90, 220);
		Host.Run(0.5f);
		Near(j.transform.position.x, 0.25f);
		Host.Touches.Clear();
		Host.Frame(2);
		var x0 = j.transform.position.x;
		// While the gun is zoomed, touches neither move the player nor keep the movement sound on.
		Gun.gunIsZoomed = true;
		Host.Touches.Add(new Vector2(760, 220));
		Host.Frame(2);
		Assert.True(!sound.enabled && j.transform.position.x == x0);
		Gun.gunIsZoomed = false;
		// Two more seconds of right touch end exactly at Rtarget (1,0,0), and the right arrow and
		// glow turn off there.
		Host.Run(2);
		Host.Touches.Clear();
		Host.Frame();
		Assert.Equal(Vector3.right, j.transform.position);
		Assert.False(j.RightArrow.activeSelf || j.RightGlow.activeSelf);
		Assert.True(j.leftArrow.activeSelf);
	}

	[Fact]
	public void G15_EditorButtonsMove()
	{
		// On the editor platform movement comes from held GUI buttons, fed through
		// Host.HeldLabels, instead of touches.
		Host.Platform = RuntimePlatform.WindowsEditor;
		var j = Jeep();
		// A button held down moves the player until it is let go.
		void Hold(string button, int frames) { Host.HeldLabels.Add(button); Host.Frame(frames); Host.HeldLabels.Clear(); Host.Frame(2); }
		// The player moves 0.01 per held frame: 10 frames right end at x = 0.1, then 30 frames
		// left end at 0.1 - 0.3 = -0.2.
		Hold("Right", 10);
		Assert.True(j.leftArrow.activeSelf && j.leftGlow.activeSelf);
		Assert.Equal(0.1f, j.transform.position.x, 4);
		Hold("Left", 30);
		Assert.True(j.RightArrow.activeSelf && j.RightGlow.activeSelf);
		Assert.Equal(-0.2f, j.transform.position.x, 4);
	}

	[Fact]
	public void G16_Overlays()
	{
		// Only level1Clear and SoundOn are stored, so the other level lines and MUSIC are drawn
		// with empty values.
		PlayerPrefs.SetString("level1Clear", "true"); PlayerPrefs.SetString("SoundOn", "True");
		Scene("MainMenu", () => { Go("Score").AddComponent<deleteme>(); return Go("Prefs").AddComponent<DispalyPref>(); });
		// The score overlay draws "1" in the first frame and "10" eleven frames later, ahead of
		// the nine prefs lines.
		Host.Frame();
		Assert.Contains("1", GUI.Drawn);
		Host.Frame(11);
		Assert.Equal(new[] { "10", "Level1 Pref : true", "Level2 Pref : ", "Level3 Pref : ", "Level4 Pref : ", "Level5 Pref : ", "Level6 Pref : ", "Level7 Pref : ", "SOUND : True", "MUSIC : " }, GUI.Drawn);
		Application.LoadLevel("Level1_TLC");
		Host.Frame(2);
		// After the load nine lines remain, one fewer than before, and they still include the
		// prefs list.
		Assert.Equal(9, GUI.Drawn.Count);
		Assert.Contains("Level1 Pref : true", GUI.Drawn);
	}
}
