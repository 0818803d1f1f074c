/*
 * Switches the scene between a binocular view, shown by this object's camera with an animation and
 * its own sounds, and normal play, by turning groups of scene objects on and off. OnEnable flips
 * the private on flag each time the object is enabled. The first enable hides the gameplay objects
 * and starts the background sound. A later enable restores them and switches this camera off.
 * SkipAnimation brings gameplay back at once from any point and then destroys this object.
 */
using UnityEngine;

public class BinocularCameraScript : MonoBehaviour
{
    public GameObject firstTimeCheckerGO;
    public GameObject player;
    public GameObject canvas;
    public GameObject BinocularCanvas;
    public GameObject EnvSoundsGO1;
    public GameObject EnvSoundsGO2;
    public GameObject AnimBGSound;
    public GameObject typingSoundGO;
    public GameObject GOimpFunctions;
    public GameObject GOplayer;
    public GameObject GOgameController;
    public GameObject GOMaincanvas;
    public GameObject envSoundGO1;
    public GameObject envSoundGO2;
    /// <summary>
    /// Starts true so that the first OnEnable, which negates it before testing, takes the binocular
    /// branch; each later enable alternates.
    /// </summary>
    private bool on = true;

    void Start()
    {
        // Start runs after the first OnEnable, so these resets happen once the view has begun:
        // audio is unpaused and the first-shot flag is cleared.
        AudioListener.pause = false;
        FPSInputController.firstFire = false;
    }

    void OnEnable()
    {
        on = !on;
        if (on == true)
        {
            canvas.SetActive(on);
            player.SetActive(on);
            EnvSoundsGO1.SetActive(on);
            if (EnvSoundsGO2)
            {
                EnvSoundsGO2.SetActive(on);
            }
            // The animation background sound and the typing sound follow the reverse of gameplay,
            // so they get !on, here false.
            AnimBGSound.SetActive(!on);
            typingSoundGO.SetActive(!on);
            GOplayer.SetActive(on);
            GOMaincanvas.SetActive(on);
            GOimpFunctions.SetActive(on);
            GOgameController.SetActive(on);
            if (firstTimeCheckerGO)
            {
                firstTimeCheckerGO.SetActive(on);
            }


            // Hides the binocular overlay through Invoke with no delay rather than by a direct
            // call.
            Invoke("BinocularCanvasOff", 0);

            // Only the camera component is switched off; the object itself stays active.
            gameObject.GetComponent<Camera>().enabled = false;
        }
        else
        {
            canvas.SetActive(on);
            player.SetActive(on);
            EnvSoundsGO1.SetActive(on);
            if (EnvSoundsGO2)
            {
                EnvSoundsGO2.SetActive(on);
            }
            AnimBGSound.SetActive(!on);
            // Keeps this object active (!on is true here) while the gameplay objects go off.
            gameObject.SetActive(!on);
            if (firstTimeCheckerGO)
            {
                firstTimeCheckerGO.SetActive(on);
            }
        }
    }
    // Update initialatrion:
    void Update()
    {
    }

    public void SkipAnimation()
    {
        BinocularCanvas.SetActive(false);
        // Both Animator and Animation are checked, since either may drive the view; disabling them
        // freezes it where it is.
        if (gameObject.GetComponent<Animator>())
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
        if (gameObject.GetComponent<Animation>())
        {
            gameObject.GetComponent<Animation>().enabled = false;
        }

        canvas.SetActive(true);
        player.SetActive(true);
        typingSoundGO.SetActive(false);
        AnimBGSound.SetActive(false);
        GOplayer.SetActive(true);
        GOMaincanvas.SetActive(true);
        GOimpFunctions.SetActive(true);
        GOgameController.SetActive(true);
        // These are separate fields from the EnvSoundsGO1 and EnvSoundsGO2 used by OnEnable, and
        // each is switched on only when assigned.
        if (envSoundGO1)
        {
            envSoundGO1.SetActive(true);
        }
        if (envSoundGO2)
        {
            envSoundGO2.SetActive(true);
        }
        if (firstTimeCheckerGO)
        {
            firstTimeCheckerGO.SetActive(true);
        }
        // Destruction waits 0.2 s, so the object lingers briefly after the gameplay objects are
        // back.
        Destroy(gameObject, 0.2f);
    }

    private void BinocularCanvasOff()
    {
        BinocularCanvas.SetActive(false);
    }
}
