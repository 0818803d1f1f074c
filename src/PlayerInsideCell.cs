/*
 * Sets the prisoner AI's shared isPlayerInsideCell flag while a collider named exactly "FPS
 * Player" is inside this trigger, and clears it when that collider leaves.
 */
using UnityEngine;

public class PlayerInsideCell : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "FPS Player")
        {
            PrisonerAI_TLC.isPlayerInsideCell = true;
        }
        print("OntriggerEnter");
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "FPS Player")
        {
            PrisonerAI_TLC.isPlayerInsideCell = false;
        }
    }
}
