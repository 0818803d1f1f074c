/*
 * Slides the object toward a left, right or center target at 0.5 units per second while a move
 * flag is set, and enables a movement sound while moving. OnGUI sets the flags, from held buttons
 * in the Windows editor or elsewhere from touches inside two screen rectangles unless the gun is
 * zoomed. Once the object sits exactly on a target, Update clears that flag and, for left or
 * right, hides that side's arrow and glow.
 */
using System;
using UnityEngine;

public class movment : MonoBehaviour
{
	
	bool moveRight;
	bool moveLeft;
	bool moveToCenter;

	public GameObject Ltarget;
	public GameObject Rtarget;
	public GameObject Ctarget;

	Rect rightRect;
	Rect leftRect;

	public Texture rightTex;
	public Texture leftTex;

	public GUISkin mySkin;

	public GameObject leftGlow;
	public GameObject RightGlow;

	public GameObject leftArrow;
	public GameObject RightArrow;

	// Use this for initialization
	void Start()
	{
		moveRight = false;
		moveLeft = false;
		// Both box sizes come from screen width. On 1920×1080 the right box starts at x 1766.4, y
		// 453.6 and is 124.8 by 134.4, compared directly against touch positions.
		rightRect = new Rect (Screen.width * 0.92f, Screen.height * 0.42f, Screen.width * 0.065f, Screen.width * 0.07f);
		leftRect = new Rect (Screen.width * 0.085f, Screen.height * 0.42f, Screen.width * 0.065f, Screen.width * 0.07f);
	}

	// Update is called once per frame
	void Update () 
	{
		if (moveLeft) {
			transform.position = Vector3.MoveTowards (transform.position, Ltarget.transform.position, 0.5f*Time.deltaTime); 
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				GameObject.Find ("PlayerMovementSound").GetComponent<AudioSource> ().enabled = true;
			}
		}
		if (moveRight) {
			transform.position = Vector3.MoveTowards (transform.position, Rtarget.transform.position, 0.5f*Time.deltaTime);
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				GameObject.Find ("PlayerMovementSound").GetComponent<AudioSource> ().enabled = true;
			}
		}
		if (moveToCenter) {
			transform.position = Vector3.MoveTowards (transform.position, Ctarget.transform.position, 0.5f*Time.deltaTime); 
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				GameObject.Find ("PlayerMovementSound").GetComponent<AudioSource> ().enabled = true;
			}
		}
		// Only left and right count here, so a move to center alone does not switch the sound off.
		if (!moveLeft  && !moveRight) {
			GameObject.Find ("PlayerMovementSound").GetComponent<AudioSource> ().enabled = false;
		}
		// MoveTowards lands exactly on the target, so the zero-distance test is met on arrival.
		if ((transform.position - Rtarget.transform.position).sqrMagnitude <= 0) {
			moveRight = false;
			RightArrow.SetActive (false);
			RightGlow.SetActive (false);
		}
		if((transform.position - Ltarget.transform.position).sqrMagnitude <= 0){
			moveLeft = false;
			leftArrow.SetActive(false);
			leftGlow.SetActive (false);
		}

		if((transform.position - Ctarget.transform.position).sqrMagnitude <= 0){
			moveToCenter = false;
		}

	}

	void OnGUI(){
		if (Application.platform == RuntimePlatform.WindowsEditor) {

			// RepeatButton is true on each GUI event while held, so movement lasts only while a
			// button is down; the final else clears both flags.
			if(GUI.RepeatButton(new Rect (Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.065f, Screen.width * 0.07f), "Left")){
				RightArrow.SetActive (true);
				RightGlow.SetActive (true);
				print("distance from left: "+(transform.position - Ltarget.transform.position).sqrMagnitude);
				// A squared length is never negative, so this test always passes.
				if ((transform.position - Ltarget.transform.position).sqrMagnitude >=0) {
					moveRight = false;
					moveLeft = true;
				}
			}
			else if(GUI.RepeatButton(new Rect (Screen.width * 0.9f, Screen.height * 0.3f, Screen.width * 0.065f, Screen.width * 0.07f), "Right")){
				leftArrow.SetActive (true);
				leftGlow.SetActive (true);
				print("distance from right: "+(transform.position - Rtarget.transform.position).sqrMagnitude);

				if ((transform.position - Rtarget.transform.position).sqrMagnitude >=0) {
					moveRight = true;
					moveLeft = false;
				}
			} else {
				moveRight = false;
				moveLeft = false;
			}

		} else if (!Gun.gunIsZoomed) {
			// The flags reset on every GUI event and are set again only by touches seen in it.
			// While the gun is zoomed this block is skipped and the last flags stay.
			moveRight = false;
			moveLeft = false;

			for (int i = 0; i < Input.touchCount; i++) {
				if (rightRect.Contains (Input.GetTouch (i).position) && Input.touchCount > 0) {
					if ((transform.position - Rtarget.transform.position).sqrMagnitude >= 0) {
						moveRight = true;
						moveLeft = false;
						RightArrow.SetActive (true);
						RightGlow.SetActive (true);
						leftArrow.SetActive (true);
						leftGlow.SetActive (true);
					}
				}
			}
			// The left loop runs second, so touching both boxes ends with moveLeft set.
			for (int i = 0; i < Input.touchCount; i++) {
				if (leftRect.Contains (Input.GetTouch (i).position) && Input.touchCount > 0) {
					if ((transform.position - Ltarget.transform.position).sqrMagnitude >= 0) {
					
						moveRight = false;
						moveLeft = true;
						leftArrow.SetActive (true);
						leftGlow.SetActive (true);
						RightArrow.SetActive (true);
						RightGlow.SetActive (true);
					}
				}
			}
		}
	}
}
