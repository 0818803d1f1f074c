/*
 * Labels the text "Yes, I Agree" while the PlayerPrefs flag is unset or 0, then "OK".
 */
using UnityEngine;
using UnityEngine.UI;
public class privacyPolicyText : MonoBehaviour {

	void OnEnable()
	{
	if(PlayerPrefs.GetInt("frstTimePolicyCheck") == 0)
	{
	GetComponent<Text>().text = "Yes, I Agree";
	PlayerPrefs.SetInt("frstTimePolicyCheck",1);
	}
	
	else
	GetComponent<Text>().text = "OK";
	}
}
