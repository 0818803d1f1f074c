/*
 * Moves a freed prisoner out of its cell and then after the player. While the static
 * isFollowPlayer is set and the player has left the cell, a hoMove component carries the prisoner
 * along its path. That movement pauses whenever the player is closer than
 * myMinDistanceFromPlayerinCell. Reaching myLastHoMovePoint marks the prisoner as outside; on the
 * next frame hoMove is disabled and the NavMeshAgent takes over, chasing the player's position
 * every frame. Speed and animation then depend on which of three distance bands the player is in.
 */
using UnityEngine;
using UnityEngine.AI;
public class PrisonerAI_TLC : MonoBehaviour {

NavMeshAgent myAgent;
GameObject FPSplayerGO;
public bool isLockBroken;
public static bool isFollowPlayer;
hoMove myHomove;
public float myMinDistanceFromPlayerinCell;
public GameObject myLastHoMovePoint;
bool IamOutsideCell;
bool isOnceCalled;
bool activateMyNavmesh;
public float cushionDist = 4f;
public AnimationClip idle;
public AnimationClip walk;
public AnimationClip cautiousWalk;
public AnimationClip runAnim;
public float myDistFromPlayerOutCell;
public float myRunSpeed = 4f;
public GameObject playerLegs;
public bool isprint;
/// <summary>
/// Static and initialised to true, so all instances share one value.
/// </summary>
public static bool isPlayerInsideCell = true;
	// Use this for initialization
	void Start () {
	
	myAgent = gameObject.GetComponent<NavMeshAgent>();
	if(VR_nonVRSelector.isVR_Control)
	{
		FPSplayerGO = ControlsSelectionGameplay.Static.Vr_FPSPlayerGO;
	}
	else
	{
	FPSplayerGO = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
	}
	 myHomove = GetComponent<hoMove>();
	 isFollowPlayer = false;
	playerLegs = GameObject.Find("PlayerLegs");
     // Walk and idle each get an independent one-in-two chance of playing at 0.9 speed, which
     // varies timing between prisoners.
     if(Random.Range(0,2)==0)
     {
     
     GetComponent<Animation>()[walk.name].speed = 0.9f;
     
     }
     
      if(Random.Range(0,2)==0)
     {
     
     GetComponent<Animation>()[idle.name].speed = 0.9f;
     
     }
     
     
     
	}
	
	// Update is called once per frame
	void Update () {
	if(isFollowPlayer && !IamOutsideCell)
	{
	if(!isPlayerInsideCell)
	{
	myHomove.enabled = true;
	if(Vector3.Distance(transform.position , FPSplayerGO.transform.position) < myMinDistanceFromPlayerinCell)
		{
		StopHomove();
		}
		
		else if(myHomove.enabled)
		{
		StartHomove();
		}
	
	//making him stand still when it reaches last homove point
	if(Vector3.Distance(this.transform.position , myLastHoMovePoint.transform.position) < 0.2f)
	{
	StopHomove();
	
	
	myHomove.Stop();
	IamOutsideCell = true;
	}
	
	}
	
	else
	{
	
	Invoke("PlayIdleAnim",2f);
	 // Rotation slerps toward the player at rate 6 per second, then is flattened to yaw only so
	 // the prisoner never tilts.
	 transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(FPSplayerGO.transform.position - transform.position), Time.deltaTime * 6);
     transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	
	}
	
	}
	
	else if(IamOutsideCell && !isOnceCalled)
	{
	
	isOnceCalled = true;
	
	StopHomove();
	myHomove.enabled = false;
	activateMyNavmesh = true;
	}
	
	
	if(activateMyNavmesh)
	 
	 {
	 GetComponent<NavMeshAgent>().enabled = true;
		myAgent.destination = FPSplayerGO.transform.position;
			
				// With myDistFromPlayerOutCell 3 and cushionDist 4, the agent stops under 3, runs
				// beyond 7, and walks at 1.5 between 3 and 7.
				if(Vector3.Distance(this.transform.position , FPSplayerGO.transform.position) < myDistFromPlayerOutCell )
				{
				myAgent.speed = 0f;
				
				
				GetComponent<Animation>().CrossFade(idle.name,0.5f,PlayMode.StopAll);
				
				
				}
				
				
				else if(Vector3.Distance(this.transform.position , FPSplayerGO.transform.position) >myDistFromPlayerOutCell + cushionDist)
				{
				myAgent.Resume();
				myAgent.speed = myRunSpeed;
				
				GetComponent<Animation>().CrossFade(runAnim.name,0.5f,PlayMode.StopAll);
				
				
				
				}
				
				else 
				{
				myAgent.Resume();
				myAgent.speed = 1.5f;
				
				GetComponent<Animation>().CrossFade(walk.name,0.5f,PlayMode.StopAll);
				}
				
				
				
      }
      
      
    
	
	
	
	}
	

	void StopHomove()
	{
		myHomove.Pause();
	}

	void StartHomove()
	{
		myHomove.Resume();
	}
	
	void PlayIdleAnim()
	{
	GetComponent<Animation>().CrossFade(idle.name,0.5f,PlayMode.StopAll);
	}
	
	
}
