/*
 * Tests the main menu component in the "MainMenu 1" scene by rebuilding its objects on each load
 * of that scene, calling its button methods and checking PlayerPrefs, shown objects, analytics
 * events, opened links, shares and interstitial requests. Launch installs the builder and runs the
 * first frame. Reload loads the scene again, so m, src and agree are replaced by the new scene's
 * objects. Every test begins with empty saved prefs, so the first Launch behaves like a first
 * install.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;
using Xunit;

// Jobs M1-M3, M13: the "MainMenu 1" scene (menu; privacyPolicyText on the consent panel's button).
public class MenuTests : GameTest
{
	/// <summary>
	/// These fields are reassigned by each Build, so after Reload they point at the new scene's
	/// objects.
	/// </summary>
	menu m;
	/// <summary>
	/// A new AudioSource is made on every build, so PlayedOneShots counts only clicks played in the
	/// current visit.
	/// </summary>
	AudioSource src;
	Text agree;
	/// <summary>
	/// One shared clip lets Assert.Same prove the menu plays its assigned buttonClick.
	/// </summary>
	readonly AudioClip click = new AudioClip();

	// The menu scene as the game starts it; then its first frame (Start, loadingDone).
	void Launch()
	{
		// Only "MainMenu 1" is built, so loading the store or a level leaves the old m in place.
		Host.SceneBuilder = n => { if (n == "MainMenu 1") Build(); };
		Host.LoadScene("MainMenu 1");
		Host.Frame();
	}

	// Back to the menu later: the old scene goes, the new one starts.
	void Reload() { Application.LoadLevel("MainMenu 1"); Host.Frame(2); }

	void Build()
	{
		var go = Go("Menu");
		src = go.AddComponent<AudioSource>();
		m = go.AddComponent<menu>();
		m.buttonClick = click;
		// Most objects start hidden so the tests can see the menu turn them on; loading, music and
		// the consent panel start shown.
		m.NormalCanvas = Go("Normal", false); m.loadingTex = Go("Loading"); m.exitDialogueCanvas = Go("Exit", false);
		m.informationCanvas = Go("Info", false); m.titleName = Go("Title", false); m.BGMusicGO = Go("Music");
		m.SoundOnGO = Go("SoundOn", false); m.SoundOffGO = Go("SoundOff", false);
		m.MusicOnGO = Go("MusicOn", false); m.MusicOffGO = Go("MusicOff", false);
		m.swipeGO = Go("Swipe", false); m.shareGO = Go("Share", false); m.InfoGO = Go("InfoBtn", false);
		m.gdpr = Go("Gdpr"); m.topBar = Go("TopBar", false); m.privacyPolicyBtn = Go("PrivacyBtn", false); m.dailyReward = Go("Daily", false);
		// The fps object is tagged and registered as the prefab that fpsFUN clones, and its clones
		// are found by name as "fps(Clone)".
		var fps = Go("fps"); fps.tag = "Fps"; m.fpsGo = Host.Prefab(fps);
		// The consent text sits under gdpr and carries privacyPolicyText, which sets its wording.
		agree = Go("AgreeText", true, m.gdpr).AddComponent<Text>();
		agree.gameObject.AddComponent<privacyPolicyText>();
	}

	/// <summary>
	/// The menu reacts to Escape on key release, seen after one frame.
	/// </summary>
	void Esc() { Host.ReleaseKey(KeyCode.Escape); Host.Frame(); }

	[Fact]
	public void M1_FirstLaunch()
	{
		Launch();
		Assert.Equal("False", PlayerPrefs.GetString("AdsFree"));
		Assert.Equal(1500, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("PlayerSensitivity"));
		// These are the frame rate, vSync and sleep settings the menu applies on start.
		Assert.Equal((25, 0, -1), (Application.targetFrameRate, QualitySettings.vSyncCount, Screen.sleepTimeout));
		Assert.False(m.loadingTex.activeSelf);
		Assert.True(m.NormalCanvas.activeSelf && m.BGMusicGO.activeSelf);
		Assert.Contains("ScreenVisit MenuScreen", AnalyticsEvent.Sent);
		// The title appears exactly at 2 s: it is not shown at 1.9 s but is shown at 2.0 s.
		Host.Run(1.9f);
		Assert.False(m.titleName.activeSelf);
		Host.Run(0.1f);
		Assert.True(m.titleName.activeSelf);
		Host.Run(3f);
		Assert.True(m.gdpr.activeSelf);
		Assert.False(m.topBar.activeSelf || m.privacyPolicyBtn.activeSelf);
		m.gdprClose();
		// Closing the consent panel stores OneTime = 1, which later launches use to keep the panel
		// hidden.
		Assert.Equal(1, PlayerPrefs.GetInt("OneTime"));
		Assert.False(m.gdpr.activeSelf);
		Assert.True(m.topBar.activeSelf && m.privacyPolicyBtn.activeSelf);
	}

	// Consent stays until closed, then is hidden on every later launch; savings are never topped up.
	[Fact]
	public void M1_LaterLaunches()
	{
		Launch();
		// Cash changed by play must survive a reload and not be reset to the 1500 first-launch
		// amount.
		PlayerPrefs.SetInt("TotalCash", 700);
		Reload();
		Assert.True(m.gdpr.activeSelf);
		Assert.False(m.dailyReward.activeSelf || m.topBar.activeSelf);
		Assert.False(m.loadingTex.activeSelf);
		Assert.True(m.NormalCanvas.activeSelf);
		m.gdprClose();
		Reload();
		Assert.False(m.gdpr.activeSelf);
		Assert.True(m.topBar.activeSelf && m.privacyPolicyBtn.activeSelf && m.dailyReward.activeSelf);
		Assert.Equal(700, PlayerPrefs.GetInt("TotalCash"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M2_MenuSettings()
	{
		Launch();
		Assert.Empty(src.PlayedOneShots);
		m.settingsClicked();
		Assert.True(m.swipeGO.activeSelf && m.shareGO.activeSelf && m.InfoGO.activeSelf && m.SoundOnGO.activeSelf && m.MusicOnGO.activeSelf);
		Assert.False(m.SoundOffGO.activeSelf || m.MusicOffGO.activeSelf);
		m.ToggleMusic();
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.False(m.BGMusicGO.activeSelf || m.MusicOnGO.activeSelf);
		Assert.True(m.MusicOffGO.activeSelf);
		m.ToggleSound();
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.False(m.SoundOnGO.activeSelf);
		Assert.True(m.SoundOffGO.activeSelf);
		// The three clicks come from settings, music and sound. Turning music back on after sound
		// is off plays nothing, so the count stays 3.
		Assert.Equal(3, src.PlayedOneShots.Count);
		Assert.All(src.PlayedOneShots, c => Assert.Same(click, c));
		m.ToggleMusic();
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.True(m.BGMusicGO.activeSelf);
		Assert.Equal(3, src.PlayedOneShots.Count);
		m.settingsClicked();
		// A second settingsClicked hides all seven settings buttons again.
		Assert.DoesNotContain(new[] { m.swipeGO, m.shareGO, m.InfoGO, m.SoundOnGO, m.SoundOffGO, m.MusicOnGO, m.MusicOffGO }, g => g.activeSelf);
		m.gdprClose();
		m.InfoClicked();
		Assert.True(m.gdpr.activeSelf);
		Assert.False(m.topBar.activeSelf);
		// The saved choices come back on the next visit.
		Reload();
		Assert.True(m.BGMusicGO.activeSelf);
		m.settingsClicked();
		Assert.True(m.SoundOffGO.activeSelf && m.MusicOnGO.activeSelf);
		// Sound is still off after reload, so opening settings plays no click.
		Assert.Empty(src.PlayedOneShots);
	}

	[Fact]
	public void M2_OverlayAndLinks()
	{
		Launch();
		// The first call makes no clone and the second creates it; after that, each pair of calls
		// hides or shows the same clone.
		m.fpsFUN();
		Assert.Null(GameObject.Find("fps(Clone)"));
		m.fpsFUN();
		var fps = GameObject.Find("fps(Clone)");
		Assert.NotNull(fps);
		m.fpsFUN(); m.fpsFUN();
		Assert.False(fps.activeSelf);
		m.fpsFUN(); m.fpsFUN();
		Assert.True(fps.activeSelf);
		// Exactly one object with the tag exists, so repeated calls do not add clones.
		Assert.Single(GameObject.FindGameObjectsWithTag("Fps"));

		// The baseline is taken because earlier shares are counted too; of the four calls, only
		// ShareClicked shares.
		int shared = SocialNetworks.Shared.Count;
		m.ShareClicked(); m.MoreAppsClicked(); m.PrivacyButtonClick(); m.ShowLeaderBoardBtn_Android_Click();
		Assert.Equal(shared + 1, SocialNetworks.Shared.Count);
		Assert.Contains("play.google.com", SocialNetworks.Shared.Last());
		Assert.Contains("SocialShare None Facebook", AnalyticsEvent.Sent);
		// MoreApps and Privacy each open one link, in that order, and the leaderboard call opens
		// none.
		Assert.Equal(2, Host.OpenedURLs.Count);
		Assert.Contains("developer", Host.OpenedURLs[0]);
		Assert.Contains("privacy", Host.OpenedURLs[1]);
		Assert.Equal(0, Social.LeaderboardShown);
		Host.Platform = RuntimePlatform.Android;
		m.ShowLeaderBoardBtn_Android_Click();
		Assert.Equal(1, Social.LeaderboardShown);
	}

	[Fact]
	public void M3_MenuNavigation()
	{
		Host.Platform = RuntimePlatform.Android;
		// Ads are counted from this baseline because only the increase matters.
		int ads = AdsManager.Instance.InterstitialsAsked;
		Launch();
		Esc();
		Assert.True(m.exitDialogueCanvas.activeSelf);
		Assert.False(m.NormalCanvas.activeSelf);
		Assert.Contains("ScreenVisit QuitDialogScreen", AnalyticsEvent.Sent);
		Esc();
		Assert.False(m.exitDialogueCanvas.activeSelf);
		Assert.True(m.NormalCanvas.activeSelf);
		Esc();
		m.NoQuit();
		Assert.False(m.exitDialogueCanvas.activeSelf);
		Assert.True(m.NormalCanvas.activeSelf);
		Esc();
		Assert.True(m.exitDialogueCanvas.activeSelf);
		Assert.False(Host.Quit);
		m.YesQuit();
		Assert.True(Host.Quit);

		m.settingsClicked();
		// While settings are open, the first store click only closes them; the second one loads
		// NEWStore.
		m.StoreBtnClicked();
		Host.Frame(2);
		Assert.Equal("MainMenu 1", Application.loadedLevelName);
		Assert.False(m.swipeGO.activeSelf);
		m.StoreBtnClicked();
		Host.Frame();
		Assert.Equal("NEWStore", Application.loadedLevelName);

		Reload();
		m.PlayClicked();
		Host.Frame();
		Assert.Equal("Level1_TLC", Application.loadedLevelName);
		Assert.Equal(1, SelectionLevel.imageCount);
		Assert.Equal(ads + 1, AdsManager.Instance.InterstitialsAsked);
		Assert.Empty(Host.Errors);
	}

	// One interstitial per run, only on Android and only without AdsFree.
	[Theory]
	[InlineData("True", RuntimePlatform.Android, 0)]
	[InlineData("False", RuntimePlatform.LinuxPlayer, 0)]
	[InlineData("False", RuntimePlatform.Android, 1)]
	public void M3_InterstitialRules(string adsFree, RuntimePlatform platform, int shown)
	{
		Host.Platform = platform;
		PlayerPrefs.SetString("AdsFree", adsFree);
		int ads = AdsManager.Instance.InterstitialsAsked;
		Launch();
		m.PlayClicked();
		Host.Frame();
		// Playing again after a reload must not request a second interstitial.
		Reload();
		m.PlayClicked();
		Host.Frame();
		Assert.Equal("Level1_TLC", Application.loadedLevelName);
		Assert.Equal(ads + shown, AdsManager.Instance.InterstitialsAsked);
	}

	[Fact]
	public void M13_PrivacyPolicyText()
	{
		Launch();
		// On the first launch the consent button reads "Yes, I Agree" and the policy check is
		// saved as 1; opened later from Info, it reads "OK".
		Assert.Equal("Yes, I Agree", agree.text);
		Assert.Equal(1, PlayerPrefs.GetInt("frstTimePolicyCheck"));
		m.gdprClose();
		m.InfoClicked();
		Assert.Equal("OK", agree.text);
	}
}
