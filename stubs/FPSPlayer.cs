// Stand-in for the first-person player asset's FPSPlayer: only the members the game calls.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 1000f;	// the health bar's full value
	public bool crosshairEnabled = true;

	// Reached directly (BulletDamage) and by SendMessage("ApplyDamage", 1000).
	// The hit that takes health to 0 or below ends the player's health, once per life.
	public void ApplyDamage(float damage)
	{
		bool wasAlive = hitPoints > 0;
		hitPoints -= damage;
		if (wasAlive && hitPoints <= 0)
		{
			GameController_TLC2.isPlayerHealthEnded = true;
			MissionManager.isPlayerHealthEnded = true;
			GameController_TLC.isPlayerHealthEnded = true;
		}
	}
}
