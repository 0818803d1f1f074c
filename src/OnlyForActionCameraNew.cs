using UnityEngine;

public class OnlyForActionCameraNew : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the listener in step with this camera every frame, so audio is only heard through
        // it while it renders.
        if (GetComponent<Camera>().enabled==false)
        {
            GetComponent<AudioListener>().enabled = false;
        }
        else
        {
            GetComponent<AudioListener>().enabled = true;
        }
    }
}
