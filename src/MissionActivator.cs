/*
 * Builds the mission map from saved progress. Awake seeds seven level-clear flags on first run,
 * then marks each slot open or closed, picks the first uncleared slot as current and moves the
 * blinker onto it, and also starts music and handles ads. Start, running after every Awake,
 * auto-selects that current mission. Escape fades out and loads the ControlSelection scene.
 */
using UnityEngine;

public class MissionActivator : MonoBehaviour {

	public GameObject[] openPlaces;
	public GameObject[] closedPlaces;
	public GameObject[] currentPlaces;

	public int currentOpenMission;
	private bool gotNextOpenMission = false;

	public GameObject blinkerGO;
	public GameObject BGmusicGO;


	public static bool AdIntOnce;

	void Awake(){
		Static = this;

		if (!PlayerPrefs.HasKey ("level1Clear")) {
			PlayerPrefs.SetString ("level1Clear", "false");
			PlayerPrefs.SetString ("level2Clear", "false");
			PlayerPrefs.SetString ("level3Clear", "false");
			PlayerPrefs.SetString ("level4Clear", "false");
			PlayerPrefs.SetString ("level5Clear", "false");
			PlayerPrefs.SetString ("level6Clear", "false");
			PlayerPrefs.SetString ("level7Clear", "false");
		}

		for (int i = 0; i < openPlaces.Length; i++) {
			openPlaces [i].SetActive (false);
		}
		// All three loops are bounded by openPlaces.Length, so closedPlaces and currentPlaces must
		// be at least as long.
		for (int i = 0; i < openPlaces.Length; i++) {
			closedPlaces [i].SetActive (true);
		}
		for (int i = 0; i < openPlaces.Length; i++) {
			currentPlaces [i].SetActive (false);
		}


		// Example: levels 1 and 2 "true" and level 3 not gives currentOpenMission = 2. If every
		// level is cleared, it keeps its prior value.
		for (int i = 0; i < openPlaces.Length; i++) {
			if (PlayerPrefs.GetString("level"+ (i+1) +"Clear") == "true") {
				closedPlaces [i].SetActive (false);	
				openPlaces [i].SetActive (true);	
			} else if (PlayerPrefs.GetString("level"+ (i+1) +"Clear") != "true") {
				closedPlaces [i].SetActive (true);	
				if (!gotNextOpenMission) {
					currentOpenMission = i;
					gotNextOpenMission = true;
					print ("caught current open mission: " + currentOpenMission);
				}
			}
		}
		// The current slot hides both its open and closed versions, so only the current marker
		// shows.
		closedPlaces [currentOpenMission].SetActive (false);
		openPlaces [currentOpenMission].SetActive (false);
		currentPlaces [currentOpenMission].SetActive (true);

		blinkerGO.transform.position = currentPlaces [currentOpenMission].transform.position;

		if(PlayerPrefs.GetString ("MusicOn") == "True") {
			BGmusicGO.SetActive (true);
		}
		if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
			AdsManager.Instance.hideBanner ();
		}
		// The static flag outlives scene loads, so this block runs once per app session.
		if (!AdIntOnce) {
			AdIntOnce = true;
			if (Application.platform == RuntimePlatform.Android) {
				if (PlayerPrefs.GetString ("AdsFree") == "False" && !VR_nonVRSelector.isVR_Control) {
					AdsManager.Instance.ShowInterstitail ();
				}
				AdsManager.Instance.hideBanner ();
			}
		}
	}
	// Use this for initialization
	void Start () {
		openPlaces [currentOpenMission].GetComponent<LevelPlanesFuncs> ().clickedObjName =  openPlaces[currentOpenMission].gameObject.name;
		openPlaces [currentOpenMission].GetComponent<LevelPlanesFuncs>().AutoSelectionOfMission();
	}
	
	public GameObject FadeInGO;
	public static MissionActivator Static = null;
	// Update is called once per frame
	void Update () {



		if (Input.GetKeyUp (KeyCode.Escape)) {
			FadeInGO.SetActive (true);
			// The one-second delay gives the fade time to play before the scene changes.
			Invoke ("LoadNextLevel", 1f);
		}
	}

	public void LoadNextLevel(){
		Application.LoadLevelAsync ("ControlSelection");
	}
}
