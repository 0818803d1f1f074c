using UnityEngine;

/// <summary>
/// Whether the player's gun is zoomed in.
/// </summary>
public class Gun : MonoBehaviour {
	public static bool gunIsZoomed;
}
