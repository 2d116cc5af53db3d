// Stand-in for the FX_Planet_Orbit effect script of the sun prefab (an outside effects package), written for
// this project's stand-in engine: a blank placeholder that the Tutorial finds by name and disables/enables.
using UnityEngine;

public class FX_Planet_Orbit : MonoBehaviour
{
}
