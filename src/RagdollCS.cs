using UnityEngine;

public class RagdollCS : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Each ragdoll counts one kill as soon as it spawns.
	MissionManager.enemyKillCounter++;
	print("MissionManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
