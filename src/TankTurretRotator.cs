/*
 * Each frame, turns the turret toward the object named "Player" and, three seconds after the first
 * frame, spawns one rocket at the launch point.
 */
using UnityEngine;

public class TankTurretRotator : MonoBehaviour
{
	GameObject target;
	public GameObject myTurret;
	Vector3 deleteme;
	public GameObject rocketPrefab;
	public Transform rocketInsPoint;
	bool oneRocketFire;
	// Use this for initialization
	void Start ()
	{
		oneRocketFire=false;
		if(GameObject.Find("Player")){
		target=GameObject.Find("Player");
			
		}
		targetRot = target.transform.rotation;
		
		
	}
	Quaternion targetRot;
	Vector3 direction;
	public GameObject tempPointer;
	bool rocketFired;
	// Update is called once per frame
			void Update ()
	{
	

		tempPointer.transform.LookAt(target.transform.position);
		// Each frame closes a tenth of the remaining angle, so turning eases in and depends on
		// frame rate.
		myTurret.transform.rotation = Quaternion.Lerp(myTurret.transform.rotation,tempPointer.transform.rotation,.1f);
	
		Invoke("FireOneRocket", 3.0f);
		
		
	}

	void FireOneRocket(){
// Invoke is queued every frame, but this flag limits spawning to one rocket.
if(!oneRocketFire)
		{
			Instantiate(rocketPrefab, rocketInsPoint.position,rocketInsPoint.rotation);
			oneRocketFire=true;
			
		}
		}

}
