/*
 * Drives the tutorial scene: Start puts it in a reduced state, turning off player shadows, the
 * sun's orbit script, player animation input, the input manager and building, at quality level 6.
 * Begin restores shadows, orbit and input at level 7, keeps building off, switches the camera to
 * third person on the player and hides the menu. The timer methods open this object's Dialog
 * through the Dialog viewer after a delay, and EnableTakeoff resets the Smaller Ship's dialog to
 * tree 1.
 */
using Galrazo.Controllers;
using Galrazo.EventSystem;
using UnityEngine;

public class Tutorial : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        GameObject.Find("Player").transform.Find("Root_JNT").renderer.receiveShadows = false;
        GameManager.Instance.InputManager.CanBuild(false);
        GameObject camera = GameManager.Instance.ObjectManager.Get("Camera");
        CameraController camCon = camera.GetComponent<CameraController>();

        QualitySettings.SetQualityLevel(6);
        ((GameObject.Find("SunPrefab - Mobile").GetComponent("FX_Planet_Orbit")) as MonoBehaviour).enabled = false;

        GameManager.Instance.ObjectManager.Get("Player").GetComponent<PlayerAnimationController>().inputEnabled = false;

        GameManager.Instance.InputManager.SetActive(false);
    }

	public void Begin()
    {

        ((GameObject.Find("SunPrefab - Mobile").GetComponent("FX_Planet_Orbit")) as MonoBehaviour).enabled = true;
        GameObject.Find("Player").transform.Find("Root_JNT").renderer.receiveShadows = true;
        QualitySettings.SetQualityLevel(7);
        GameManager.Instance.InputManager.SetActive(true);
        GameManager.Instance.InputManager.CanBuild(false);
        GameObject.Find("Camera").GetComponent<CameraController>().ChangeView(CameraView.THIRD_PERSON, GameObject.Find("Player"));
        GameObject.Find("Menu").SetActive(false);
    }

    /// <summary>
    /// Shared by both countdowns: TriggerTimer does not reset it, so once it has passed 7 a later
    /// TriggerTimer opens the dialog on the next frame, and with both flags set it gains two
    /// deltaTimes per frame.
    /// </summary>
    float timer = 0;
    bool trigger = false, trigger2 = false;
    bool temp = true;
    float timeTillTalk = 7f, timeTillTalk2 = 2f;
    public void TriggerTimer()
    {
        trigger = true;

    }

    public void TriggerTimers()
    {
        timer = 0;
        trigger2 = true;
    }

    void Update()
    {
        if (trigger)
        {
            timer += Time.deltaTime;
            if (timer >= timeTillTalk)
            {
                GameManager.Instance.ObjectManager.Get("Dialog").GetComponent<DialogViewer>().OpenDialog(gameObject.GetComponent<Dialog>());
                trigger = false;
            }

        }
        if (trigger2)
        {
            timer += Time.deltaTime;
            if (timer >= timeTillTalk2)
            {
                // Setting tree 1 and clearing hasBeenSeen before OpenDialog changes what the
                // Dialog opens; EnableTakeoff does the same for the Smaller Ship.
                gameObject.GetComponent<Dialog>().treeToOpen = 1;
                gameObject.GetComponent<Dialog>().hasBeenSeen = false;
                GameManager.Instance.ObjectManager.Get("Dialog").GetComponent<DialogViewer>().OpenDialog(gameObject.GetComponent<Dialog>());
                trigger2 = false;
            }

        }
    }

    public void EnableTakeoff()
    {
        GameObject.Find("Smaller Ship").GetComponent<Dialog>().treeToOpen = 1;
        GameObject.Find("Smaller Ship").GetComponent<Dialog>().hasBeenSeen = false;
        GameObject.Find("Smaller Ship").GetComponent<Dialog>().disableInput = false;
    }

}
