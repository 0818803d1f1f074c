/*
 * Orbits the object around Target's position about world forward, RotationFactor degrees per
 * second.
 */
using UnityEngine;

public class Rotate_TLC : MonoBehaviour
{
	public Transform Target;
	public float RotationFactor = 5f;
	
	void LateUpdate ()
	{
	
		if (Target != null)
		{
			gameObject.transform.RotateAround(Target.position, Vector3.forward, RotationFactor * Time.deltaTime);
		}
	}

}
