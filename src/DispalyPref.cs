/*
 * Stays alive across scene loads and draws the saved level-clear flags and the sound and music
 * settings as on-screen text.
 */
using UnityEngine;

public class DispalyPref : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Passing the component keeps its whole game object across loads.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI(){
		// The nine labels share x at half the screen width and step down in tenths of screen
		// height, from 0.1 to 0.9, each in a fixed 200 by 200 rectangle.
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.1f, 200, 200), "Level1 Pref : " + PlayerPrefs.GetString ("level1Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.2f, 200, 200), "Level2 Pref : " + PlayerPrefs.GetString ("level2Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.3f, 200, 200), "Level3 Pref : " + PlayerPrefs.GetString ("level3Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.4f, 200, 200), "Level4 Pref : " + PlayerPrefs.GetString ("level4Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.5f, 200, 200), "Level5 Pref : " + PlayerPrefs.GetString ("level5Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.6f, 200, 200), "Level6 Pref : " + PlayerPrefs.GetString ("level6Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.7f, 200, 200), "Level7 Pref : " + PlayerPrefs.GetString ("level7Clear"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.8f, 200, 200), "SOUND : " + PlayerPrefs.GetString ("SoundOn"));
		GUI.Label (new Rect (Screen.width *0.5f, Screen.height * 0.9f, 200, 200), "MUSIC : " + PlayerPrefs.GetString ("MusicOn"));
	}
}
