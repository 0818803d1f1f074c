using UnityEngine;

/// <summary>
/// The objective arrow with its distance texts; Static is the latest instance.
/// </summary>
public class ArrowHead : MonoBehaviour {
	public static ArrowHead Static;
	public GameObject distanceText, distanceText2;

	void Awake () {
		Static = this;
	}
}
