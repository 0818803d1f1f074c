using UnityEngine;

/// <summary>
/// On each mission place of the level map. Selecting it sets the level number; it loads nothing.
/// </summary>
public class LevelPlanesFuncs : MonoBehaviour {
	public string clickedObjName;

	public void AutoSelectionOfMission () {
		// The place's index in openPlaces gives its mission, numbered from 1.
		SelectionLevel.imageCount = System.Array.IndexOf (MissionActivator.Static.openPlaces, gameObject) + 1;
	}
}
