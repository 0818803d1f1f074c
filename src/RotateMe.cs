using UnityEngine;

public class RotateMe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Moving along local X while turning around Z traces a circle about 3 units per second along
	// its edge.
	transform.Translate(Time.deltaTime * 3, 0, 0);
        transform.Rotate(0, 0, Time.deltaTime * 25 );
	}
}
