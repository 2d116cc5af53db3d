using UnityEngine;
using XboxCtrlrInput;

namespace Galrazo.Utility {
/// <summary>
/// Pause menu for the FungiPlanet scene; its behaviour matches PauseFrogPlanet.
/// </summary>
public class PauseFungiPlanet : MonoBehaviour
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
        // timeScale is reset before loading so the galaxy map does not start paused.
        if (GUILayout.Button("Main Menu"))
        {
            Time.timeScale = 1;
            Application.LoadLevel("GalaxyMap");
        }

        // Restart relies on the reloaded scene to set timeScale back to 1, because it is still 0
        // here.
        if (GUILayout.Button("Restart"))
        {
            Application.LoadLevel("FungiPlanet");
        }

        if (GUILayout.Button("Quit"))
        {
            Application.Quit();
        }
    }
}
}
