using UnityEngine;

/// <summary>
/// Holds the player's choice of VR or normal (non-VR) controls; false is the normal game.
/// </summary>
public class VR_nonVRSelector : MonoBehaviour {
	public static bool isVR_Control;
}
