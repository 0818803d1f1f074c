using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the Level 3 bomb countdown displays (two VR eyes and the non-VR one); Static is the latest instance.
/// </summary>
public class TimeManager : MonoBehaviour {
	public static TimeManager Static;
	public Text Time1_VR, Time2_VR, TimeNonVR;

	void Awake () {
		Static = this;
	}
}
