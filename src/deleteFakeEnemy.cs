using UnityEngine;

/// <summary>
/// Removes the placeholder enemy before any Start runs in the scene.
/// </summary>
public class deleteFakeEnemy : MonoBehaviour {
	public GameObject myFake;
	// Use this for initialization
	void Awake(){
		Destroy(myFake.gameObject);
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
