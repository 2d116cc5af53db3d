using UnityEngine;

namespace Galrazo.Utility {
    /// <summary>
    /// Put in every scene loaded from a pause menu, so it does not start with timeScale still 0.
    /// </summary>
    public class ResetTime : MonoBehaviour {

        // Called on start to reset time
        void Start() {
            Time.timeScale = 1;
        }

    }
}
