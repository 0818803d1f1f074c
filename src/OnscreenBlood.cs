using UnityEngine;

/// <summary>
/// On-screen blood when a tank rocket hits the player: tankHit shows the overlay for a moment.
/// </summary>
public class OnscreenBlood : MonoBehaviour {
	public GameObject bloodOverlay;

	public void tankHit () {
		bloodOverlay.SetActive (true);
		Invoke ("HideBlood", 1.5f);
	}

	void HideBlood () {
		bloodOverlay.SetActive (false);
	}
}
