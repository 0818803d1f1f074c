/*
 * Drives a NavMesh enemy between attack points, picked at random or in array order, and plays
 * legacy Animation clips. Each frame it either runs the agent toward the current point or, on
 * first arrival, stops, plays a random attack clip, shows the fire effect and turns toward the
 * player. A flag per mode makes arrival run once, and Invoke later picks the next point and sets
 * that flag again. While the enemy waits at a point, a playing "HitFromFront" clip schedules an
 * early pick. A second flag, reset through Invoke, throttles the fire audio.
 */
using System;
using UnityEngine;

public class MobileAttackEnemyAI : MonoBehaviour
{
	public GameObject[] attackPoints;
	private UnityEngine.AI.NavMeshAgent navAgent;
	private Transform currentDest;

	public AnimationClip[] AttackAnimations;
	public AnimationClip runAnim;
	public AnimationClip walkAnim;
	public AnimationClip fireAnim;
	public int AttackPointLeastDelay;
	public int AttackPointMostDelay;
	/// <summary>
	/// Set when a random point is picked and cleared on arrival, so the attack sequence runs once
	/// per point.
	/// </summary>
	private bool getInDestSelection;
	private bool getInDestSelectionSequential;

	public float patrolspeed = 1.5f;

	public float patrolPointDist = 3;

	public bool playerDead;
	private GameObject target;
	private bool doTurn;

	private float myTimer;

	public bool isLinearPathFollow;
	/// <summary>
	/// Index of the next point in array order, advanced by SelectLinearAttackPoint and wrapped back
	/// to 0 there.
	/// </summary>
	private int nextPoint;
	public AudioClip fireSound;
	public GameObject myFireEffect;
	/// <summary>
	/// True while the fire clip may start; CallFireSound clears it until startFireAudioLoopTrue
	/// runs.
	/// </summary>
	private bool startFireAudioLoop = true;


	// Use this for initialization
	void Start()
	{
		navAgent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		navAgent.speed = patrolspeed;
		myTimer = 0.0f;
		if (isLinearPathFollow) {
			Invoke ("SelectLinearAttackPoint", 0.0f);
		} else {
			Invoke ("SelectRandomAttackPoint", 0.0f);
		}
		target = GameObject.Find ("Player");

	}

	// Update is called once per frame
	void Update()
	{
		if(doTurn){
			// Turns a fraction Time.deltaTime*6 of the way toward the player each frame, about 0.1
			// at 60 fps; the next line zeroes pitch and roll so only yaw changes.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime * 6);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}
		if (!isLinearPathFollow) {
			// Int Random.Range excludes its maximum, so delays of 2 and 5 give 2, 3 or 4 seconds
			// of attacking before the next point is picked.
			if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist && getInDestSelection) {
				Invoke ("SelectRandomAttackPoint", UnityEngine.Random.Range (AttackPointLeastDelay, AttackPointMostDelay));
				getInDestSelection = false;
				int currentAttackAnim = UnityEngine.Random.Range (0, AttackAnimations.Length);
				navAgent.Stop (true);
				GetComponent<Animation> ().CrossFade (AttackAnimations [currentAttackAnim].name, 0.7f, PlayMode.StopAll);
				myFireEffect.SetActive (true);
				doTurn = true;
				CallFireSound ();
			} else if (Vector3.Distance (transform.position, currentDest.position) > patrolPointDist) {
				print ("me idhr hun");
				navAgent.Resume ();
				navAgent.speed = patrolspeed;
				navAgent.destination = currentDest.position;
				GetComponent<Animation> ().CrossFade (runAnim.name, 0.2f, PlayMode.StopAll);
				doTurn = false;
				myFireEffect.SetActive (false);
			}
		} else {
			if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist && getInDestSelectionSequential) {
				print ("me idhr hun");
				Invoke ("SelectLinearAttackPoint", UnityEngine.Random.Range (AttackPointLeastDelay, AttackPointMostDelay));
				getInDestSelectionSequential = false;
				int currentAttackAnim = UnityEngine.Random.Range (0, AttackAnimations.Length);
				navAgent.Stop (true);
				GetComponent<Animation> ().CrossFade (AttackAnimations [currentAttackAnim].name, 0.7f, PlayMode.StopAll);
				myFireEffect.SetActive (true);
				doTurn = true;
				CallFireSound ();
			} else if (Vector3.Distance (transform.position, currentDest.position) > patrolPointDist) {
				print ("me idhr hun");
				navAgent.Resume ();
				navAgent.speed = patrolspeed;
				navAgent.destination = currentDest.position;
				GetComponent<Animation> ().CrossFade (runAnim.name, 0.2f, PlayMode.StopAll);
				doTurn = false;
				myFireEffect.SetActive (false);
			}

		}


		// This only fires after arrival has cleared the flag, so a hit while the enemy is running
		// toward a point does not re-pick.
		if (!isLinearPathFollow) {
			if (GetComponent<Animation> ().IsPlaying ("HitFromFront") && !getInDestSelection) {
				myFireEffect.SetActive (false);
				Invoke ("SelectRandomAttackPoint", 0.5f);

			}
		} else {
			if (GetComponent<Animation> ().IsPlaying ("HitFromFront") && !getInDestSelectionSequential) {
				myFireEffect.SetActive (false);
				// One pending call at a time, so the hit moves the enemy on by a single point.
				CancelInvoke ("SelectLinearAttackPoint");
				Invoke ("SelectLinearAttackPoint", 0.5f);

			}
		}
	}

	void SelectRandomAttackPoint()
	{
		// An empty array picks nothing and leaves the flag clear.
		if (attackPoints.Length > 0) {
			currentDest = attackPoints [UnityEngine.Random.Range (0, attackPoints.Length)].transform;
			getInDestSelection = true;
		}
	}

	void SelectLinearAttackPoint()
	{
		// Trace with three points: calls pick 0, 1 and 2. The fourth call only resets the index
		// and keeps point 2 as the destination, so the enemy attacks there once more before the
		// fifth call picks 0.
		if (nextPoint < attackPoints.Length) {
			currentDest = attackPoints [nextPoint].transform;
			nextPoint = nextPoint + 1;
			getInDestSelectionSequential = true;
		} else {
			nextPoint = 0;
			getInDestSelectionSequential = true;
		}
	}

	void CallFireSound()
	{
		if (startFireAudioLoop) {
			print ("playing audio");
			// The sound plays only when the saved "SoundOn" string is exactly "True"; the gate
			// below closes either way.
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				GetComponent<AudioSource>().PlayOneShot (fireSound, 2.0f);
			}
			startFireAudioLoop = false;
			// Reopens the gate 0.8 s after the clip would end, so repeated arrivals don't stack
			// the sound.
			Invoke ("startFireAudioLoopTrue", fireSound.length+0.8f);
		}

	}
	void	startFireAudioLoopTrue()
	{
		startFireAudioLoop = true;
	}
}
