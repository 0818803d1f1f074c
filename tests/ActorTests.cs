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
		Host.SceneBuilder = n => r = build();
		Host.LoadScene(name);
		Host.SceneBuilder = null;
		return r;
	}

	// The level's player rig; the non-VR player is "FPS Player" (tag Player, FPSPlayer, a collider).
	static ControlsSelectionGameplay Rig()
	{
		var r = Make<ControlsSelectionGameplay>("VRfps nonVRfps Lcamera Rcamera");
		var p = r.non_vr_FPSPlayerGO;
		p.name = "FPS Player"; p.tag = "Player"; p.AddComponent<FPSPlayer>(); p.AddComponent<Collider>().radius = 1;
		return r;
	}

	// The level's controller, there for its panels and NextClicked (its own rules are G1-G6's).
	static void Controller() { Make<GameController_TLC2>("missionClearPanel missionClearPanel_VR").enabled = false; }

	static AnimationClip Clip(string n) { return new AnimationClip { name = n, length = 1 }; }
	static GameObject At(string n, float x, float y, float z) { var g = Go(n); g.transform.position = new Vector3(x, y, z); return g; }
	static GameObject Prefab(string n) { return Host.Prefab(Go(n)); }
	static bool Playing(Component c, string n) { return c.GetComponent<Animation>().IsPlaying(n); }
	static void Near(float a, float b) { Assert.True(Math.Abs(a - b) < 0.05f, a + " vs " + b); }
	static string Dir([CallerFilePath] string f = "") { return Path.GetDirectoryName(f); }

	[Fact]
	public void G9_Briefing()
	{
		PlayerPrefs.SetString("MusicOn", "True"); PlayerPrefs.SetString("SoundOn", "True");
		var (m, t, b) = Scene("Level1_TLC", () =>
		{
			Rig(); Go("Crosshair(Clone)").AddComponent<GUITexture>();
			var d = Make<MDescription_TLC>("DescriptionCamera descConvoBox gamePlayCanvas radarCamera JoystickGO BGMusic");
			d.cameraPositions = new[] { At("View0", 0, 0, 0), At("View1", 5, 2, 0) };
			d.DescriptionSounds = new[] { Go("Voice") };
			var y = Make<DescriptionTextType>("TypingSoundGO BGMusicGO");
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
		m.enabled = false; m.enabled = true;
		Assert.Equal(new Vector3(5, 2, 0), m.DescriptionCamera.transform.position);
		Assert.False(m.gamePlayCanvas.activeSelf);
		m.enabled = false; m.enabled = true;
		var rig = ControlsSelectionGameplay.Static;
		Assert.True(rig.nonVRfps.activeSelf && !rig.VRfps.activeSelf && m.gamePlayCanvas.activeSelf && m.JoystickGO.activeSelf && cross.enabled && !m.DescriptionSounds[0].activeSelf);
		Assert.False(m.radarCamera.activeSelf);
		Host.Run(1);
		Assert.True(m.radarCamera.activeSelf && !m.DescriptionCamera.activeSelf && !m.descriptionCanvas.activeSelf);
		b.SkipAnimation();
		Assert.True(b.canvas.activeSelf && b.player.activeSelf && b.GOMaincanvas.activeSelf && b.GOgameController.activeSelf && b.envSoundGO1.activeSelf);
		Assert.False(b.BinocularCanvas.activeSelf || b.AnimBGSound.activeSelf || b.typingSoundGO.activeSelf);
		Host.Run(0.2f);
		Assert.False(b);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void G10_Endings()
	{
		var e = Scene("Level3_TLC", () => { Rig(); Controller(); Go("Crosshair(Clone)"); return Make<OnCompletionLevel3>("heliView heliView_Vr MC_Camera MC_Camera_Vr faderGO"); });
		var rig = ControlsSelectionGameplay.Static; var gc = GameController_TLC2.Static;
		Host.Frame();
		Assert.False(rig.non_vr_FPSPlayerGO.activeSelf || rig.Non_VR_playerWeapon.activeSelf || rig.non_vr_ArrowHead.activeSelf || gc.radarParent.activeSelf || e.joystickGO.activeSelf || e.crossHairGO.activeSelf || e.bombBeep.activeSelf);
		Assert.True(e.faderGO.activeSelf && GameObject.Find("Crosshair(Clone)") == null);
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
		var f = Scene("Level5_TLC", () =>
		{
			Rig(); Controller(); Go("Crosshair(Clone)");
			var l = Make<OnCompleteLevel5>("MC_CameraGO MC_Camera_Vr missionCompleteCanvas missionCompleteCanvas_Vr FinalChatAudio FaderGO");
			l.Heli.AddComponent<AudioSource>(); l.heliPos_MC.transform.position = new Vector3(0, 50, 0);
			return l;
		});
		rig = ControlsSelectionGameplay.Static; gc = GameController_TLC2.Static;
		Host.Frame();
		Assert.False(rig.Vr_FPSPlayerGO.activeSelf || rig.Vr_playerWeapon.activeSelf || rig.vrArrowHead.activeSelf || rig.Vr_FPsCam.activeSelf || gc.radarParentL_Vr.activeSelf || gc.radarParentR_Vr.activeSelf || f.radar.activeSelf || f.joystickGO.activeSelf || f.arrowHeadGO.activeSelf);
		Assert.True(f.FaderGO.activeSelf && GameObject.Find("Crosshair(Clone)") == null);
		Host.Run(2.75f);
		Assert.True(f.MC_Camera_Vr.activeSelf && !f.MC_CameraGO.activeSelf && !f.gamePlayCanvas.activeSelf && !f.BGMusic.activeSelf && !f.FinalChatAudio.activeSelf);
		Assert.Equal(0.2f, f.Heli.GetComponent<AudioSource>().volume);
		Host.Run(1.3f);
		Assert.True(f.FinalChatAudio.activeSelf);
		Assert.True(f.Heli.transform.position.y > 50.6f && f.Heli.transform.position.z < -6);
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
			Rig().non_vr_FPSPlayerGO.transform.position = new Vector3(2, 0, 0);
			var o = Make<OpenPrisonerDoor>("entranceTriggerCube convoBox TypingSoundGO");
			o.gameObject.AddComponent<Animator>().enabled = false;
			o.allMessages = new[] { "Hi", "Go" }; o.letterPause = 0.1f;
			var g = Go("Prisoner");
			g.AddComponent<NavMeshAgent>().enabled = false; g.AddComponent<Animation>();
			var h = g.AddComponent<hoMove>(); h.enabled = false; h.waypoints = new[] { At("Gate", 0, 0, 4).transform };
			var a = g.AddComponent<PrisonerAI_TLC>();
			a.idle = Clip("idle"); a.walk = Clip("walk"); a.runAnim = Clip("run"); a.myLastHoMovePoint = h.waypoints[0].gameObject; a.myDistFromPlayerOutCell = 3;
			Go("Cell").AddComponent<PlayerInsideCell>();
			return (o, a);
		});
		var player = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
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
		Assert.Equal(("", "G"), (d.AllTextRefugee.text, d.AllTextCommando.text));
		Assert.True(d.entranceTriggerCube.activeSelf && Playing(p, "idle"));
		Near(p.transform.eulerAngles.y, 90);
		Host.Run(7.2f);
		Assert.Equal("Go", d.AllTextCommando.text);
		Assert.True(!d.convoBox.activeSelf && !d.TypingSoundGO.activeSelf && d.arrowHeadGO.activeSelf && d.distanceText.activeSelf);
		GameObject.Find("Cell").SendMessage("OnTriggerExit", player.GetComponent<Collider>());
		player.transform.position = new Vector3(0, 0, 20);
		Host.Run(1);
		Near(p.transform.position.z, 2);
		Host.Run(1.5f);
		Assert.True(p.GetComponent<NavMeshAgent>().enabled && !p.GetComponent<hoMove>().enabled && Playing(p, "run"));
		Assert.True(p.transform.position.z > 5);
		player.transform.position = p.transform.position + new Vector3(0, 0, 5);
		Host.Frame();
		Assert.True(Playing(p, "walk"));
		player.transform.position = p.transform.position + new Vector3(0, 0, 2);
		Host.Frame();
		Assert.True(Playing(p, "idle"));

		Host.Reset();
		Scene("Level_TLC_1", () =>
		{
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
		Host.PressButton("Fire1");
		for (int k = 0; k < 20; k++) { Host.Run(0.5f); Console.WriteLine("TRACE " + q.transform.position + " " + Playing(q, "run") + " " + Playing(q, "afraid")); }
		UnityEngine.Object.Destroy(GameObject.Find("Enemy"));
		PrisonerAI.lockBroken = true;
		Host.Frame(2);
		Assert.True(q.lockGO.activeSelf && Playing(q, "maleWalk") && Playing(q.door.transform, "DoorOpening"));
		Assert.Equal(1.8f, q.GetComponent<NavMeshAgent>().speed);
		Assert.Equal(WrapMode.ClampForever, q.door.GetComponent<Animation>()["DoorOpening"].wrapMode);
		Host.Run(8);
		Assert.True(Playing(q, "afraid"));
		Assert.Equal(new Vector3(0, 0, -10), q.transform.position);
		Assert.Empty(Host.Errors);
	}
}
