/*
 * Opens the Dialog on this object when a collider with a matching tag enters the trigger, and can
 * close it again when that collider leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrazo.EventSystem;

public class DialogTrigger : MonoBehaviour
{
    public List<string> triggerTags;
    public bool closeOnExit = false;
    private DialogViewer viewer;

    void Start()
    {
        viewer = GameManager.Instance.ObjectManager.Get("Dialog").GetComponent<DialogViewer>();
    }

    void OnTriggerEnter(Collider col)
    {
        // An empty tag list accepts every collider. Opening can still be refused by OpenDialog,
        // for example while another dialog is open.
        if (triggerTags.Count == 0 || triggerTags.Contains(col.tag))
        {
            viewer.OpenDialog(GetComponent<Dialog>());
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Leaving the trigger closes the viewer's current dialog, whichever dialog that is.
        if (!closeOnExit)
        {
            return;
        }
        if (triggerTags.Count == 0 || triggerTags.Contains(col.tag))
        {
            viewer.CloseDialog();
        }
    }
}
