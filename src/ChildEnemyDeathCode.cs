/*
 * When this object starts, it swaps the linked enemy for a dead-body object at the same position,
 * rotation and scale, and adds a blood effect above it. It can also halt movement through hoMove.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ChildEnemyDeathCode : MonoBehaviour {
	public GameObject enemyToBeDestroyed;
	public GameObject DeadBodyReplacement;
	private Vector3 myScale;
	public bool stopTank;
	public GameObject bloodPrefab;
	private GameObject bloodEffect;
	// Use this for initialization
	void Start () {
		// Scale is copied first. Destroy takes effect at the end of the frame, so the enemy's
		// transform can still be read on the lines that follow.
		myScale = enemyToBeDestroyed.transform.localScale;
		Destroy(enemyToBeDestroyed);
		GameObject go=Instantiate(DeadBodyReplacement,enemyToBeDestroyed.transform.position,enemyToBeDestroyed.transform.rotation);
		go.transform.localScale = myScale;
		// The blood effect is raised 1.5 units above the enemy's position.
		bloodEffect=Instantiate(bloodPrefab,enemyToBeDestroyed.transform.position+new Vector3(0, 1.5f, 0),enemyToBeDestroyed.transform.rotation);
		if(stopTank){
			gameObject.GetComponent<hoMove>().ChangeSpeed(0);
		}
		// Both spawned objects are short-lived: the body goes after 0.1 s and the blood after 0.5
		// s.
		Destroy(go,0.1f);
		Destroy(bloodEffect,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
