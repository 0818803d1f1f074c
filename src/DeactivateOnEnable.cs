/*
 * Hides its object a set time after each enable, clearing StoreController's cash and health
 * counter flags just before.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeactivateOnEnable : MonoBehaviour
{

    public float DeactivationDelayTime = 3.0f;
    
    void OnEnable()
    {
        Invoke("DeactivateMe", DeactivationDelayTime);
    }
    
    void DeactivateMe()
    {
        StoreController.cashCounterBool = false;
        StoreController.healthCounterBool = false;

        this.gameObject.SetActive(false);
    }

}
