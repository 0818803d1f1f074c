/*
 * Enables the AudioSource when sound is on and removes the object destroyTimer seconds after
 * Start.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {
	public float destroyTimer=0.7f;
	void Awake () {
		if(GetComponent<AudioSource>() && PlayerPrefs.GetString("SoundOn") == "True")
			GetComponent<AudioSource>().enabled = true;
	}
	void Start () {
		Destroy (gameObject,destroyTimer);
	}
}
