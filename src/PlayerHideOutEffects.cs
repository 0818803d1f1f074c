/*
 * Spawns the first effect prefab at a random entry of effectPositions, at intervals drawn between
 * minTimeInterval and maxTimeInterval seconds. Each spawn reschedules the next, and once the game
 * is paused, over or complete, the chain stops for good.
 */
using UnityEngine;

public class PlayerHideOutEffects : MonoBehaviour 
{
	public GameObject[] AllEffects;
	public GameObject[] effectPositions;

	public float minTimeInterval , maxTimeInterval;
	// Use this for initialization
	void Start () 
	{
		Invoke ("EffectProduction", Random.Range (minTimeInterval, maxTimeInterval));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void EffectProduction()
	{
		if (!GameController.isPause && !GameController.isGameOver && !GameController.isMissionComplete) 
		{
			// The position comes from a random entry, but the rotation is always taken from
			// effectPositions[0].
			Instantiate (AllEffects [0], effectPositions[Random.Range(0,effectPositions.Length)].transform.position, effectPositions [0].transform.rotation);
			Invoke ("EffectProduction", Random.Range (minTimeInterval, maxTimeInterval));
		}
	}
}
