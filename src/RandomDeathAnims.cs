/*
 * Plays one random legacy death clip, held on its last frame, unless the body is a ragdoll. It
 * enables audio when the SoundOn preference is "True" and adds to GameController's enemyKilled
 * count when AddScore is set. For about a second it also renames any object named WhiteBlood
 * 1(Clone).
 */
using UnityEngine;

public class RandomDeathAnims : MonoBehaviour {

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
		
		if(AddScore)
		{
		GameObject.Find("GameController").GetComponent<GameController>().enemyKilled++;
		}
		timerOver = false;
		// Renaming lets the next Find reach another clone.
		if(GameObject.Find("WhiteBlood 1(Clone)"))
		GameObject.Find("WhiteBlood 1(Clone)").name="WhiteBlood(Clone)";
		
	}
	
	// Update is called once per frame
	void Update () {
	if(!timerOver)
		{
		  if(GameObject.Find("WhiteBlood 1(Clone)"))
		  GameObject.Find("WhiteBlood 1(Clone)").name="WhiteBlood(Clone)";
		  // Invoke is scheduled each frame until TimerEnd first fires, so renaming continues for
		  // roughly tSecBloodChange seconds.
		  Invoke("TimerEnd",tSecBloodChange);
		}
	
	}
	void TimerEnd()
	{
	 timerOver = true;
	
	}
}
