/*
 * Keeps this object alive across scene loads. For the first two PerformThis values, it activates
 * the object when the loaded scene name matches; other values only get DontDestroyOnLoad.
 */
using UnityEngine;

public class ReusableAsset : MonoBehaviour
{
	public PerformThis action;

	public enum PerformThis
	{
		ReusableInLevel1,
		ReusableInLevel2,
		ReusableInLevel3,
		ReusableInLevel4,
		ReusableInLevel5,
		ReusableInLevel6,
		ReusableInLevel7,
		ReusableInLevel8
	}

	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		switch (action) {
			case PerformThis.ReusableInLevel1:
				if (Application.loadedLevelName == "Level1") {
						gameObject.SetActive (true);
				}
			break;

			case PerformThis.ReusableInLevel2:
				if (Application.loadedLevelName == "MEP_Scene_02_Autumn") {
						gameObject.SetActive (true);
				}
			break;
		}
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
