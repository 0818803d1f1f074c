/*
 * Picks a random death pose for an Animator and counts the kill outside the five TLC levels. After
 * 4.8 seconds it may drop a pickup, before the 5-second Destroy when willBeDestroyed is set.
 */
using UnityEngine;

public class RandomDeathAnimator : MonoBehaviour {

private Animator myAnimator;
private bool willGeneratePickup;
public GameObject myPickup;
public bool dontGeneratePickup; 
public  bool  willBeDestroyed = true;
	// Use this for initialization
	void Start () {
	
	if(willBeDestroyed)
	{
	Destroy(gameObject,5);
	}
	myAnimator = gameObject.GetComponent<Animator>();
	// Integer Random.Range excludes the upper bound, so AnimState is 8 or 9.
	myAnimator.SetInteger("AnimState",Random.Range(8,10));
	
	// Returns 0 one time in three, so a pickup is planned two times in three.
	if(Random.Range(0,3)==0)
	{
	willGeneratePickup = false;
	}
	else
	{
	willGeneratePickup = true;
	}
	
	if(Application.loadedLevelName== "Level1_TLC" || Application.loadedLevelName=="Level2_TLC" || Application.loadedLevelName== "Level3_TLC" || Application.loadedLevelName== "Level4_TLC" || Application.loadedLevelName== "Level5_TLC")
	{
	print("GameController_TLC2");
	}
	else
	{
	MissionManager.enemyKillCounter++;
	print("MissionManager");
	}
	
	Invoke("GeneratePickUp",4.8f);
	
	
	}
	
	void GeneratePickUp()
	{
	if(willGeneratePickup && myPickup && !dontGeneratePickup)
	{
	Instantiate(myPickup,transform.position + new Vector3(0,0.2f,0),Quaternion.identity);
	}
	}
}
