/*
 * Projectile that takes its damage from the loaded scene's name. On its first collision it hands
 * that damage to the player or a prisoner, then destroys itself.
 */
using UnityEngine;

public class BulletDamage : MonoBehaviour {
	public GameObject metalHitEffect;
	public GameObject woodHitEffect;
	public GameObject snowHitEffect;	
	/// <summary>
	/// Kept for any scene not named in Start; the names there are all different, so at most one
	/// branch overrides it.
	/// </summary>
	public float damageAmount = 10.0f;
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "Level_TLC_1") {
			damageAmount = 40f;
		}
		if (Application.loadedLevelName == "Level_TLC_2") {
			damageAmount = 40f;
		}
		if (Application.loadedLevelName == "Level_TLC_3") {
			damageAmount = 66.66666f;
		}
		if (Application.loadedLevelName == "Level_TLC_4") {
			damageAmount = 100f;
		}
		if (Application.loadedLevelName == "Level_TLC_5") {
			damageAmount = 100f;
		}
		if (Application.loadedLevelName == "Level1_TLC") {
			damageAmount = 66.666664f;
		}
		if (Application.loadedLevelName == "Level2_TLC") {
			damageAmount = 66.666664f;
		}
		if (Application.loadedLevelName == "Level3_TLC") {
			damageAmount = 80f;
		}
		if (Application.loadedLevelName == "Level4_TLC") {
			damageAmount = 170f;
		}
		if (Application.loadedLevelName == "Level5_TLC") {
			damageAmount = 130f;
		}
	}
	void OnCollisionEnter(Collision Other){
		// Targets are matched by exact object name. The player must carry FPSPlayer, while the
		// prisoner is reached through SendMessage, which does nothing if no ApplyDamage receiver
		// exists.
		if (Other.gameObject.name == "FPS Player") {
			Other.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damageAmount);
		}
		if (Other.gameObject.name == "Prisoner") {
			Other.gameObject.SendMessage("ApplyDamage",damageAmount,SendMessageOptions.DontRequireReceiver);
		}
		
		// Runs for every collision, so the bullet is gone after hitting anything, target or not.
		Destroy(gameObject);
	}
	
}
