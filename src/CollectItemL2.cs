using UnityEngine;

/// <summary>
/// Level 2's key or briefcase: the player walking into its trigger collects the item for the
/// mission controller and removes it from the level.
/// </summary>
public class CollectItemL2 : MonoBehaviour
{
    public enum Item { Key, Briefcase }
    public Item item;

    void OnTriggerEnter(Collider other)
    {
        // Matched by object name, as PlayerInsideCell matches the player.
        if (other.gameObject.name == "FPS Player")
        {
            if (item == Item.Key)
            {
                GameController_TLC2.isKeyCollectedL2 = true;
                GameController_TLC.isKeyCollectedL2 = true;
            }
            else
            {
                GameController_TLC2.isBriefcaseCollectedL2 = true;
                GameController_TLC.isBriefcaseCollectedL2 = true;
            }
            Destroy(gameObject);
        }
    }
}
