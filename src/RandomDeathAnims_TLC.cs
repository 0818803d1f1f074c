/*
 * Plays a random death clip held on its last frame unless isRagdoll is set, and enables the
 * AudioSource when the SoundOn preference equals "True"; no score or blood handling is done here.
 */
using UnityEngine;

public class RandomDeathAnims_TLC : MonoBehaviour {

public AnimationClip[] deathAnims;
private int RandomStaticAnim;
private bool timerOver;
float tSecBloodChange = 1;
public bool isRagdoll;
public bool AddScore = true;
	// Use this for initialization
	
	
	void Start () {
	
	if(!isRagdoll)
	{
	 RandomStaticAnim = Random.Range(0,deathAnims.Length);
	
	
	
	deathAnims[RandomStaticAnim].wrapMode = WrapMode.ClampForever;
	GetComponent<Animation>().Play(deathAnims[RandomStaticAnim].name,PlayMode.StopAll);
	}
	if(PlayerPrefs.GetString("SoundOn") == "True") {
			GetComponent<AudioSource>().enabled=true;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
