using UnityEngine;

/// <summary>
/// Destroys the target once this object comes within 3 units of it, then removes this check.
/// </summary>
public class DestroyWhenNear : MonoBehaviour {
	public GameObject toBeDestroyed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(gameObject.transform.position, toBeDestroyed.transform.position)<3){
			Destroy(toBeDestroyed);
			// Removing the component stops further distance checks against the destroyed target.
			Destroy(this);
		}
		
	}
}
