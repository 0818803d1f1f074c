using UnityEngine;

/// <summary>
/// Fades this object's audio toward 0.2 volume once the player first fires.
/// </summary>
public class DecreaseMySound : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (FPSInputController.firstFire) {
			gameObject.GetComponent<AudioSource> ().volume = Mathf.Lerp (gameObject.GetComponent<AudioSource> ().volume, 0.2f, Time.deltaTime);
			// Each frame reschedules the destroy, so the fade ends about five seconds after the
			// first shot.
			Destroy(this,5f);
		}
	}
}
