using UnityEngine;
using XboxCtrlrInput;

namespace Galrazo.Utility {
    /// <summary>
    /// Toggles the pause menu for the FrogPlanet scene; pausing sets Time.timeScale to 0.
    /// </summary>
    public class PauseFrogPlanet : MonoBehaviour
    {
        private bool paused;
        public GUISkin guiSkin;
        private Rect MainMenu = new Rect(150, 10, 200, 200);


        // Used for initialization
        void Start()
        {
            paused = false;
        }

        // Used to update when player wants to pause the game
        void Update()
        {
            if (Input.GetButtonDown("Pause") || XCI.GetButtonDown(XboxButton.Start))
            {
                PauseGame();
            }

            // timeScale is written every frame, so whichever script writes it last in a frame
            // wins.
            if (paused == false)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
                // Cancel or Back unpauses only while paused. Pause or Start toggles in both
                // states.
                if (Input.GetButtonDown("Cancel") || XCI.GetButtonDown(XboxButton.Back))
                {
                    PauseGame();
                }
            }

        }

        // Used to pause and resume the game
        void PauseGame()
        {
            if (paused == false)
            {
                paused = true;
            }
            else if (paused == true)
            {
                paused = false;
            }
        }

        // Used to create the menu buttons in the game
        void OnGUI()
        {
            if (paused == true)
            {
                GUI.Window(0, MainMenu, TheMainMenu, "Pause Menu");
            }
        }

        // WindowID is needed to identify which window this is

        // Used for pause menu buttons
        void TheMainMenu(int windowID)
        {
            if (GUILayout.Button("Main Menu"))
            {
                // timeScale must be restored before loading, or the next scene starts frozen.
                Time.timeScale = 1;
                Application.LoadLevel("GalaxyMap");
            }

            // Restart loads the level without resetting timeScale; a ResetTime component in the
            // loaded scene sets it back to 1.
            if (GUILayout.Button("Restart"))
            {
                Application.LoadLevel("FrogPlanet");
            }

            if (GUILayout.Button("Quit"))
            {
                Application.Quit();
            }
        }
    }
}
