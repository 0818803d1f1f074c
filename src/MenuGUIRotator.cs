/*
 * Spins Target, when set, about its z-axis at a frame-rate-independent speed.
 */
using UnityEngine;

public class MenuGUIRotator : MonoBehaviour {

	public Transform Target;
	public float RotationFactor = 5;

	void LateUpdate() {
		if (Target != null)
			Target.Rotate(0,0, RotationFactor * Time.deltaTime * 25);
	}
}
