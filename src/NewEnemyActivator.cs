/*
 * Once either of the first two watched enemies is gone, this brings in its paired replacement each
 * frame, by enabling its EnemypetrolAI or by activating it, as chosen by SetActiveTrue. Nothing
 * happens unless activationAfterDeath is set.
 */
using UnityEngine;

public class NewEnemyActivator : MonoBehaviour
{
	public bool activationAfterDeath;
	public GameObject[] enemyToBeReplaced;
	public GameObject[] replaceWithEnemy;
	public bool SetActiveTrue;

	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		if (activationAfterDeath && !SetActiveTrue) {
			// Unity's object test is false for destroyed or unassigned entries; both arrays need
			// at least two slots.
			if (!enemyToBeReplaced [0]) {
				if(replaceWithEnemy[0]){
				replaceWithEnemy[0].GetComponent<EnemypetrolAI>().enabled = true;
				}
			}
			if (!enemyToBeReplaced [1]) {
				if(replaceWithEnemy[1]){
				replaceWithEnemy[1].GetComponent<EnemypetrolAI>().enabled = true;
				}
			}
		}else if(activationAfterDeath && SetActiveTrue){
			if (!enemyToBeReplaced [0]) {
				if(replaceWithEnemy[0]){
					replaceWithEnemy[0].SetActive(true);
				}
			}
			if (!enemyToBeReplaced [1]) {
				if(replaceWithEnemy[1]){
					replaceWithEnemy[1].SetActive(true);
				}
			}
		}
	}
}
