using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs M4-M9: the NEWStore scene (StoreController, its flashers with DeactivateOnEnable, INAPP).
public class StoreTests : GameTest
{
	/// <summary>
	/// Reassigned by every Build, so after any reload of NEWStore it points at the new scene's
	/// controller and not the one from the previous visit.
	/// </summary>
	StoreController s;
	AudioSource audio;
	/// <summary>
	/// Distinct instances, so Assert.Same can tell which sprite the controller assigned.
	/// </summary>
	readonly Sprite buy = new Sprite(), equip = new Sprite(), bg = new Sprite(), sel = new Sprite();
	readonly AudioClip click = new AudioClip(), paid = new AudioClip();
	/// <summary>
	/// Same order as the panels and buttons in Shown, so Tabs[k] and Shown(k) refer to the same
	/// tab.
	/// </summary>
	static readonly Action<StoreController>[] Tabs = { x => x.WeaponsClicked(), x => x.ArmourClicked(), x => x.HealthKitClicked(), x => x.BulletsClicked(), x => x.CoinsClicked() };

	/// <summary>
	/// Makes k objects named n0 to n(k-1), each with an Image; for example Imgs("GunBg", 8) gives
	/// GunBg0 to GunBg7, one for each entry of an eight-item price table.
	/// </summary>
	static Image[] Imgs(string n, int k) { return Enumerable.Range(0, k).Select(i => Go(n + i).AddComponent<Image>()).ToArray(); }
	static Text[] Texts(string n, int k) { return Enumerable.Range(0, k).Select(i => Label(n + i)).ToArray(); }
	/// <summary>
	/// Builds a flasher as an inactive parent carrying DeactivateOnEnable, with an active child
	/// that holds an Animator and the Text; that Text comes back through t, which is how
	/// cashFlusher and healthFlusher get bound.
	/// </summary>
	static GameObject Flasher(string n, out Text t)
	{
		var f = Go(n, false);
		f.AddComponent<DeactivateOnEnable>();
		var c = Go(n + "Text", true, f);
		c.AddComponent<Animator>();
		t = c.AddComponent<Text>();
		return f;
	}

	// The store scene as the menu's StoreBtnClicked loads it; then its first frame (Start).
	void Open()
	{
		// The builder stays registered, so each later LoadScene("NEWStore") in a test builds a
		// fresh store and rebinds s and audio.
		Host.SceneBuilder = n => { if (n == "NEWStore") Build(); };
		Host.LoadScene("NEWStore");
		// Start runs on this first frame; until then the labels and the seeded PlayerPrefs values
		// are not in place.
		Host.Frame();
	}

	void Build()
	{
		var go = Go("Store");
		audio = go.AddComponent<AudioSource>();
		s = go.AddComponent<StoreController>();
		s.buySprite = buy; s.equipSprite = equip; s.Buttons_BG = bg; s.Buttons_BG_Selected = sel;
		s.buttonClick = click; s.purchaseSound = paid;
		s.totalCashText = Label("Cash"); s.accountHealthKits = Label("Kits");
		s.buyDialogue = Go("BuyDialogue", false);
		s.cashFlasher = Flasher("CashFlasher", out s.cashFlusher);
		s.healthkitFlasher = Flasher("KitFlasher", out s.healthFlusher);
		s.NoPlayservicesErrorGO = Go("NoPlayServices", false);
		s.fadeIngameobject = Go("FadeIn");
		s.gunScrollRect = Go("GunScroll").AddComponent<ScrollRect>();
		s.ammoScrollRect = Go("AmmoScroll").AddComponent<ScrollRect>();
		s.Weapon_Btn_BG = Go("WeaponBtn").AddComponent<Image>(); s.Armour_Btn_BG = Go("ArmourBtn").AddComponent<Image>();
		s.Healthkit_Btn_BG = Go("KitBtn").AddComponent<Image>(); s.Bullets_Btn_BG = Go("BulletBtn").AddComponent<Image>();
		s.Coins_Btn_BG = Go("CoinBtn").AddComponent<Image>();
		s.GunsDetailGO = Go("Guns"); s.armourTabGO = Go("Armour", false); s.healthKitTabGO = Go("Kits", false);
		s.bulletTabGO = Go("Bullets", false); s.coinsTabGO = Go("Coins", false);
		// Guns 0 and 1 cost nothing; gun 7 at 3000 is the bundle checked in
		// M6_ShortCashBundleOwned.
		s.priceOfGunItems = new[] { 0, 0, 200, 400, 600, 800, 1000, 3000 };
		s.bgWeapon = Imgs("GunBg", 8); s.priceTagweapons = Texts("GunPrice", 8); s.priceTagweapons2 = Imgs("GunTag", 8);
		s.priceOfArmourItems = new[] { 300, 600, 900 };
		s.bgArmour = Imgs("ArmourBg", 3); s.priceTagArmours = Texts("ArmourPrice", 3); s.priceTagArmours2 = Imgs("ArmourTag", 3);
		s.priceOfHealthKitItems = new[] { 100, 250, 500 }; s.giveHealthKits = new[] { 5, 15, 30 };
		s.bgHealth = Imgs("KitBg", 3); s.priceTagHealth = Texts("KitPrice", 3); s.priceTagHealth2 = Imgs("KitTag", 3);
		s.priceOfCoinsItems = new[] { 0.99f, 1.99f, 4.99f };
		s.bgCoins = Imgs("CoinBg", 3); s.priceTagCoins = Texts("CoinPrice", 3);
		// Index 6 sells a pack of 3, which M7 finds in Total_Grenade; the other indices are ammo
		// packs of 10 to 60.
		s.priceOfBulletsItems = new[] { 50, 60, 70, 80, 90, 100, 150 }; s.giveBullets = new[] { 10, 20, 30, 40, 50, 60, 3 };
		s.bgBullet = Imgs("BulletBg", 7); s.priceTagBullet = Texts("BulletPrice", 7); s.totalNoOfBullets = Texts("BulletCount", 7);
		var iap = Go("INAPP", false);
		s.inAppScript = iap.AddComponent<INAPP>();
		s.IAP_InfoBox = Go("IAPBox", false);
		s.processingRequest = Go("Processing", false, s.IAP_InfoBox);
		s.InitializeFailedGO = Go("Failed", false, s.IAP_InfoBox);
	}

	// Only tab k's panel shown and its button highlighted.
	void Shown(int k)
	{
		var p = new[] { s.GunsDetailGO, s.armourTabGO, s.healthKitTabGO, s.bulletTabGO, s.coinsTabGO };
		var b = new[] { s.Weapon_Btn_BG, s.Armour_Btn_BG, s.Healthkit_Btn_BG, s.Bullets_Btn_BG, s.Coins_Btn_BG };
		// Every one of the five panels and buttons is checked, so a stale panel left open fails
		// the test as well as a missing one.
		for (int i = 0; i < 5; i++) { Assert.Equal(i == k, p[i].activeSelf); Assert.Same(i == k ? sel : bg, b[i].sprite); }
	}

	/// <summary>
	/// Unset keys read as 0 here and as an empty string in Str, which is what the "never bought"
	/// assertions rely on.
	/// </summary>
	static int Int(string k) { return PlayerPrefs.GetInt(k); }
	static string Str(string k) { return PlayerPrefs.GetString(k); }

	[Fact]
	public void M4_StoreOpening()
	{
		PlayerPrefs.SetInt("TotalCash", 1500);
		Open();
		Assert.Equal("True", Str("Gun0Bought")); Assert.Equal("True", Str("Gun1Bought"));
		// Start seeds these defaults when they are absent; M4_LastTabRestoredSavedKept shows that
		// existing values survive.
		Assert.Equal(new[] { 7, 0, 10, 25, 10 }, new[] { "M1911_Bullets", "GunEquipped", "ArmourEquipped", "TotalBullets", "TotalHealthKits" }.Select(Int));
		// Owned guns read "Equipped" and the others show their price after a leading space.
		Assert.Equal(new[] { "Equipped", "Equipped", " 200", " 400", " 600", " 800", " 1000", " 3000" }, s.priceTagweapons.Select(t => t.text));
		Assert.Equal(new[] { equip, equip, buy }, s.bgWeapon.Take(3).Select(i => i.sprite));
		Assert.Equal(new[] { false, false, true }, s.priceTagweapons2.Take(3).Select(i => i.gameObject.activeSelf));
		Shown(0);
		Assert.Equal("1500", s.totalCashText.text);
		Assert.Equal("10", s.accountHealthKits.text);
		// The fade-in is still active at 0.9 s and gone by 1.1 s.
		Host.Run(0.9f);
		Assert.True(s.fadeIngameobject.activeSelf);
		Host.Run(0.2f);
		Assert.False(s.fadeIngameobject.activeSelf);
		PlayerPrefs.SetInt("TotalCash", 700);
		// The cash label is refreshed from PlayerPrefs each frame, so an outside change shows up
		// one frame later.
		Host.Frame();
		Assert.Equal("700", s.totalCashText.text);
		Assert.Empty(Host.Errors);
	}

	// Leaving the store on a tab and coming back reopens that tab; saved values are kept.
	[Fact]
	public void M4_LastTabRestoredSavedKept()
	{
		Open();
		// These values are set after the first Start, so the later reopenings must keep them and
		// not reseed 7, 10 and 0.
		PlayerPrefs.SetInt("M1911_Bullets", 40); PlayerPrefs.SetInt("TotalHealthKits", 3); PlayerPrefs.SetInt("GunEquipped", 2);
		for (int k = 1; k < 5; k++)
		{
			// Each tab is left via Back, the menu loads on the next frame, and the store is then
			// rebuilt and started; Shown(k) checks the remembered tab on the new controller.
			Tabs[k](s);
			s.BackSceneClicked();
			Host.Frame();
			Host.LoadScene("NEWStore");
			Host.Frame();
			Shown(k);
		}
		Assert.Equal(new[] { 40, 3, 2 }, new[] { "M1911_Bullets", "TotalHealthKits", "GunEquipped" }.Select(Int));
		Assert.Equal("3", s.accountHealthKits.text);
		Assert.Equal("US$0.99", s.priceTagCoins[0].text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M5_StoreTabs()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.SetString("Armour2Bought", "True");
		Open();
		s.buyDialogue.SetActive(true);
		s.gunScrollRect.horizontalNormalizedPosition = s.ammoScrollRect.horizontalNormalizedPosition = 0.7f;
		// Visits coins through weapons, so each click moves from a different tab; opening the
		// store itself plays no click, since exactly five are expected below.
		for (int k = 4; k >= 0; k--) { Tabs[k](s); Shown(k); }
		Assert.False(s.buyDialogue.activeSelf);
		Assert.Equal(0f, s.gunScrollRect.horizontalNormalizedPosition);
		Assert.Equal(0f, s.ammoScrollRect.horizontalNormalizedPosition);
		Assert.Equal(new[] { "US$0.99", "US$1.99", "US$4.99" }, s.priceTagCoins.Select(t => t.text));
		Assert.Equal(new[] { " x 10", " x 20", " x 30", " x 40", " x 50", " x 60", " x 3" }, s.totalNoOfBullets.Select(t => t.text));
		Assert.Equal(new[] { "50", "60", "70", "80", "90", "100", "150" }, s.priceTagBullet.Select(t => t.text));
		Assert.Equal(new[] { "100", "250", "500" }, s.priceTagHealth.Select(t => t.text));
		Assert.Equal(new[] { "300", "600", "Equipped" }, s.priceTagArmours.Select(t => t.text));
		Assert.Same(equip, s.bgArmour[2].sprite);
		Assert.Equal(Enumerable.Repeat(click, 5), audio.PlayedOneShots);
	}

	[Fact]
	public void M6_BuyGun()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.SetInt("TotalCash", 1500);
		Open();
		// Gun 3 costs 400: 1500 - 400 = 1100, and the purchase equips it and gives it 30 MP5
		// rounds.
		s.BuyGun(3);
		Assert.Equal(1100, Int("TotalCash"));
		Assert.Equal("True", Str("Gun3Bought"));
		Assert.Equal(30, Int("MP5_Bullets"));
		Assert.Equal(3, Int("GunEquipped"));
		Assert.Equal("Equipped", s.priceTagweapons[3].text);
		Assert.False(s.priceTagweapons2[3].gameObject.activeSelf);
		Assert.Equal("1100", s.totalCashText.text);
		Assert.Equal(new[] { paid, click }, audio.PlayedOneShots);
		Host.Frame();
		Assert.True(s.cashFlasher.activeSelf);
		int shown = int.Parse(s.cashFlusher.text);
		// The flasher counts down from the old total, so one frame in it shows a value strictly
		// between 1100 and 1500.
		Assert.InRange(shown, 1101, 1499);
		Host.Run(0.6f);
		Assert.Equal("1100", s.cashFlusher.text);
		Assert.Empty(Host.Errors);
	}

	// Too little cash opens the buy dialog (cancel closes it, Get Coins opens coins); gun 7 is the
	// bundle of guns 2-6 with their ammo; an owned gun costs nothing and equips nothing.
	[Fact]
	public void M6_ShortCashBundleOwned()
	{
		PlayerPrefs.SetInt("TotalCash", 700);
		Open();
		s.BuyGun(7);
		Assert.True(s.buyDialogue.activeSelf);
		Assert.Equal(700, Int("TotalCash"));
		// Str returns "" because the key was never written.
		Assert.Equal("", Str("Gun7Bought"));
		Assert.Equal(" 3000", s.priceTagweapons[7].text);
		s.cancelClicked();
		Assert.False(s.buyDialogue.activeSelf);
		s.BuyGun(7);
		// Reopens the dialog first so that Get Coins is checked closing it and switching to the
		// coins tab.
		s.GetCoinsClicked();
		Assert.False(s.buyDialogue.activeSelf);
		Shown(4);
		PlayerPrefs.SetInt("TotalCash", 3500);
		s.WeaponsClicked();
		s.BuyGun(7);
		Assert.Equal(500, Int("TotalCash"));
		Assert.Equal(7, Int("GunEquipped"));
		// Range(2, 6) is 2 to 7, so the bundle itself is marked bought as well as guns 2 to 6.
		Assert.All(Enumerable.Range(2, 6), i => Assert.Equal("True", Str("Gun" + i + "Bought")));
		Assert.Equal(new[] { 30, 30, 30, 30, 7 }, new[] { "Shotgun_Bullets", "MP5_Bullets", "AK47_Bullets", "M4_Bullets", "Sniper_Bullets" }.Select(Int));
		Assert.All(s.priceTagweapons, t => Assert.Equal("Equipped", t.text));
		// Gun 4 is already owned: no charge, no change of equipped gun, and no dialog.
		s.BuyGun(4);
		Assert.Equal(500, Int("TotalCash"));
		Assert.Equal(7, Int("GunEquipped"));
		Assert.False(s.buyDialogue.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M7_BuyArmourKitsBullets()
	{
		PlayerPrefs.SetInt("TotalCash", 5000);
		Open();
		s.ArmourClicked();
		// Armour 1 costs 600: 5000 - 600 = 4400.
		s.BuyArmour(1);
		Assert.Equal(4400, Int("TotalCash"));
		Assert.Equal("True", Str("Armour1Bought"));
		Assert.Equal(1, Int("ArmourEquipped"));
		Assert.Equal(new[] { "300", "Equipped", "900" }, s.priceTagArmours.Select(t => t.text));
		s.HealthKitClicked();
		s.BuyHealthKit(1);
		// A frame between the two purchases, then 2 x 250 = 500 off 4400 leaves 3900, and 10 + 2 x
		// 15 kits gives 40.
		Host.Frame();
		s.BuyHealthKit(1);
		Assert.Equal(3900, Int("TotalCash"));
		Assert.Equal(40, Int("TotalHealthKits"));
		Assert.Equal("40", s.accountHealthKits.text);
		Host.Frame();
		Assert.True(s.healthkitFlasher.activeSelf);
		Host.Run(0.6f);
		Assert.Equal("40", s.healthFlusher.text);
		s.BulletsClicked();
		for (int i = 0; i < 7; i++) s.BuyBullets(i);
		// Index 0 is bought twice: M1911 goes 7 + 10 + 10 = 27, and cash drops by 600 for the
		// seven packs plus 50 for the repeat, 650 in all.
		s.BuyBullets(0);
		Assert.Equal(new[] { 27, 20, 30, 40, 50, 60, 3 }, new[] { "M1911_Bullets", "AK47_Bullets", "Shotgun_Bullets", "MP5_Bullets", "M4_Bullets", "Sniper_Bullets", "Total_Grenade" }.Select(Int));
		Assert.Equal(3900 - 600 - 50, Int("TotalCash"));
		Assert.Equal((3900 - 650).ToString(), s.totalCashText.text);
		Assert.Equal(" x 60", s.totalNoOfBullets[5].text);
		Assert.False(s.buyDialogue.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M8_BuyCoins()
	{
		PlayerPrefs.SetInt("TotalCash", 1500);
		Open();
		s.CoinsClicked();
		// Android without the Play Store package shows the no-services error and never opens the
		// IAP box.
		Host.Platform = RuntimePlatform.Android;
		s.BuyCoins(0);
		Assert.True(s.NoPlayservicesErrorGO.activeSelf);
		Assert.False(s.IAP_InfoBox.activeSelf);
		Host.Platform = RuntimePlatform.LinuxPlayer;
		s.NoPlayservicesErrorGO.SetActive(false);
		s.BuyCoins(1);
		Assert.True(s.IAP_InfoBox.activeSelf);
		Assert.True(s.processingRequest.activeSelf);
		// One frame later INAPP has not initialised here, so processing gives way to the failure
		// panel and no coins are added.
		Host.Frame();
		Assert.False(s.processingRequest.activeSelf);
		Assert.True(s.InitializeFailedGO.activeSelf);
		Assert.Equal("1500", s.totalCashText.text);
		// The info box closes between 2.9 s and 3.1 s, and the no-services error stays hidden.
		Host.Run(2.9f);
		Assert.True(s.IAP_InfoBox.activeSelf);
		Host.Run(0.2f);
		Assert.False(s.IAP_InfoBox.activeSelf);
		Assert.False(s.NoPlayservicesErrorGO.activeSelf);
		Assert.Equal(1500, Int("TotalCash"));
		Assert.Empty(Host.Errors);
	}

	// Android with the Play Store reaches INAPP; a pack index out of 0-2 does nothing.
	[Fact]
	public void M8_PlayStoreAndPackIndex()
	{
		Open();
		Host.Platform = RuntimePlatform.Android;
		Host.AndroidPackages.Add("com.android.vending");
		// Index 3 is past the three coin packs and opens nothing.
		s.BuyCoins(3);
		Assert.False(s.IAP_InfoBox.activeSelf);
		s.BuyCoins(2);
		Assert.True(s.IAP_InfoBox.activeSelf);
		Assert.False(s.NoPlayservicesErrorGO.activeSelf);
		Host.Frame();
		Assert.True(s.InitializeFailedGO.activeSelf);
		// TotalCash was never set in this test, so 0 shows that no coins were credited.
		Assert.Equal(0, Int("TotalCash"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M9_StoreNavigation()
	{
		PlayerPrefs.SetInt("TotalCash", 5000);
		Open();
		s.BuyGun(2);
		s.BackSceneClicked();
		Host.Frame();
		Assert.Equal("MainMenu 1", Application.loadedLevelName);
		Host.LoadScene("NEWStore");
		Host.Frame();
		// The rebuilt scene's flasher starts inactive; the gun bought before leaving does not
		// bring it back.
		Assert.False(s.cashFlasher.activeSelf);
		s.ArmourClicked();
		s.NextSceneClicked();
		// The selection flags are cleared at once by NextSceneClicked, before the next frame loads
		// the scene, so the store reopens on weapons.
		Assert.False(StoreController.isWeaponSelected || StoreController.isArmourSelected || StoreController.isHealthKitSelected || StoreController.isBulletsSelected || StoreController.isCoinsSelected);
		Host.Frame();
		Assert.Equal("ControlSelection", Application.loadedLevelName);
		Host.LoadScene("NEWStore");
		Host.Frame();
		Shown(0);
		// Escape acts on release, leading to MainMenu_New, unlike Back, which goes to MainMenu 1.
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("MainMenu_New", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	// The flasher shown by a purchase hides after its delay (again in full when re-shown) and stops both counters.
	[Fact]
	public void M9_FlasherHidesStopsCounters()
	{
		PlayerPrefs.SetInt("TotalCash", 5000);
		Open();
		// A 2 s delay on the cash flasher only, so its timing can be told apart from the kit
		// flasher's.
		s.cashFlasher.GetComponent<DeactivateOnEnable>().DeactivationDelayTime = 2f;
		s.BuyGun(2);
		s.BuyHealthKit(0);
		Host.Frame();
		Assert.True(s.cashFlasher.activeSelf && s.healthkitFlasher.activeSelf);
		Host.Run(1.9f);
		Assert.True(s.cashFlasher.activeSelf);
		Host.Run(0.2f);
		Assert.False(s.cashFlasher.activeSelf);
		// Hiding the cash flasher also clears the health counter flag while the kit flasher may
		// still be showing.
		Assert.False(StoreController.cashCounterBool || StoreController.healthCounterBool);
		Host.Run(0.5f);
		Assert.False(s.cashFlasher.activeSelf);
		Host.Run(0.5f);
		Assert.False(s.healthkitFlasher.activeSelf);
		s.BuyGun(3);
		Host.Frame();
		// The second showing again lasts the full 2 s and not only what was left of the first.
		Host.Run(1.9f);
		Assert.True(s.cashFlasher.activeSelf);
		Assert.True(StoreController.cashCounterBool);
		Host.Run(0.2f);
		Assert.False(s.cashFlasher.activeSelf);
		// 5000 - 200 - 100 - 400 = 4300, the final total the counter settles on.
		Assert.Equal("4300", s.cashFlusher.text);
		Assert.Empty(Host.Errors);
	}
}
