/*
 * Enables this object's AudioSource at start when the saved sound or music setting allows it, and
 * can remove that AudioSource once the player's health has run out.
 */
using UnityEngine;

public class Check_Sound_Music_ON_or_OFF : MonoBehaviour {
	public bool iAmSound;
	public bool iAmMusic;
	public bool destroyWhenPlayerDies;
	void Start () {
		// Only the exact string True counts; any other value leaves the AudioSource as it was set
		// in the scene.
		if(iAmSound && PlayerPrefs.GetString("SoundOn") == "True"){
			GetComponent<AudioSource>().enabled = true;
		}
		if(iAmMusic && PlayerPrefs.GetString("MusicOn") == "True"){
			GetComponent<AudioSource>().enabled = true;
		}
	}

	
	/// <summary>
	/// The five TLC scenes read the death flag from GameController_TLC2, every other scene from
	/// MissionManager; only objects with destroyWhenPlayerDies set react.
	/// </summary>
	void Update () {
		// to remove background music on player died:
		if(Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName=="Level2_TLC"
		    || Application.loadedLevelName=="Level3_TLC" || Application.loadedLevelName=="Level4_TLC"
		       || Application.loadedLevelName=="Level5_TLC"){
			if(GameController_TLC2.isPlayerHealthEnded && destroyWhenPlayerDies){
				// Removes just the AudioSource component, not the game object.
				Destroy(GetComponent<AudioSource>());
				print("GameController_TLC2");
			}
		}
		else{if (MissionManager.isPlayerHealthEnded && destroyWhenPlayerDies) {
			Destroy(GetComponent<AudioSource>());
			print("MissionManager");
		}
			
		}


	}
}
