using UnityEngine;

/// <summary>
/// Counts score up by one per frame for 10 frames and draws it with OnGUI.
/// </summary>
public class deleteme : MonoBehaviour {
	private int counter=0;
	private int plusThisScore;
	public int score;
	// Use this for initialization
	void Start () {
		plusThisScore = 10;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Frame-based, so the count-up speed follows frame rate.
		if(counter<plusThisScore){
			score++;
			counter++;
		}
	}
	void OnGUI(){
		GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.24f,Screen.width*0.3f,Screen.height*0.3f),""+score);

	}
}
