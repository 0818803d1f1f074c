// Stand-in for the first-person player asset's FPSInputController: only the members the game calls.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
	public static bool firstFire;	// set when the player first fires (PrisonerAI, DecreaseMySound wait for it)

	void Update()
	{
		if (Input.GetButtonDown("Fire1"))
			firstFire = true;
	}
}
