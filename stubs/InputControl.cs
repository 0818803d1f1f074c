// Stand-in for the first-person player asset's InputControl: only the members the game calls.
// Its enabled is the player's input switch.
using UnityEngine;

public class InputControl : MonoBehaviour
{
	public static bool PlayWithGamepad, PlayWithTouchControls, PlayWithGyrocontrols;
	public static InputControl Static;
	public Vector2 moveInput;

	void Awake()
	{
		Static = this;
	}
}
