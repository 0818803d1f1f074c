/*
 * Runs the main menu screen. Awake caps the frame rate, seeds missing PlayerPrefs keys and decides
 * whether the one-time consent panel stays up. Start reads the sound and music flags back and then
 * reveals the menu canvas. The button handlers play a click sound, switch panels or load other
 * scenes. Update maps Escape to a quit dialog, sharing isQuit with NoQuit, while settingsClicked
 * and SettingOff share settingAreOn to track the settings panel, so each pair must be kept in step
 * when changed.
 */
using UnityEngine;
using UnityEngine.Analytics.Experimental;

public class menu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened menu.
    /// </summary>
    public static menu Static;
    public GameObject NormalCanvas;
    public GameObject loadingTex;
    public GameObject exitDialogueCanvas;
    public GameObject informationCanvas;
    /// <summary>
    /// True while the quit dialog is meant to be showing; Update flips it on Escape and NoQuit
    /// clears it.
    /// </summary>
    private bool isQuit;
    private bool SoundOn;
    private bool MusicOn;
    public GameObject SoundOnGO;
    public GameObject SoundOffGO;
    public GameObject MusicOnGO;
    public GameObject MusicOffGO;
    public GameObject BGMusicGO;
    private bool isInfo;
    public AudioClip buttonClick;
    /// <summary>
    /// Stays false until loadingDone runs, so Escape is ignored while the loading texture is up.
    /// </summary>
    private bool EscPressAllowed;
    private bool settingAreOn;
    public GameObject swipeGO;
    public Animator fader;
    public GameObject shareGO;
    public GameObject InfoGO;
    public GameObject titleName;

    /// <summary>
    /// Static, so it survives scene loads and is true only for the first menu load of the process.
    /// </summary>
    public static bool firstTimeGameStart = true;
    /// <summary>
    /// Static, so PlayClicked's interstitial is requested at most once per process run.
    /// </summary>
    public static bool AdIntOnce;

    public GameObject FadeInGO;

    public bool playclickedYes;

    public GameObject gdpr;
    public GameObject dailyReward;
    public GameObject topBar;
    public GameObject privacyPolicyBtn;

    public static bool oneTimeDialog;

    public GameObject fpsGo;
    public GameObject fps;    
    /// <summary>
    /// Static, so a single pending tap carries over if the menu scene is reloaded.
    /// </summary>
    public static int fpsClickCount = 0;

    public void hidebanner()
    {
        
    }

    public void ShowLeaderBoardBtn_Android_Click()
    {
        if (Application.platform == RuntimePlatform.Android)
        {            
            Social.ShowLeaderboardUI();
        }
    }

    /// <summary>
    /// Only every second call acts: taps 1 and 2 take the count to 1 and then 2, the second resets
    /// it to 0 and toggles. An existing clone is looked up by name first so a reloaded menu reuses
    /// it instead of spawning another.
    /// </summary>
    public void fpsFUN()
    {
        fpsClickCount++;
        if (fpsClickCount == 2)
        {
            fpsClickCount = 0;

            if (GameObject.Find("fps(Clone)"))
            {
                fps = GameObject.Find("fps(Clone)");
            }
            if (fps != null)
            {
                if (fps.activeInHierarchy)
                {
                    fps.SetActive(false);
                }
                else
                {
                    fps.SetActive(true);
                }
            }
            else if (fps == null)
            {
                fps = Instantiate(fpsGo);
            }
        }
    }

    void Awake()
    {
        Static = this;

        // vSync is turned off because targetFrameRate is ignored while vSync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 25;

        // -1 keeps the screen from dimming while the menu is open.
        Screen.sleepTimeout = -1;

        AudioListener.pause = false;

        if (!PlayerPrefs.HasKey("AdsFree"))
        {
            PlayerPrefs.SetString("AdsFree", "False");
        }


        if (!PlayerPrefs.HasKey("TotalCash"))
        {
            // The key is absent here, so GetInt returns 0 and the stored cash becomes 1500,
            // written only once per install.
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 1500);
        }
        //********************************** ONE TIME GDPR DIALOUGE

        if (PlayerPrefs.GetInt("OneTime") == 1)
        {
            gdpr.SetActive(false);
            topBar.SetActive(true);
            privacyPolicyBtn.SetActive(true);

            dailyReward.SetActive(true);

            //*************** check for ad free ******************

            if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) 
            {
                
            }
        }

        AnalyticsEvent.ScreenVisit("MenuScreen");

    }
    /// <summary>
    /// Persists the flag that Awake checks. Unlike Awake, it does not activate dailyReward.
    /// </summary>
    public void gdprClose()
    {
        PlayerPrefs.SetInt("OneTime", 1);
        gdpr.SetActive(false);
        topBar.SetActive(true);
        privacyPolicyBtn.SetActive(true);

        //*************** check for ad free ******************

        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
        {
            
        }
    }
    void Start()
    {
        // Invoke delays scale with timeScale, so at 0 ShowTitle would never fire.
        Time.timeScale = 1;

        // GetString returns an empty string for a missing key, so a first run defaults both flags
        // to on. Any stored value other than "True" or "False" leaves the field false.
        if (PlayerPrefs.GetString("SoundOn") == string.Empty)
        {
            PlayerPrefs.SetString("SoundOn", "True");
            SoundOn = true;
        }
        if (PlayerPrefs.GetString("MusicOn") == string.Empty)
        {
            PlayerPrefs.SetString("MusicOn", "True");
            MusicOn = true;
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            SoundOn = true;
        }
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            SoundOn = false;
        }
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            MusicOn = true;
        }
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            MusicOn = false;
        }
        PlayerPrefs.Save();

        // Only the music object is synced here. The on/off icons are synced when the settings
        // panel opens.
        BGMusicGO.SetActive(MusicOn);

        if (!PlayerPrefs.HasKey("AdsFree"))
        {
            PlayerPrefs.SetString("AdsFree", "False");
        }

        if (firstTimeGameStart == true)
        {
            firstTimeGameStart = false;
            // A zero delay defers loadingDone to a later frame, so on first launch the loading
            // texture is shown at least briefly.
            Invoke("loadingDone", 0);
        }
        else
        {
            loadingDone();
        }



        Invoke("ShowTitle", 2);

        // Written only when absent, so a player's chosen sensitivity is kept.
        if (!PlayerPrefs.HasKey("PlayerSensitivity"))
        {
            PlayerPrefs.SetFloat("PlayerSensitivity", 1f);
        }
    }

    public void firstInteraction()
    {
        AnalyticsEvent.FirstInteraction();
    }

    private void ShowTitle()
    {
        titleName.SetActive(true);
    }

    void loadingDone()
    {
        loadingTex.SetActive(false);
        NormalCanvas.SetActive(true);
        EscPressAllowed = true;
    }

    void Update()
    {
        // When isQuit turns true while playclickedYes is set, nothing is shown. isQuit still
        // flips, so the next Escape takes the else branch and re-shows the normal canvas.
        if (Input.GetKeyUp(KeyCode.Escape) && isInfo == false && EscPressAllowed == true)
        {
            isQuit = !isQuit;

            if (isQuit)
            {
                if (!playclickedYes)
                {
                    NormalCanvas.SetActive(false);
                    exitDialogueCanvas.SetActive(true);

                    AnalyticsEvent.ScreenVisit("QuitDialogScreen");

                    //*************** check for ad free ******************

                    if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
                    {
                        
                    }
                }
            }
            else
            {
                exitDialogueCanvas.SetActive(false);
                NormalCanvas.SetActive(true);
                
                //*************** check for ad free ******************

                if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
                {
                    
                }
            }
        }
        else if (Input.GetKeyUp(KeyCode.Escape) && isInfo == true && EscPressAllowed == true)
        {
            // With the information screen open, Escape closes it instead of toggling the quit
            // dialog.
            InfoBackPressed();
        }
    }

    void OnGUIs()
    {
        GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.width * 0.05f), "AD PREF : " + PlayerPrefs.GetString("AdsFree"));
    }

    public void PlayClicked()
    {

        clickSound();

        // Resets the level selection image index to 1 before the scene load.
        SelectionLevel.imageCount = 1;

        if (!AdIntOnce)
        {
            AdIntOnce = true;
            if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
            { 
                AdsManager.Instance.ShowInterstitail();
            }
        }
        Application.LoadLevel("Level1_TLC");
    }

    public void ToggleMusic()
    {
        clickSound();
        print("ToggleMusic");

        // The field drives both icons and the music object. The string form is saved right away so
        // Start restores it next time.
        MusicOn = !MusicOn;
        MusicOffGO.SetActive(!MusicOn);
        MusicOnGO.SetActive(MusicOn);

        BGMusicGO.SetActive(MusicOn);

        if (MusicOn == false)
        {
            PlayerPrefs.SetString("MusicOn", "False");
        }
        else if (MusicOn == true)
        {
            PlayerPrefs.SetString("MusicOn", "True");
        }
        PlayerPrefs.Save();
    }

    public void ToggleSound()
    {
        clickSound();
        print("ToggleSound");
        

        // Only the icons and the stored string change here. clickSound rereads the stored string
        // on every click.
        SoundOn = !SoundOn;
        SoundOnGO.SetActive(SoundOn);
        SoundOffGO.SetActive(!SoundOn);

        if (SoundOn == false)
        {
            PlayerPrefs.SetString("SoundOn", "False");
        }
        else if (SoundOn == true)
        {
            PlayerPrefs.SetString("SoundOn", "True");
        }
        PlayerPrefs.Save();

    }

    public void ShareClicked()
    {
        AnalyticsEvent.SocialShare(ShareType.None, SocialNetwork.Facebook);
        clickSound();

        // Hands a title and store link to the share helper.
        SocialNetworks.ShareURL("The Last Commando II",
       "https://play.google.com/store/apps/details?id=com.last.commando.action.two");

    }

    public void MoreAppsClicked()
    {
        clickSound();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=EXAMPLE+STUDIO");
    }

    public void InfoClicked()
    {
        clickSound();

        // Reopens the consent panel and hides the top bar; gdprClose restores the top bar when it
        // is closed.
        gdpr.SetActive(true);
        topBar.SetActive(false);
    }

    public void InfoBackPressed()
    {
        clickSound();

        isInfo = false;
        informationCanvas.SetActive(false);
        NormalCanvas.SetActive(true);

        // settingsClicked toggles rather than opens, so the settings panel ends up opposite to its
        // state before the call. It also plays a second click.
        settingsClicked();
        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
        {
            
        }
    }

    public void StoreBtnClicked()
    {
        clickSound();

        if (settingAreOn == false)
        {
            // Setting this stops Escape from opening the quit dialog while the store scene is
            // loading.
            playclickedYes = true;
            clickSound();
            Invoke("LoadNextLevel", 0.0f);

            AnalyticsEvent.FirstInteraction("Play Button Clicked");
        }
        else
        {
            // While settings are open, the button only closes them.
            SettingOff();
        }
    }

    void LoadNextLevel()
    {
        Application.LoadLevel("NEWStore");
    }

    public void RemoveAdClicked()
    {
        clickSound();

        
    }

    public void YesQuit()
    {
        clickSound();
        Application.Quit();
    }

    public void NoQuit()
    {
        clickSound();

        // Cleared so the next Escape opens the dialog again instead of closing it.
        isQuit = false;
        exitDialogueCanvas.SetActive(false);
        NormalCanvas.SetActive(true);

        if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
        {

        }
    }

    public void PrivacyButtonClick()
    {
        Application.OpenURL("http://studio.example/privacy.htm");
    }


    public void clickSound()
    {
        // Reads PlayerPrefs, not the SoundOn field, and needs an AudioSource on this object. The
        // clip plays at twice the volume scale.
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            GetComponent<AudioSource>().PlayOneShot(buttonClick, 2f);
        }
    }
    public void settingsClicked()
    {

        // Opening syncs each on/off pair to the current flags, so only one icon of each pair
        // shows.
        settingAreOn = !settingAreOn;

        if (settingAreOn == true)
        {
            swipeGO.SetActive(true);
            SoundOnGO.SetActive(SoundOn);
            SoundOffGO.SetActive(!SoundOn);
            MusicOffGO.SetActive(!MusicOn);
            MusicOnGO.SetActive(MusicOn);
            shareGO.SetActive(true);
            InfoGO.SetActive(true);
        }
        else
        {
            SettingOff();
        }
        clickSound();

    }
    public void SettingOff()
    {
        // Forces the flag false and hides both icons of each pair, so it is safe to call from
        // StoreBtnClicked whatever the prior state.
        settingAreOn = false;
        shareGO.SetActive(false);
        InfoGO.SetActive(false);
        SoundOnGO.SetActive(false);
        SoundOffGO.SetActive(false);
        MusicOffGO.SetActive(false);
        MusicOnGO.SetActive(false);
        swipeGO.SetActive(false);
    }

}
