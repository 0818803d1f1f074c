/*
 * Resets shared state on scene load: time scale back to 1, firstFire cleared, audio unpaused, and
 * the banner hidden when AdsFree reads exactly "False".
 */
using UnityEngine;

public class OnStartInitializations : MonoBehaviour
{

    void Awake()
    {
        Time.timeScale = 1;
        FPSInputController.firstFire = false;
        
        if (PlayerPrefs.GetString("AdsFree") == "False")
        {
            AdsManager.Instance.hideBanner();
        }
    }

    // Use this for initialization
    void Start()
    {
        AudioListener.pause = false;
    }
}
