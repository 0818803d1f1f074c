// Stand-in for the VR kit's VRInputModule: a Behaviour on the EventSystem beside the two standard
// input modules; the game only switches its enabled.
using UnityEngine;

public class VRInputModule : MonoBehaviour
{
}
