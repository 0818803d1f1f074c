/*
 * Drives a prisoner's movement and animation each frame, based on whether any objects tagged
 * EnemyRoot remain. While enemies remain and the lock is intact, it roams random patrol points
 * once FPSInputController.firstFire is set; before that it walks to the first patrol point and
 * plays the afraid clip there. Once no enemies remain, the lock object is shown. When lockGO is
 * gone (destroyed or unset), the static lockBroken flag is set, the door animation plays and the
 * prisoner walks to AfterMissionCompletePoint.
 */
using UnityEngine;
using UnityEngine.AI;
public class PrisonerAI : MonoBehaviour {

public GameObject[] patrolPointsInsidePrison;
private NavMeshAgent myAgent;

public AnimationClip runInside;
public AnimationClip[] afraidAnims;
private bool selectNextPt = true;
private int currentDest;
public  GameObject AfterMissionCompletePoint;
/// <summary>
/// Static, so every PrisonerAI instance shares it, and Start resets it to false.
/// </summary>
public static bool lockBroken;
public GameObject door;
public GameObject lockGO;

	// Use this for initialization
	void Start () {
	
	myAgent = gameObject.GetComponent<NavMeshAgent>();
	// ClampForever holds the door on its last opening frame, because Update replays DoorOpening
	// every frame once lockBroken is set.
	door.GetComponent<Animation>()["DoorOpening"].wrapMode = WrapMode.ClampForever;
	lockBroken = false;
	}
	
	// Update is called once per frame
	void Update () {
	if(GameObject.FindGameObjectsWithTag("EnemyRoot").Length>0)
	{
	
	if(FPSInputController.firstFire && !lockBroken)  //enemy movement inside prison till lock is broken
		{
		  if(selectNextPt) {
					selectNextPt = false;
					// A new random point is picked at most every 5 seconds, and the same index can
					// be picked twice in a row.
					Invoke("selectNextPtTrue",5);
					currentDest = Random.Range(0,patrolPointsInsidePrison.Length);
					myAgent.SetDestination(patrolPointsInsidePrison[currentDest].transform.position);
			}
		 	 
		 	if(Vector3.Distance(transform.position,patrolPointsInsidePrison[currentDest].transform.position)<0.5f)
		 	{
		    
		    idleAnimPlay();
		    
		    }
		    
		    else
		    {
		    runInPrison();
		    }
        
		}
		
		else
		{
			//NOT moving inside the prison, before the lock broken
			myAgent.SetDestination(patrolPointsInsidePrison[0].transform.position);
			if(Vector3.Distance(transform.position,patrolPointsInsidePrison[0].transform.position)<0.5f)
		 	{
		    
		    idleAnimPlay();
		    
		    }
		    else
		    {
		    GetComponent<Animation>().Play("maleWalk",PlayMode.StopAll);
		    }
		
		}
	
	
	
	
	}
	
	
	else
	{
	if(lockGO)
	{
	lockGO.SetActive(true);
	}	
	else
	{
	// The padlock, shown once the enemies are gone, has been shot away.
	lockBroken = true;
	}
	//mission completeeeee  after cleared all enemy instantaneously.
	if(lockBroken)
	{
	
	myAgent.speed = 1.8f;
	GetComponent<Animation>().Play("maleWalk",PlayMode.StopAll);
	myAgent.SetDestination(AfterMissionCompletePoint.transform.position);
	
	
	}
	
	else
	{
	idleAnimPlay();
	}
	
	
	
	}
	
	if(lockBroken)
	{
	door.GetComponent<Animation>().Play("DoorOpening",PlayMode.StopAll);
	}
	
	if (Vector3.Distance(this.gameObject.transform.position,AfterMissionCompletePoint.transform.position) < 0.5f)
	{
	idleAnimPlay();
	}
	
	
	
	
	}//Update Close
	
	void selectNextPtTrue() {
			selectNextPt = true;
		}
		
	void runInPrison()
	{
	GetComponent<Animation>().Play(runInside.name,PlayMode.StopAll);
	}
	
	void idleAnimPlay()
	{
	GetComponent<Animation>().Play(afraidAnims[0].name,PlayMode.StopAll);
	}
}
