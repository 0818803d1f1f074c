using UnityEngine;

/// <summary>
/// The selected level; 1 is the first.
/// </summary>
public class SelectionLevel : MonoBehaviour {
	public static int imageCount;
}
