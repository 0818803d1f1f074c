using UnityEngine;

public class RocketHitDetection : MonoBehaviour {

	// Use this for initialization
	
	Transform  target;
	GameObject OnScreenBloodEffectTankGO;
	 public GameObject explosionPrefab;
	 public AudioClip explosionSound;
	void Awake()
	{
	// Needs an object named Player in the scene when the rocket spawns, or this throws.
	target = GameObject.Find("Player").transform;
	
	OnScreenBloodEffectTankGO = GameObject.Find("OnScreenBloodEffectTank");
	
	}
	void Start () {
	
	// A missed rocket is removed after five seconds.
	Destroy(gameObject,5);
	}
	
	// Update is called once per frame
	void Update () {
	if(Vector3.Distance(  gameObject.transform.position,target.position  ) < 1f)
	{
	print("i have hit player");
	}
	
	}
	
	
	void OnCollisionEnter(Collision other)
	{
	
	print(other.gameObject.name);
	
	
	// Every collision spawns an explosion at the first contact point, whatever was hit.
	Instantiate(explosionPrefab,other.contacts[0].point,Quaternion.identity);
	
	if(other.gameObject.tag == "Player")
	{
	print("i have hit player");
	OnScreenBloodEffectTankGO.GetComponent<OnscreenBlood>().enabled = true;
	OnScreenBloodEffectTankGO.GetComponent<OnscreenBlood>().tankHit();
	
	
	
	}
	
	// Whatever was hit, the rocket goes; the short delay lets the hit effects start first.
	Destroy(gameObject,0.3f);
	}
}
