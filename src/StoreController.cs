/*
 * Runs a shop screen that sells guns, armour, health kits and bullets for in-game cash, and coin
 * packs through an in-app purchase component. All lasting state is kept in PlayerPrefs: the
 * "TotalCash" balance, per-item "Bought" and "Equipped" string flags holding "True" or "False",
 * and per-weapon bullet counts. Each tab handler sets one of five static selection flags, shows
 * that tab's panel, and calls a PurchasedOrNot method that repaints the tab's buttons from
 * PlayerPrefs. A purchase checks the balance, writes the new balance and item flags, then primes
 * score and scoretemp (or health and healthtemp) and resets lerp, so that Update animates the
 * shown number over the following frames. The selection flags are static and keep their values
 * when the scene reloads, so Start reopens the tab that was last selected.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;  

public class StoreController : MonoBehaviour 
{	
	/// <summary>
	/// Set in Awake to the current instance. The Buy methods write the animated counter fields
	/// through it, so it must point at the live shop before any purchase runs.
	/// </summary>
	public static StoreController STatic;
	
	/// <summary>
	/// Each tab handler sets exactly one of these flags to true. NextSceneClicked clears all of
	/// them. Start reads them to decide which tab to restore.
	/// </summary>
	public static bool isWeaponSelected, isArmourSelected, isHealthKitSelected, isBulletsSelected,isCoinsSelected;
	 
	/// <summary>
	/// Holds the gun index last passed to BuyGun. SelectBtnClicked reads it to record the equipped
	/// gun. It is zero when Start runs, unless BuyGun has already run.
	/// </summary>
	int gunCounter; 
	int armourCounter; 
	/// <summary>
	/// Also used as the key index by forgetHealthKitPurchased, so it decides which pack flag gets
	/// reset.
	/// </summary>
	int healthKitCounter;
	/// <summary>
	/// coinsCounter selects coin pack 0, 1 or 2. bulletsCounter selects ammo pack 0 to 6 and is the
	/// key index for forgetBulletsPurchased.
	/// </summary>
	int coinsCounter,bulletsCounter;
	
	
	[Header("General:")]
	public Text totalCashText; 
	public Text accountHealthKits;
	public GameObject buyDialogue;
	public GameObject cashFlasher, healthkitFlasher;
	
	
	public GameObject NoPlayservicesErrorGO;
	public GameObject fadeIngameobject,fadeOutgameobject;
		
	[Header("ScrolRExt:")]
	public ScrollRect gunScrollRect;
	public ScrollRect ammoScrollRect;
	
	[Header("Sprite:")]
	public Sprite buySprite,equipSprite,Buttons_BG,Buttons_BG_Selected;
	
	[Header("Image Btn:")]
	public Image Weapon_Btn_BG, Armour_Btn_BG, Healthkit_Btn_BG, Bullets_Btn_BG,Coins_Btn_BG;
	
	
	[Header("Weapons Related:")]
	public GameObject GunsDetailGO;
	/// <summary>
	/// Indexed by gun number. GunPurchasedOrNot reads eight entries, so this array and the three
	/// arrays below it need at least eight elements.
	/// </summary>
	public int[] priceOfGunItems;
	public Image[] bgWeapon;
	public Text[] priceTagweapons;
	public Image[] priceTagweapons2;
	
	
	[Header("Armour Related:")]
	public GameObject armourTabGO;
	/// <summary>
	/// ArmourPurchasedOrNot reads three entries from this array and from the three arrays below it.
	/// </summary>
	public int[] priceOfArmourItems;
	public Image[] bgArmour;
	public Text[] priceTagArmours;
	public Image[] priceTagArmours2;

	
	[Header("HealthKit Related:")]
	public GameObject healthKitTabGO;
	public int[] priceOfHealthKitItems;
	public Image[] bgHealth;
	public Text[] priceTagHealth;
	public Image[] priceTagHealth2;
	
	/// <summary>
	/// The number of kits added to "TotalHealthKits" when the health kit pack at the same index is
	/// bought.
	/// </summary>
	public int [] giveHealthKits;
	
	[Header("Coins Related:")]
	public GameObject coinsTabGO;
	/// <summary>
	/// These values are only displayed, after a "US$" prefix. The actual charge is made through
	/// inAppScript.
	/// </summary>
	public float[] priceOfCoinsItems;
	public Image[] bgCoins;
	public Text[] priceTagCoins;
	
	
	[Header("Bullet Related:")]
	public GameObject bulletTabGO;
	/// <summary>
	/// BulletsPurchasedOrNot and updateTotalBullet read seven entries from each bullet array.
	/// </summary>
	public int[] priceOfBulletsItems;
	public Image[] bgBullet;
	public Text[] priceTagBullet;
	/// <summary>
	/// The amount each ammo pack adds. Index 6 adds to "Total_Grenade" instead of a weapon's bullet
	/// count.
	/// </summary>
	public int [] giveBullets;
	public Text[] totalNoOfBullets;
	
	
	
	[Header("Audio:")]
	public AudioClip buttonClick;
	public AudioClip purchaseSound;
	public GameObject BGmusic;
	
	[Header("Extra:")]
	public GameObject purchasedTag, EquippedTag;
	public Text priceTag;
	
	//***************************** IN_APP_RELATED *****************************
	[Header("InApp Related:")]
	public INAPP inAppScript;
	/// <summary>
	/// When this flag is true, Start activates the inAppScript object. IAP_NoInternet_TryLater sets
	/// it back to false.
	/// </summary>
	public static bool Is_INAPP_ON;
	public GameObject processingRequest;
	public GameObject IAP_InfoBox;
	public GameObject InitializeFailedGO;
	
	public Text cashFlusher;
	public Text healthFlusher;
	/// <summary>
	/// Shared by both counters. Each frame, every running counter adds deltaTime/duration to it, so
	/// with both running it advances twice per frame. For example, at 25 fps and a duration of 0.5,
	/// one counter adds 0.04/0.5 = 0.08 per frame. The purchase methods reset it to 0.
	/// </summary>
	public static float lerp = 0.0F;
	public static float duration = 0.5F; 
	/// <summary>
	/// score is the value currently shown in cashFlusher. It moves toward scoretemp, the balance
	/// after the purchase.
	/// </summary>
	public int score = 0;
	public int scoretemp=0;
	/// <summary>
	/// health is the kit count currently shown in healthFlusher. It moves toward healthtemp.
	/// </summary>
	public int health=0;
	public int healthtemp=0;
	/// <summary>
	/// Update calls the matching update method every frame while a flag is true. Only Start sets
	/// them back to false. Once lerp reaches 1, Mathf.Lerp returns the target, so the shown number
	/// stops changing.
	/// </summary>
	public static bool cashCounterBool=false,healthCounterBool=false;
	bool fake = true;

	/// <summary>
	/// Moves score a step toward scoretemp each frame, starting from the current value. For
	/// example, with score 1000, scoretemp 700 and lerp 0.08, the result is 1000 - 300 × 0.08 =
	/// 976. On the next frame, lerp is 0.16 and the result is 976 - 276 × 0.16 = 931.84, which the
	/// cast truncates to 931. Because each step starts from the last one, the count slows as it
	/// nears the target.
	/// </summary>
	public void updateCash()
	{
		if(cashFlasher.activeInHierarchy == false)
		{
			cashFlasher.SetActive(true);
		}
		lerp+= Time.deltaTime / duration;
		score = (int)Mathf.Lerp(score,scoretemp,lerp);
		cashFlusher.text = score.ToString();
		if(cashFlusher.text == "score")
		{
			cashFlasher.SetActive(false);
		}
		cashFlusher.GetComponent<Animator>().enabled=true;		
	}

	/// <summary>
	/// Works the same way as updateCash, but counts health kits up from health to healthtemp. It
	/// shares the same lerp.
	/// </summary>
	public void updateHealth()
	{
		if(healthkitFlasher.activeInHierarchy == false)
		{
			healthkitFlasher.SetActive(true);
		}
		lerp+= Time.deltaTime / duration;
		health = (int)Mathf.Lerp(health,healthtemp,lerp);
		healthFlusher.text = health.ToString();
		if(healthFlusher.text == "health")
		{
			healthkitFlasher.SetActive(false);
		}
		healthFlusher.GetComponent<Animator>().enabled=true;		
	}

	void Awake () 
	{
		// Unity only applies targetFrameRate when vSyncCount is 0, so this line must stay before
		// the frame cap.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 25;
		
		STatic = this;
		
		// This key is written as 1 on every Awake.
		PlayerPrefs.SetInt("SilencerPurchased", 1);
		
		// Guns 0 and 1 count as owned from the first run, so GunPurchasedOrNot always shows them
		// as "Equipped".
		if(!PlayerPrefs.HasKey("Gun0Bought"))
		{
			PlayerPrefs.SetString("Gun0Bought", "True");
		}
		if(!PlayerPrefs.HasKey("Gun1Bought"))
		{
			PlayerPrefs.SetString("Gun1Bought", "True");
		}
		
		
			// On the first run, M1911_Bullets starts at 7.
			if(!PlayerPrefs.HasKey("M1911_Bullets"))
			{
				PlayerPrefs.SetInt("M1911_Bullets", 7);
				
			}else
			{
				if(PlayerPrefs.GetInt("M1911_Bullets") > 10)
				{
					PlayerPrefs.SetInt("M1911_Bullets", PlayerPrefs.GetInt("M1911_Bullets"));
					
				}
			}
	}


	void Start () 
	{	
		Time.timeScale = 1;
		// The counter flags are static: a count left running by an earlier visit ends here.
		cashCounterBool = healthCounterBool = false;
				
		// Highlights the weapon tab first. If another tab is restored below, its handler
		// highlights that tab instead.
		Weapon_Btn_BG.sprite = Buttons_BG_Selected;
		Armour_Btn_BG.sprite = Buttons_BG;
		Healthkit_Btn_BG.sprite = Buttons_BG;
		Bullets_Btn_BG.sprite = Buttons_BG;
		Coins_Btn_BG.sprite = Buttons_BG;
		
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			BGmusic.SetActive(true);
		}
		
		if(gunCounter == 0)
		{
			GunPurchasedOrNot();
		}
		// On the first visit, or after NextSceneClicked has cleared every flag, the shop opens on
		// the weapon tab.
		if(isArmourSelected == false && isHealthKitSelected == false && isBulletsSelected == false && isCoinsSelected == false )
		{
			isWeaponSelected = true;
		}
		
		// The weapon branch only repaints the gun buttons and does not switch panels. The other
		// branches call the full tab handlers, which also play the click sound.
		if(isWeaponSelected)
		{
			GunPurchasedOrNot();
			
		}else if(isArmourSelected)
		{
			ArmourClicked();
			
		}else if(isHealthKitSelected)
		{
			HealthKitClicked();
			
		}else if(isBulletsSelected)
		{
			BulletsClicked();
			
		}else if(isCoinsSelected)
		{
			CoinsClicked();
		}
		totalCashText.text = string.Empty + PlayerPrefs.GetInt("TotalCash");

		// Writes first-run defaults: gun 0 is equipped, and the armour index, bullets and kits get
		// starting values. These lines run after the tab restore, but the kit label below already
		// reads the defaulted kit count.
		if(!PlayerPrefs.HasKey("GunEquipped"))
		{
			PlayerPrefs.SetInt("GunEquipped", 0);
		}
		if(!PlayerPrefs.HasKey("ArmourEquipped"))
		{
			PlayerPrefs.SetInt("ArmourEquipped", 10);
		}
		if(!PlayerPrefs.HasKey("TotalBullets"))
		{
			PlayerPrefs.SetInt("TotalBullets", 25);
		}

		if(!PlayerPrefs.HasKey("TotalHealthKits"))
		{
			PlayerPrefs.SetInt("TotalHealthKits", 10);
		}
		accountHealthKits.text = string.Empty + PlayerPrefs.GetInt("TotalHealthKits");
		
		
		
		// The fade-in object is hidden one second after Start.
		Invoke("OffFader",1);
	
		if(Is_INAPP_ON)
		{
			inAppScript.gameObject.SetActive(true);
		}
		
		
		if(PlayerPrefs.GetString("AdsFree") == "False")
		{
			if(Application.platform == RuntimePlatform.Android)
			{ 
			
			}
		}	
	}	


	void OffFader()
	{
		fadeIngameobject.SetActive(false);
	}
	
	void OnFader()
	{
		fadeOutgameobject.SetActive(true);
	}
	
	/// <summary>
	/// Runs the active counters and back navigation, and refreshes the balance label every frame.
	/// </summary>
	void Update () 
	{	
		// Releasing the A key also starts the cash counter.
		if(Input.GetKeyUp(KeyCode.A))
		{
			cashCounterBool=true; 
		}
		if(cashCounterBool)
		{
			updateCash();
		}
		if(healthCounterBool)
		{
			updateHealth();
		}
		
		// Escape loads "MainMenu_New", while BackSceneClicked loads "MainMenu 1".
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu_New");
		}
		// totalCashText always shows the stored balance. The animated value is shown only in
		// cashFlusher.
		totalCashText.text = string.Empty + PlayerPrefs.GetInt("TotalCash");
	}
	

	/// <summary>
	/// Scrolls the gun list back to its start, hides the buy dialogue, selects the weapon flag and
	/// panel, and repaints the gun buttons.
	/// </summary>
	public void WeaponsClicked()
	{
		clickSound();
		gunScrollRect.horizontalNormalizedPosition= 0f;
		
		Weapon_Btn_BG.sprite = Buttons_BG_Selected;
		Armour_Btn_BG.sprite = Buttons_BG;
		Healthkit_Btn_BG.sprite = Buttons_BG;
		Bullets_Btn_BG.sprite = Buttons_BG;
		Coins_Btn_BG.sprite = Buttons_BG;
		
		buyDialogue.SetActive(false);
		isWeaponSelected = true;
			isArmourSelected = false;
			isHealthKitSelected = false;
			isBulletsSelected = false;
			isCoinsSelected = false;		
			
		GunsDetailGO.SetActive(true);
		armourTabGO.SetActive(false);
		healthKitTabGO.SetActive(false);
		bulletTabGO.SetActive(false);
		coinsTabGO.SetActive(false);	
		GunPurchasedOrNot();

	}
	
	
	/// <summary>
	/// For guns 0 to 7, an owned gun shows the equip sprite, the text "Equipped" and a hidden price
	/// badge. An unowned gun shows its price. Every owned gun is labelled "Equipped", whatever
	/// "GunEquipped" holds.
	/// </summary>
	private void GunPurchasedOrNot()
	{		
		for(int i = 0; i < 8; i++)
		{
			if(PlayerPrefs.GetString("Gun" + i + "Bought") == "True")
			{
				bgWeapon[i].sprite = equipSprite;
				priceTagweapons[i].text = "Equipped";
				priceTagweapons2[i].gameObject.SetActive(false);
				
			}else
			{
				bgWeapon[i].sprite = buySprite;
				priceTagweapons[i].text = " " + priceOfGunItems[i];
				priceTagweapons2[i].gameObject.SetActive(true);
			}
		}
	}
	
	
	/// <summary>
	/// val comes from the tapped button. An owned gun returns with nothing done. Otherwise the cash
	/// counter is primed from the balance before the deduction: with cash 1000 and price 300, the
	/// display counts from 1000 toward 700, and "TotalCash" becomes 700. Bonus ammo is then added,
	/// the gun is repainted, and SelectBtnClicked equips it if the weapon tab flag is set.
	/// </summary>
	public void BuyGun(int val)
	{
		gunCounter = val;
		
		if(PlayerPrefs.GetString("Gun" + gunCounter + "Bought") == "True")
		{
			return;
		}
		if(PlayerPrefs.GetInt("TotalCash") >= priceOfGunItems[gunCounter])
		{
			STatic.cashFlusher.text = PlayerPrefs.GetInt("TotalCash")+"";
			lerp = 0f;
			STatic.score = PlayerPrefs.GetInt("TotalCash");
			STatic.scoretemp = PlayerPrefs.GetInt("TotalCash") - priceOfGunItems[gunCounter];
			cashCounterBool=true;
			purchaseSoundFun();
			
			PlayerPrefs.SetString("Gun" + gunCounter + "Bought", "True");
			
			// The gun index order differs from BuyBullets' order: here 2 is Shotgun, 3 is MP5, 4
			// is AK47, 5 is M4 and 6 is Sniper.
			if(gunCounter == 2)
			{
				PlayerPrefs.SetInt("Shotgun_Bullets" , PlayerPrefs.GetInt("Shotgun_Bullets") + 30);
				
			}else if(gunCounter == 3)
			{
				PlayerPrefs.SetInt("MP5_Bullets" , PlayerPrefs.GetInt("MP5_Bullets") + 30);
			
			}else if(gunCounter == 4)
			{
				PlayerPrefs.SetInt("AK47_Bullets" ,PlayerPrefs.GetInt("AK47_Bullets") + 30);
			
			}else if(gunCounter == 5)
			{
				PlayerPrefs.SetInt("M4_Bullets" , PlayerPrefs.GetInt("M4_Bullets") + 30);
			
			}else if(gunCounter == 6)
			{
				PlayerPrefs.SetInt("Sniper_Bullets" , PlayerPrefs.GetInt("Sniper_Bullets") + 7);
				
			}else if(gunCounter == 7)
			{
				// Gun 7 also marks guns 2 to 6 as owned and adds each of their bonus ammo amounts.
				PlayerPrefs.SetString("Gun2Bought", "True");
				PlayerPrefs.SetString("Gun3Bought", "True");
				PlayerPrefs.SetString("Gun4Bought", "True");
				PlayerPrefs.SetString("Gun5Bought", "True");
				PlayerPrefs.SetString("Gun6Bought", "True");
			
				PlayerPrefs.SetInt("Shotgun_Bullets" , PlayerPrefs.GetInt("Shotgun_Bullets") + 30);
				PlayerPrefs.SetInt("MP5_Bullets" , PlayerPrefs.GetInt("MP5_Bullets") + 30);
				PlayerPrefs.SetInt("AK47_Bullets" , PlayerPrefs.GetInt("AK47_Bullets") + 30);
				PlayerPrefs.SetInt("M4_Bullets" , PlayerPrefs.GetInt("M4_Bullets") + 30);
				PlayerPrefs.SetInt("Sniper_Bullets" , PlayerPrefs.GetInt("Sniper_Bullets") + 7);
				
			}
			
			GunPurchasedOrNot();
			PlayerPrefs.SetInt("TotalCash", (PlayerPrefs.GetInt("TotalCash") - priceOfGunItems[gunCounter]));
			totalCashText.text = string.Empty + PlayerPrefs.GetInt("TotalCash");
			// SelectBtnClicked plays the click sound as well, so a purchase plays both sounds.
			SelectBtnClicked();
			
		}else // Not Enough Cash
		{
			notEnoughCash();
		}
	}
	
	
	/// <summary>
	/// Follows the same steps as BuyGun but gives no bonus items. It repaints after the deduction
	/// and equips the armour through SelectBtnClicked when the armour flag is set.
	/// </summary>
	public void BuyArmour(int val)
	{
		armourCounter = val;
		
		if(PlayerPrefs.GetString("Armour" + armourCounter + "Bought") == "True")
		{
			return;
		}
		if(PlayerPrefs.GetInt("TotalCash") >= priceOfArmourItems[armourCounter])
		{
			STatic.cashFlusher.text = PlayerPrefs.GetInt("TotalCash")+"";
			lerp = 0f;
			STatic.score = PlayerPrefs.GetInt("TotalCash");
			STatic.scoretemp = PlayerPrefs.GetInt("TotalCash") - priceOfArmourItems[armourCounter];
			cashCounterBool=true;
			purchaseSoundFun();
			PlayerPrefs.SetString("Armour" + armourCounter + "Bought", "True");
			PlayerPrefs.SetInt("TotalCash", (PlayerPrefs.GetInt("TotalCash") - priceOfArmourItems[armourCounter]));
			totalCashText.text = string.Empty + PlayerPrefs.GetInt("TotalCash");
			SelectBtnClicked();
			ArmourPurchasedOrNot();
		}else// Not Enough Cash
		{
			notEnoughCash();
		}
		
		
	}	
	
	
	/// <summary>
	/// Animates the kit count upward instead of the cash downward. The cash label is set directly.
	/// HealthKitPurchasedOrNot resets "HealthKit{healthKitCounter}Bought" to "False", so the check
	/// above does not block buying the same pack again.
	/// </summary>
	public void BuyHealthKit(int val)
	{
		healthKitCounter = val;
		
		if(PlayerPrefs.GetString("HealthKit" + healthKitCounter + "Bought") == "True")
		{
			return;
		}
		if(PlayerPrefs.GetInt("TotalCash") >= priceOfHealthKitItems[healthKitCounter])
		{
			STatic.healthFlusher.text = PlayerPrefs.GetInt("TotalHealthKits")+"";
			lerp = 0f;
			STatic.health = PlayerPrefs.GetInt("TotalHealthKits");
			STatic.healthtemp = PlayerPrefs.GetInt("TotalHealthKits") + giveHealthKits[healthKitCounter];
			
			PlayerPrefs.SetString("HealthKit" + healthKitCounter + "Bought", "True");
			
			HealthKitPurchasedOrNot();
			PlayerPrefs.SetInt("TotalCash", (PlayerPrefs.GetInt("TotalCash") - priceOfHealthKitItems[healthKitCounter]));
			totalCashText.text = string.Empty + PlayerPrefs.GetInt("TotalCash");
			PlayerPrefs.SetInt("TotalHealthKits", (PlayerPrefs.GetInt("TotalHealthKits") + giveHealthKits[healthKitCounter]));
			accountHealthKits.text = string.Empty + PlayerPrefs.GetInt("TotalHealthKits");
			healthCounterBool=true;
			purchaseSoundFun();
			
		}else// Not Enough Cash
		{
			notEnoughCash();
		}
	}
	
	
	/// <summary>
	/// On Android, this first checks that the "com.android.vending" package has a launch intent,
	/// and shows an error object if it does not. Coins are not added here; the purchase is handed
	/// to inAppScript. A value outside 0 to 2 does nothing.
	/// </summary>
	public void BuyCoins(int val)
	{
		coinsCounter = val;
		if(Application.platform == RuntimePlatform.Android)
		{
			if(IsAppInstalled("com.android.vending"))	// If Google PlayServices are Installed
			{
				if(coinsCounter == 0)
				{
					Buy_SmallCoinsNow();
				}
				if(coinsCounter == 1)
				{
					Buy_MediumCoinsNow();
				}
				
				if(coinsCounter == 2)
				{
					Buy_LargeCoinsNow();
				}
			}else	// If Google PlayServices not Installed
			{
				NoPlayservicesErrorGO.SetActive(true);
			}
			
		}else //for iOS Devices & Windows Device
		{
			if(coinsCounter == 0)
			{
				Buy_SmallCoinsNow();
			}
			if(coinsCounter == 1)
			{
				Buy_MediumCoinsNow();
			}
			
			if(coinsCounter == 2)
			{
				Buy_LargeCoinsNow();
			}
			
			
		}
		
		
	}
	
	
	
	/// <summary>
	/// Repaints armour items 0 to 2 the same way GunPurchasedOrNot repaints guns.
	/// </summary>
	private void ArmourPurchasedOrNot()
	{		
		for(int i = 0; i < 3; i++)
		{
			if(PlayerPrefs.GetString("Armour" + i + "Bought") == "True")
			{
				bgArmour[i].sprite = equipSprite;
				priceTagArmours[i].text = "Equipped";
				priceTagArmours2[i].gameObject.SetActive(false);
				
			}else
			{
				bgArmour[i].sprite = buySprite;
				priceTagArmours[i].text = string.Empty + priceOfArmourItems[i];
				priceTagArmours2[i].gameObject.SetActive(true);
			}
		}
	}
	
	
	/// <summary>
	/// Only unowned entries are repainted, so an owned entry keeps its previous look.
	/// forgetHealthKitPurchased runs on every pass of the loop.
	/// </summary>
	private void HealthKitPurchasedOrNot()
	{		
		
		for(int i = 0; i < 3; i++)
		{
			if(PlayerPrefs.GetString("HealthKit" + i + "Bought") == "True")
			{
				
			}else
			{
				bgHealth[i].sprite = buySprite;
				priceTagHealth[i].text = string.Empty + priceOfHealthKitItems[i];
				priceTagHealth2[i].gameObject.SetActive(true);
			}
			
			forgetHealthKitPurchased();
		}
		
		
	}
	
	
	/// <summary>
	/// Every one of the seven ammo packs always shows the buy sprite and its price.
	/// </summary>
	private void BulletsPurchasedOrNot()
	{		
		
			
			for(int i = 0; i < 7; i++)
			{
				
				bgBullet[i].sprite = buySprite;
				priceTagBullet[i].text = string.Empty + priceOfBulletsItems[i];
			}
			
			
	}
	
	
	/// <summary>
	/// Each of the three slots checks the same "Coins{coinsCounter}Bought" key, so all three show
	/// the same state.
	/// </summary>
	private void CoinsPurchasedOrNot()
	{		
			
			for(int i = 0; i < 3; i++)
			{
				
				if(PlayerPrefs.GetString("Coins" + coinsCounter + "Bought") == "True")
				{
					bgCoins[i].sprite = equipSprite;
					priceTagCoins[i].text = "Equipped";
				}else
				{
					bgCoins[i].sprite = buySprite;
					priceTagCoins[i].text = "US$" +  priceOfCoinsItems[i];
				}
			}
		
	}
	
	
	/// <summary>
	/// Highlights the armour tab, hides the other panels, sets the armour flag and repaints armour
	/// items.
	/// </summary>
	public void ArmourClicked()	// Armour tab button is clicked
	{
		clickSound();
		
		Weapon_Btn_BG.sprite = Buttons_BG;
		Armour_Btn_BG.sprite = Buttons_BG_Selected;
		Healthkit_Btn_BG.sprite = Buttons_BG;
		Bullets_Btn_BG.sprite = Buttons_BG;
		Coins_Btn_BG.sprite = Buttons_BG;
		
		buyDialogue.SetActive(false);
		isWeaponSelected = false;
			isArmourSelected = true;
			isHealthKitSelected = false;
			isBulletsSelected = false;
			isCoinsSelected = false;	
		
		GunsDetailGO.SetActive(false);
		armourTabGO.SetActive(true);
		healthKitTabGO.SetActive(false);
		bulletTabGO.SetActive(false);
		coinsTabGO.SetActive(false);	
		
		ArmourPurchasedOrNot();
	}	
	
	
	/// <summary>
	/// After painting the coin tab, this clears the "Coins-1Bought" through "Coins2Bought" flags,
	/// so the next visit shows them as unowned.
	/// </summary>
	public void CoinsClicked()	// Coins tab button is clicked
	{
		clickSound();
		
		Weapon_Btn_BG.sprite = Buttons_BG;
		Armour_Btn_BG.sprite = Buttons_BG;
		Healthkit_Btn_BG.sprite = Buttons_BG;
		Bullets_Btn_BG.sprite = Buttons_BG;
		Coins_Btn_BG.sprite = Buttons_BG_Selected;
		
		buyDialogue.SetActive(false);
		isWeaponSelected = false;
			isArmourSelected = false;
			isHealthKitSelected = false;
			isBulletsSelected = false;
			isCoinsSelected = true;	
		
		GunsDetailGO.SetActive(false);
		armourTabGO.SetActive(false);
		healthKitTabGO.SetActive(false);
		bulletTabGO.SetActive(false);
		coinsTabGO.SetActive(true);	
		
		CoinsPurchasedOrNot();
		forgetCoinsPurchased();
	}	
	
	/// <summary>
	/// updateTotalBullet runs first, which also clears the current bullet pack's bought flag.
	/// </summary>
	public void BulletsClicked()
	{	
		updateTotalBullet();
		ammoScrollRect.horizontalNormalizedPosition= 0f;
		clickSound();

		Weapon_Btn_BG.sprite = Buttons_BG;
		Armour_Btn_BG.sprite = Buttons_BG;
		Healthkit_Btn_BG.sprite = Buttons_BG;
		Bullets_Btn_BG.sprite = Buttons_BG_Selected;
		Coins_Btn_BG.sprite = Buttons_BG;

		buyDialogue.SetActive(false);
		isWeaponSelected = false;
			isArmourSelected = false;
			isHealthKitSelected = false;
			isBulletsSelected = true;
			isCoinsSelected = false;	
			
		GunsDetailGO.SetActive(false);
		armourTabGO.SetActive(false);
		healthKitTabGO.SetActive(false);
		bulletTabGO.SetActive(true);
		coinsTabGO.SetActive(false);	
		BulletsPurchasedOrNot();

	}
	
	
	
	/// <summary>
	/// Clears the current pack's flag before painting, so the tab never shows that pack as owned.
	/// </summary>
	public void HealthKitClicked()	// HealthKit tab button is clicked
	{
		clickSound();

		Weapon_Btn_BG.sprite = Buttons_BG;
		Armour_Btn_BG.sprite = Buttons_BG;
		Healthkit_Btn_BG.sprite = Buttons_BG_Selected;
		Bullets_Btn_BG.sprite = Buttons_BG;
		Coins_Btn_BG.sprite = Buttons_BG;
		
		buyDialogue.SetActive(false);
		isWeaponSelected = false;
			isArmourSelected = false;
			isHealthKitSelected = true;
			isBulletsSelected = false;
			isCoinsSelected = false;	
			
		GunsDetailGO.SetActive(false);
		armourTabGO.SetActive(false);
		healthKitTabGO.SetActive(true);
		bulletTabGO.SetActive(false);
		coinsTabGO.SetActive(false);	
			
			forgetHealthKitPurchased();
			HealthKitPurchasedOrNot();
		
	}
	
	
	public void BackSceneClicked()
	{
		clickSound();	
		Application.LoadLevel("MainMenu 1");
	}
	
	
	/// <summary>
	/// There is no ownership check, and the bought flag set below is cleared by updateTotalBullet
	/// at the end. Pack order: 0 M1911, 1 AK47, 2 Shotgun, 3 MP5, 4 M4, 5 Sniper, 6 grenades. For
	/// example, with cash 500, price 200 and giveBullets[1] of 30, the cash becomes 300 and
	/// AK47_Bullets rises by 30.
	/// </summary>
	public void BuyBullets(int val)
	{	
		bulletsCounter = val;
		
		if(PlayerPrefs.GetInt("TotalCash") >= priceOfBulletsItems[bulletsCounter])
		{
			STatic.cashFlusher.text = PlayerPrefs.GetInt("TotalCash")+"";
			lerp = 0f;
			STatic.score = PlayerPrefs.GetInt("TotalCash");
			STatic.scoretemp = PlayerPrefs.GetInt("TotalCash") - priceOfBulletsItems[bulletsCounter];
			PlayerPrefs.SetString("Bullets" + bulletsCounter + "Bought", "True");
			
			BulletsPurchasedOrNot();
			
			PlayerPrefs.SetInt("TotalCash", (PlayerPrefs.GetInt("TotalCash") - priceOfBulletsItems[bulletsCounter]));
			cashCounterBool=true;
			purchaseSoundFun();
			totalCashText.text = string.Empty + PlayerPrefs.GetInt("TotalCash");
			
			if(bulletsCounter == 0)
			{
				PlayerPrefs.SetInt("M1911_Bullets", PlayerPrefs.GetInt("M1911_Bullets") + giveBullets[bulletsCounter]);
			
			}else if(bulletsCounter == 1)
			{
				PlayerPrefs.SetInt("AK47_Bullets" , PlayerPrefs.GetInt("AK47_Bullets") + giveBullets[bulletsCounter]);
			
			}else if(bulletsCounter == 2)
			{
				PlayerPrefs.SetInt("Shotgun_Bullets" , PlayerPrefs.GetInt("Shotgun_Bullets") + giveBullets[bulletsCounter]);

			}else if(bulletsCounter == 3)
			{
				PlayerPrefs.SetInt("MP5_Bullets" , PlayerPrefs.GetInt("MP5_Bullets") + giveBullets[bulletsCounter]);
			
			}else if(bulletsCounter == 4)
			{
				PlayerPrefs.SetInt("M4_Bullets" , PlayerPrefs.GetInt("M4_Bullets") + giveBullets[bulletsCounter]);

			}else if(bulletsCounter == 5)
			{
				PlayerPrefs.SetInt("Sniper_Bullets" , PlayerPrefs.GetInt("Sniper_Bullets") + giveBullets[bulletsCounter]);
				
			}else if(bulletsCounter == 6)
			{
				PlayerPrefs.SetInt("Total_Grenade" , PlayerPrefs.GetInt("Total_Grenade") + giveBullets[bulletsCounter]);
			}
		}else// Not Enough Cash
		{
			notEnoughCash();
		}
		
		// This runs whether or not the purchase succeeded.
		updateTotalBullet();
	}
	
	/// <summary>
	/// Each label shows the pack size, such as " x 30", not the bullets the player owns. The method
	/// then resets the current pack's bought flag.
	/// </summary>
	public void updateTotalBullet()
	{	
		for(int i = 0; i < 7; i++)
		{
			totalNoOfBullets[i].text = " x "+ giveBullets[i];
		}
		forgetBulletsPurchased();
	}
	
	#region IN_APP_PURCHASE
	
	
	
	
	
	/// <summary>
	/// Acts only while the info box is visible. It replaces the processing indicator with the
	/// failure message, turns the in-app flag off, and closes the box after three seconds.
	/// </summary>
	private void IAP_NoInternet_TryLater()
	{
		if(IAP_InfoBox.activeInHierarchy == true)
		{
			processingRequest.SetActive(false);
			InitializeFailedGO.SetActive(true);
			
			Is_INAPP_ON = false;
			
			Invoke("HideBuyInfoBox", 3.0f);
		}
	}
	
	
	private void HideBuyInfoBox()
	{
		IAP_InfoBox.SetActive(false);
	}
	
	
	/// <summary>
	/// Each of the three coin methods forwards to inAppScript. This class never changes "TotalCash"
	/// for coin packs.
	/// </summary>
	private void Buy_SmallCoinsNow()
	{
		inAppScript.BuyConsumableSmallCoins(); 
	}
	
	
	private void Buy_MediumCoinsNow()
	{
		inAppScript.BuyConsumableMediumCoins();
	}
	
	
	private void Buy_LargeCoinsNow()
	{
		inAppScript.BuyConsumableLargeCoins();
	}
	#endregion IN_APP_PURCHASE 
	
	
	
	/// <summary>
	/// Returns true when Android's PackageManager gives a launch intent for the package. It returns
	/// false when it gets null or an exception. It relies on AndroidJavaClass, and BuyCoins calls
	/// it only on Android.
	/// </summary>
	public bool IsAppInstalled(string bundleID) 
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
    	AndroidJavaObject	activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		AndroidJavaObject	packageManager = activity.Call<AndroidJavaObject>("getPackageManager"); 
		
		Debug.Log(" ********LaunchOtherApp ");
		
		AndroidJavaObject launchIntent = null;
		try 
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);  
		}
		catch (System.Exception e) //else IOS/PC
		{
			Debug.Log ("exception" + e.Message);
		}
		if (launchIntent == null) //for iOS/PC
			return false;
		
		return true;
		
	}
	
	
	/// <summary>
	/// The key is built from healthKitCounter, not from i, so only that one pack's flag is set to
	/// "False".
	/// </summary>
	void forgetHealthKitPurchased()
	{
		for(int i = -1; i < 3; i++)
		{
			PlayerPrefs.SetString("HealthKit" + healthKitCounter + "Bought", "False");
		}
	}
	
	
	/// <summary>
	/// Like forgetHealthKitPurchased, this resets only the bulletsCounter pack's flag.
	/// </summary>
	void forgetBulletsPurchased()
	{
		for(int i = -1; i < 7; i++)
		{
			PlayerPrefs.SetString("Bullets" + bulletsCounter + "Bought", "False");
		}
	}
	
	
	/// <summary>
	/// Here the key uses i, so the flags for indices -1 through 2 are all set to "False".
	/// </summary>
	void forgetCoinsPurchased()
	{
		for(int i = -1; i < 3; i++)
		{
			PlayerPrefs.SetString("Coins" + i + "Bought", "False");
		}
	}
	
	
	
	
	/// <summary>
	/// Writes both the per-item "Equipped" flag and the index key for whichever tab flag is set. If
	/// neither the weapon nor the armour flag is set, it only plays the click sound.
	/// </summary>
	public void SelectBtnClicked()  	// If item is bought & user click on (Select/ Equip) btn, this function is Called
	{
		clickSound();
		if(isWeaponSelected)
		{
			PlayerPrefs.SetString("Gun" + gunCounter + "Equipped", "True");
			PlayerPrefs.SetInt("GunEquipped", gunCounter);
		}
		if(isArmourSelected)
		{
			PlayerPrefs.SetString("Armour" + armourCounter + "Equipped", "True");
			PlayerPrefs.SetInt("ArmourEquipped", armourCounter);
		}
	}
	
	
	/// <summary>
	/// Called from the not-enough-cash dialogue. CoinsClicked plays its own click sound too, so two
	/// clicks are heard.
	/// </summary>
	public void GetCoinsClicked()
	{
	
		clickSound();	
		buyDialogue.SetActive(false);
		CoinsClicked();
		
	}
	
	
	public void cancelClicked()			// In ,If user Has Not Enough Cash And Taps "NO" Btn
	{
		clickSound();
		buyDialogue.SetActive(false);
	}
	
	/// <summary>
	/// Opens the dialogue offering coins or cancel.
	/// </summary>
	private void notEnoughCash()	
	{
		clickSound();
		buyDialogue.SetActive(true);
	}

	
	/// <summary>
	/// Clears every tab flag so that the next shop visit opens on weapons. The load is queued
	/// through Invoke rather than called directly.
	/// </summary>
	public void NextSceneClicked()		// When level Select Button Is Clicked
	{
		clickSound();
		
		isWeaponSelected = false;
		isHealthKitSelected = false;
		isArmourSelected = false;
		isBulletsSelected = false;
		isCoinsSelected = false;
		
		Invoke("NextSceneLoad", 0.0f);
		
	}
	
	
	void NextSceneLoad()
	{
		Application.LoadLevel("ControlSelection");
	}
	
	


	/// <summary>
	/// Plays only when "SoundOn" is "True". It needs an AudioSource on the same GameObject and
	/// plays at a volume scale of 2.
	/// </summary>
	public void clickSound()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			GetComponent<AudioSource>().PlayOneShot(buttonClick, 2f);
		}				
	}
	
	public void purchaseSoundFun()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			GetComponent<AudioSource>().PlayOneShot(purchaseSound, 2f);
		}				
	}
}
