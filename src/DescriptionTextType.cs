/*
 * Types a series of messages letter by letter into one main Text and up to two copies, playing a
 * sound for each message and pausing between them. Start schedules the first message after 1.25 s.
 * TypeText types the current message and, when it is complete and not the last, queues the next
 * through CallAgain after that message's pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class DescriptionTextType : MonoBehaviour {
    /// <summary>
    /// Static, so the block in Start that clears it runs only on the first load while the app is
    /// running.
    /// </summary>
    public static bool ReloadOnLoad = true;
	public string message;
	public string[] allMessages;
	public int currentMsg;
	public string textAdded;
	public Text AllTextRefugee;
	public Text AllTextRefugee_1;
	public Text AllTextRefugee_2;
	public GameObject TypingSoundGO;
	public float stopTimerTyperMsgEnd = 2f;
	public float letterPause;
	public GameObject[] descSounds;
	public float[] descStopTimer;
	public GameObject BGMusicGO;
	// Use this for initialization
	void Start () {
		message =allMessages[currentMsg];

		Invoke("StartTyping",1.25f);
		if(PlayerPrefs.GetString("MusicOn") == "True"){

			if(BGMusicGO){
				BGMusicGO.SetActive(true);
			}
			if (Application.platform == RuntimePlatform.Android) {

				AdsManager.Instance.hideBanner();
			}
		}
        if (ReloadOnLoad)
        {
            ReloadOnLoad = false;
            Invoke("ReloadOnceTimeInstall",0.2f);
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                print("Double Reload");
            }
        }
    }
    private void ReloadOnceTimeInstall()
    {
    }
	void StartTyping(){
		if(gameObject.activeInHierarchy)
			StartCoroutine(TypeText());
	}
	IEnumerator TypeText(){
		// descSounds and descStopTimer are indexed by currentMsg, so each needs an entry for every
		// message.
		if(descSounds[currentMsg] != null && PlayerPrefs.GetString("SoundOn") == "True"){
			descSounds[currentMsg].SetActive(true);
		}
		foreach (char letter in message.ToCharArray()){
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				print("currentMsg: "+currentMsg);
			}
			textAdded += letter;
			AllTextRefugee.text = textAdded ;
			if(AllTextRefugee_1)
				AllTextRefugee_1.text = textAdded;
			else {
				if (Application.platform == RuntimePlatform.WindowsEditor) {
					print("AllTextRefugee_1 is missing");
				}
			}
			if(AllTextRefugee_2)
				AllTextRefugee_2.text = textAdded;
			else {
				if (Application.platform == RuntimePlatform.WindowsEditor) {
					print("AllTextRefugee_2 is missing");
				}
			}
			// Example with three messages: when message 0 is fully typed, message becomes
			// allMessages[1] and CallAgain runs after descStopTimer[0]. After the last message
			// nothing is queued.
			if(textAdded == allMessages[currentMsg] && currentMsg <allMessages.Length-1){
				message =allMessages[currentMsg+1];
				Invoke ("CallAgain",descStopTimer[currentMsg]);
				TypingSoundGO.SetActive(false);
			}
			
			yield return new WaitForSeconds(letterPause);
		}
	}
	void CallAgain(){
		// The typed text is cleared and the index advanced only here, so currentMsg stays on the
		// finished message during the pause.
		textAdded = string.Empty;
		currentMsg ++;
		if(gameObject.activeInHierarchy)
			StartCoroutine(TypeText());
	}
}
