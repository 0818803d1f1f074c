using UnityEngine;

public class RotateAround : MonoBehaviour {
public Vector3 rotationAxisSpeeds;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Each component of rotationAxisSpeeds is degrees per second around that axis.
	transform.Rotate(rotationAxisSpeeds * Time.deltaTime);
	}
}
