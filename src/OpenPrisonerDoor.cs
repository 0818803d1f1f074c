/*
 * Opens a prisoner cell and plays a typed conversation. Once the lock object is destroyed, Update
 * starts the door animator, makes prisoners follow the player and turns on the entrance trigger.
 * Only the first time, it also hides the objective arrow and shows the conversation box. TypeText
 * writes each message letter by letter and CallAgain chains the next one; after the last message,
 * SkipTypingText closes the box and GivePlayerControl brings the arrow back. The box is also
 * hidden whenever the player's health has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OpenPrisonerDoor : MonoBehaviour
{
    public GameObject myLock;
    Animator myAnimator;
    public GameObject entranceTriggerCube;

    bool isStopPlayer;
    GameObject PlayerGO;
    public GameObject joystickGO;
    public GameObject arrowHeadGO;

    public string textAdded;
    public Text AllTextRefugee, AllTextCommando;
    public string message;
    public string[] allMessages;
    public GameObject TypingSoundGO;
    public int currentMsg;
    public float letterPause;

    public GameObject refugeePic, commandoPic;

    public GameObject convoBox;
    public GameObject distanceText;

    public float stopTimerTyperMsgEnd = 2f;

    /// <summary>
    /// The flag is static, so it survives scene loads. Start resets it to false before the lock can
    /// open.
    /// </summary>
    public static bool RefugeesFree;

    // Use this for initialization
    void Start()
    {
        myAnimator = gameObject.GetComponent<Animator>();

        if (VR_nonVRSelector.isVR_Control)
        {
            PlayerGO = ControlsSelectionGameplay.Static.Vr_FPSPlayerGO;
            arrowHeadGO = ControlsSelectionGameplay.Static.vrArrowHead;
        }
        else
        {
            PlayerGO = ControlsSelectionGameplay.Static.non_vr_FPSPlayerGO;
            arrowHeadGO = ControlsSelectionGameplay.Static.non_vr_ArrowHead;
        }

        // allMessages must have an entry at index currentMsg, and that entry is the first message
        // typed.
        message = allMessages[currentMsg];

        RefugeesFree = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed lock compares as null through Unity's object equality, so this block runs on
        // the frame the lock is destroyed and on every frame after it.
        if (!myLock)
        {
            myAnimator.enabled = true;
            PrisonerAI_TLC.isFollowPlayer = true;

            // This call is scheduled again on every frame the lock is gone.
            Invoke("TurnOnEntranceTrigger", 1f);
            // isStopPlayer limits the conversation start and the RefugeesFree flag to the first
            // such frame.
            if (!isStopPlayer)
            {
                isStopPlayer = true;
                Invoke("GetPlayerControl", 0f);
                RefugeesFree = true;
            }
        }


        // The scene name decides which controller's static health flag is checked to hide the box.
        if (Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName == "Level2_TLC" || Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
        {
            if (GameController_TLC2.isPlayerHealthEnded)
            {
                convoBox.SetActive(false);
                print("GameController_TLC2");
            }
        }
        else
        {
            if (MissionManager.isPlayerHealthEnded)
            {
                convoBox.SetActive(false);
                print("MissionManager");
            }
        }
    }

    void isPlayerInsideCellTrue()
    {
        PrisonerAI_TLC.isPlayerInsideCell = false;
        // This destroys only this component, not the door's GameObject.
        Destroy(this);
    }

    void TurnOnEntranceTrigger()
    {
        entranceTriggerCube.SetActive(true);
    }

    void GetPlayerControl()
    {
        print("git control");
        arrowHeadGO.SetActive(false);
        distanceText.SetActive(false);

        convoBox.SetActive(true);
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            print("currentMsg: " + currentMsg);
            // The typing sound is turned on only when the SoundOn pref reads "True".
            // SkipTypingText turns it off.
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                TypingSoundGO.SetActive(true);
            }

            textAdded += letter;


            // The index parity picks the speaker, and the other panel is blanked. For example,
            // with messages 0, 1 and 2, the refugee panel shows 0 and 2 and the commando panel
            // shows 1.
            if (currentMsg % 2 == 0)
            {
                AllTextCommando.text = string.Empty;
                AllTextRefugee.text = textAdded;

            }
            else
            {
                AllTextRefugee.text = string.Empty;
                AllTextCommando.text = textAdded;
            }


            // textAdded equals the full message only after its last letter. If a next message
            // exists, it is loaded into message, and CallAgain starts it stopTimerTyperMsgEnd
            // seconds later (2 s by default).
            if (textAdded == allMessages[currentMsg] && currentMsg + 1 < allMessages.Length)
            {
                message = allMessages[currentMsg + 1];
                Invoke("CallAgain", stopTimerTyperMsgEnd);
            }

            // While the last message is being typed, the close is scheduled for 5 s after the
            // normal pause, which is 7 s with the default.
            if (currentMsg == allMessages.Length - 1)
            {
                Invoke("SkipTypingText", stopTimerTyperMsgEnd + 5f);
            }

            yield return new WaitForSeconds(letterPause);
        }
    }

    void CallAgain()
    {
        // The typed text is cleared before the index moves, so the next message starts empty in
        // its own panel; message already holds that next entry.
        textAdded = string.Empty;
        currentMsg++;
        StartCoroutine(TypeText());
    }

    public void SkipTypingText()
    {
        convoBox.SetActive(false);
        TypingSoundGO.SetActive(false);
        GivePlayerControl();
    }

    /// <summary>
    /// The objective arrow and distance text come back only if the player is still alive and the
    /// mission is not cleared.
    /// </summary>
    public void GivePlayerControl()
    {
        // This is the same five-scene test as in Update.
        if (Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName == "Level2_TLC" || Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
        {
            if (!GameController_TLC2.isPlayerHealthEnded && !GameController_TLC2.isMCleared)
            {
                print("GameController_TLC2");
                arrowHeadGO.SetActive(true);
                distanceText.SetActive(true);
            }
        }
        else
        {
            if (!MissionManager.isPlayerHealthEnded && !MissionManager.isMCleared)
            {
                print("MissionManager");
                arrowHeadGO.SetActive(true);
                distanceText.SetActive(true);
            }
        }

    }
}
