using UnityEngine;
using XboxCtrlrInput;

namespace Galrazo.Utility {
/// <summary>
/// Pause menu for the Tutorial scene; both Main Menu and Restart load without touching timeScale.
/// </summary>
public class PauseTutorial : MonoBehaviour
{
    private bool paused;
    public GUISkin guiSkin;
    private Rect MainMenu = new Rect(150, 10, 200, 200);

    // Called when the game starts
    void Start()
    {
        paused = false;
    }

    // Called to update when player wants to pause the game
    void Update()
    {
        if (Input.GetButtonDown("Pause") || XCI.GetButtonDown(XboxButton.Start))
        {
            PauseGame();
        }

        // timeScale is reasserted every frame, so other writers to it are overridden while this
        // component is enabled.
        if (paused == false)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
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

    // Contains function called to create pause menu buttons
    void TheMainMenu(int windowID)
    {
        // timeScale stays 0 here, so GalaxyMap must reset it itself, for example with ResetTime.
        if (GUILayout.Button("Main Menu"))
        {
            Application.LoadLevel("GalaxyMap");
        }

        if (GUILayout.Button("Restart"))
        {
            Application.LoadLevel("Tutorial");
        }

        if (GUILayout.Button("Quit"))
        {
            Application.Quit();
        }
    }
}
}
