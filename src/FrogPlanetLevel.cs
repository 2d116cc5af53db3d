/*
 * Once about two seconds of frame time have accumulated, opens dialog tree 0 of this object's
 * Dialog in the shared Dialog viewer, a single time.
 */
using System;
using Galrazo.EventSystem;
using UnityEngine;
using Random = UnityEngine.Random;

public class FrogPlanetLevel : MonoBehaviour
{
    private float timer;
    private bool firstDial;
    private bool temp = true;
    private bool secondDial;
    private float timeTillTalk;
    private float timeTillTalk2 = 2f;

    void Update()
    {
        if(!firstDial)
        {
            timer += Time.deltaTime;
            if(timer >= timeTillTalk2)
            {
                gameObject.GetComponent<Dialog>().treeToOpen = 0;
                gameObject.GetComponent<Dialog>().hasBeenSeen = false;
                GameManager.Instance.ObjectManager.Get("Dialog").GetComponent<DialogViewer>().OpenDialog(gameObject.GetComponent<Dialog>());
                // Setting firstDial stops the timer and keeps the dialog from reopening on later
                // frames.
                firstDial = true;
            }
        }
    }
}
