using UnityEngine;

/// <summary>
/// Enemy gun. While enabled it shoots a bullet from the muzzle at the player every fireInterval
/// seconds; the bullet's flight is the engine's and BulletDamage handles its hit.
/// </summary>
public class FiringScript : MonoBehaviour {
	public GameObject bullet;
	public Transform muzzle;
	public float fireInterval = 0.5f;
	private float fireTimer;

	void Update () {
		fireTimer += Time.deltaTime;
		if (fireTimer >= fireInterval) {
			fireTimer = 0;
			GameObject target = VR_nonVRSelector.isVR_Control ? ControlsSelectionGameplay.Static.Vr_FPSPlayerGO : ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
			Transform from = muzzle ? muzzle : transform;
			Instantiate (bullet, from.position, Quaternion.LookRotation (target.transform.position - from.position));
		}
	}
}
