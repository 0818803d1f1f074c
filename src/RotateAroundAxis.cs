using UnityEngine;

public class RotateAroundAxis : MonoBehaviour
{
	public float x_Axis = 0;
	public float y_Axis = 0;
	public float z_Axis = 0;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each field is degrees per second around its local axis.
		transform.Rotate (x_Axis * Time.deltaTime, y_Axis * Time.deltaTime,z_Axis * Time.deltaTime);
	}
}
