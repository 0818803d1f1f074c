/*
 * Moves a NavMesh enemy between attack points, picked at random or in array order, and drives an
 * Animator "AnimState" integer and a FiringScript rather than clips. Each frame it first raycasts
 * toward the player to set a line-of-sight flag. It then either runs toward the current point
 * (state 12, firing off) or, inside the radius, shows state 3 and fires when the player is seen,
 * or idles at state 0 otherwise, while facing the player's legs. Arrival stops the agent once and
 * uses Invoke to pick the next point after a random delay.
 */
using System;
using UnityEngine;

public class MobileAttackEnemyAI_TLC : MonoBehaviour
{
	public GameObject[] attackPoints;
	private UnityEngine.AI.NavMeshAgent navAgent;
	private Transform currentDest;

	public int AttackPointLeastDelay;
	public int AttackPointMostDelay;
	private bool getInDestSelection;
	private bool getInDestSelectionSequential;

	public float patrolspeed = 1.5f;

	public float patrolPointDist = 3;

	public bool playerDead;
	private GameObject target;
	private bool doTurn;

	private float myTimer;

	public bool isLinearPathFollow;
	private int nextPoint;
	public AudioClip fireSound;
	public GameObject myFireEffect;
	private bool startFireAudioLoop = true;

	private Animator myAnimator;
	private GameObject playerLegs;
	private bool isAttack = true;
	private int randomTempAttackAnimNum;
	private Vector3 targetDir;
	private RaycastHit hit;
	/// <summary>
	/// Written only by DoRaycast and read by the at-point block later in the same Update.
	/// </summary>
	private bool isPlayerInfront;
	private FiringScript myFiringScript;
	private int randomAttackAnimNum;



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
		// A static selector flag decides whether the VR or the non-VR player object is the one
		// chased and checked for sight.
		if (VR_nonVRSelector.isVR_Control) {
			target = ControlsSelectionGameplay.Static.Vr_FPSPlayerGO;
		} else {
			target = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
		}
		myAnimator = gameObject.GetComponent<Animator>();
		playerLegs = GameObject.Find ("PlayerLegs");
		isPlayerInfront = false;
		myFiringScript = gameObject.GetComponent<FiringScript> ();
		// Int Random.Range excludes its maximum, so this is 3 or 4; ChangeRandomAttackNum then
		// rerolls it on a loop.
		randomAttackAnimNum = UnityEngine.Random.Range (3, 5);
		ChangeRandomAttackNum ();

	}

	// Update is called once per frame
	void Update()
	{
		// Runs before the movement logic, so a firing script the raycast enables is switched off
		// again in the same frame while the enemy is still running.
		DoRaycast ();

		if(doTurn){
			// Closer than 2 units the facing freezes; LookAt turns the whole transform toward the
			// legs object, pitch included.
			if (Vector3.Distance (transform.position, target.transform.position) < 2.0f) {
				//do nothing
			} else {
				transform.LookAt(playerLegs.transform);
			}
		}
		//patrollingscript
		if (!isLinearPathFollow) {
			// First frame inside the radius stops the agent and queues the next pick; clearing the
			// flag keeps this from repeating.
			if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist && getInDestSelection) {
				Invoke ("SelectRandomAttackPoint", UnityEngine.Random.Range (AttackPointLeastDelay, AttackPointMostDelay));
				getInDestSelection = false;
				navAgent.Stop (true);
			} else if (Vector3.Distance (transform.position, currentDest.position) > patrolPointDist) {
				navAgent.Resume ();
				navAgent.speed = patrolspeed;
				navAgent.destination = currentDest.position;
				//enemy aniamtion here
				myAnimator.SetInteger ("AnimState", 12);
				doTurn = false;
				myFiringScript.enabled = false;
			}
			// Unlike the one-off block above, this runs every frame at the point, so firing and
			// animation follow line of sight as it changes.
			if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist) {
				//enemy aniamtion here
				if (isPlayerInfront) {
					myAnimator.SetInteger ("AnimState", 3);
					myFiringScript.enabled = true;
				} else {
					myFiringScript.enabled = false;
					myAnimator.SetInteger ("AnimState", 0);
				}
				doTurn = true;
			}
		}
		//Linear path follow
		else {
			if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist && getInDestSelectionSequential) {
				Invoke ("SelectLinearAttackPoint", UnityEngine.Random.Range (AttackPointLeastDelay, AttackPointMostDelay));
				getInDestSelectionSequential = false;
				navAgent.Stop (true);
			} else if (Vector3.Distance (transform.position, currentDest.position) > patrolPointDist) {
				navAgent.Resume ();
				navAgent.speed = patrolspeed;
				navAgent.destination = currentDest.position;
				//enemy aniamtion here
				myAnimator.SetInteger ("AnimState", 12);
				doTurn = false;
				myFiringScript.enabled = false;
			}
			if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist) {
				//enemy aniamtion here
				if (isPlayerInfront) {
					myAnimator.SetInteger ("AnimState", 3);
					myFiringScript.enabled = true;
				} else {
					myFiringScript.enabled = false;
					myAnimator.SetInteger ("AnimState", 0);
				}
				doTurn = true;
			}
		}
	}

	void SelectRandomAttackPoint()
	{
		if (attackPoints.Length > 0) {
			currentDest = attackPoints [UnityEngine.Random.Range (0, attackPoints.Length)].transform;
			getInDestSelection = true;
		}
	}

	void SelectLinearAttackPoint()
	{
		if (nextPoint < attackPoints.Length) {
			currentDest = attackPoints [nextPoint].transform;
			nextPoint = nextPoint + 1;
			getInDestSelectionSequential = true;
		} else {
			// After the last point the index resets but the destination stays, which gives one
			// more stop there before index 0.
			nextPoint = 0;
			getInDestSelectionSequential = true;
		}
	}

	void CallFireSound()
	{
		if (startFireAudioLoop) {
			print ("playing audio");
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				GetComponent<AudioSource>().PlayOneShot (fireSound, 2.0f);
			}
			startFireAudioLoop = false;
			// Keeps the fire clip from replaying until 0.8 s after it ends.
			Invoke ("startFireAudioLoopTrue", fireSound.length+0.8f);
		}

	}
	void	startFireAudioLoopTrue()
	{
		startFireAudioLoop = true;
	}

	void AssignRandomAttackAnim()
	{
		myAnimator.SetInteger ("AnimState", randomAttackAnimNum);
		myFiringScript.enabled = true;
	}

	void IsAttackTrue(){
		isAttack = true;
	}

	void DoRaycast()
	{
		targetDir = target.transform.position - transform.position;

		// The ray starts 0.5 up from the pivot and only the first hit counts, so any collider
		// between the enemy and the player clears the flag.
		if (Physics.Raycast (transform.position+new Vector3(0,0.5f,0), targetDir, out hit)) {
			if (hit.collider.gameObject.transform.root.gameObject.tag == "Player") {
				isPlayerInfront = true;
				print("Player Found");
				myFiringScript.enabled = true;
			}
			else if (hit.collider.gameObject.transform.root.gameObject.name != gameObject.name) {
				isPlayerInfront = false;
			}
		}
	}
	void ChangeRandomAttackNum()
	{
		randomAttackAnimNum = UnityEngine.Random.Range (3, 5);
		// Reschedules itself every 7 to 13 whole seconds, so the reroll keeps running with no
		// other caller.
		Invoke ("ChangeRandomAttackNum",UnityEngine.Random.Range(7,14));

	}
}
