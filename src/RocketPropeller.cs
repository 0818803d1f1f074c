using UnityEngine;

public class RocketPropeller : MonoBehaviour {

	// Use this for initialization
	
	Transform targetPlayer;
	void Start () {
	targetPlayer = GameObject.Find("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	transform.LookAt(targetPlayer);
	// Homing: moves 30 units per second straight at the player's current position.
	transform.position = Vector3.MoveTowards(transform.position,targetPlayer.position,Time.deltaTime * 30);
	}
}
