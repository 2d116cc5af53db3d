/*
 * Shows one Dialog at a time on either the dialog panel or the interact panel and steps through
 * its frames. OpenDialog picks the tree and its starting frame, opens the panel for that frame's
 * type, and SwitchDialog fills it in. Each frame, Update waits until the text has finished
 * scrolling, matches controller presses against the frame's buttons, and passes the chosen index
 * to ChangeButtonPressed. That method may start a coroutine and then moves to the next frame, or
 * closes everything when the target is -1. The fields dialog, treeId, frameId and openFrame are
 * shared by all of these steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Galrazo.EventSystem;
using XboxCtrlrInput;

public class DialogViewer : MonoBehaviour
{
    public GameObject dialogPanel;
    public RawImage image;
    public TextScroll textBox;
    public Text button;
    public GameObject interactPanel;
    public RawImage interactImage;
    public TextScroll interactText;

    /// <summary>
    /// A non-null dialog means one is open. Update and SwitchDialog do nothing while it is null,
    /// and OpenDialog refuses a second dialog while it is set.
    /// </summary>
    private Dialog dialog;
    /// <summary>
    /// Position indexes into dialog.trees and into that tree's frames list. frameId becomes -1 when
    /// a button closes the dialog.
    /// </summary>
    private int treeId = -1;
    private int frameId = -1;
    /// <summary>
    /// The panel type opened last. It chooses which panel to close, and SwitchDialog uses it to
    /// decide whether a type change needs a fresh Open.
    /// </summary>
    private DialogFrame.Type openFrame;
    private bool build;

    /// <summary>
    /// Opens and initializes the specified dialog. This also reports the modal status of the game.
    /// </summary>
    /// <param name="dialog">Dialog.</param>
    public void OpenDialog(Dialog dialog)
    {
        // A second dialog is ignored rather than queued, so callers that want to replace one must
        // call CloseDialog first.
        if (this.dialog != null)
        {
            return;
        }

        // hasBeenSeen is set only when a button ends the dialog, so a showOnce dialog closed by
        // CloseDialog can still open again.
        if (dialog.hasBeenSeen && dialog.showOnce)
        {
            return;
        }

        // Input is switched off only on request, but both ways of closing switch it back on
        // unconditionally.
        if (dialog.disableInput)
        {
            GameManager.Instance.InputManager.SetActive(false);
        }

        build = GameManager.Instance.InputManager.CanBuild();
        this.dialog = dialog;
        treeId = dialog.treeToOpen;
        // treeToOpen is used as a list position, not matched against DialogTree.id.
        frameId = dialog.trees[dialog.treeToOpen].startingFrameId;
        // openFrame is recorded before SwitchDialog, so its openFrame != type check does not open
        // the same panel a second time.
        if (dialog.trees[treeId].frames[frameId].type == DialogFrame.Type.Dialog)
        {
            openFrame = DialogFrame.Type.Dialog;
            dialogPanel.GetComponent<PanelEase>().Open();
        }
        if (dialog.trees[treeId].frames[frameId].type == DialogFrame.Type.Interact)
        {
            openFrame = DialogFrame.Type.Interact;
            interactPanel.GetComponent<PanelEase>().Open();
        }
        SwitchDialog();
    }

    /// <summary>
    /// Closes whichever panel openFrame names. It leaves hasBeenSeen and frameId unchanged.
    /// </summary>
    public void CloseDialog()
    {
        GameManager.Instance.InputManager.SetActive(true);
        if (openFrame == DialogFrame.Type.Dialog)
        {
            dialogPanel.GetComponent<PanelEase>().Close();
        }
        if (openFrame == DialogFrame.Type.Interact)
        {
            interactPanel.GetComponent<PanelEase>().Close();
        }
        dialog = null;
    }

    void Update()
    {
        if (dialog == null)
        {
            return;
        }
        // Button presses count only once the text scroll is complete. Before that, an A press just
        // finishes the scroll, so the same press cannot also select a button.
        DialogFrame.Type type = dialog.trees[treeId].frames[frameId].type;

        if (IsTextScrollComplete(type))
        {
            // Buttons are checked in list order, and the first one whose controller button went
            // down this frame wins. For example, with buttons [B, A], pressing A selects index 1.
            // The break stops the loop because ChangeButtonPressed may change the frame or clear
            // dialog.
            for (int i = 0; i < dialog.trees[treeId].frames[frameId].buttons.Count; ++i)
            {
                DialogButton.Button button = dialog.trees[treeId].frames[frameId].buttons[i].button;
                if (button == DialogButton.Button.A && XCI.GetButtonDown(XboxCtrlrInput.XboxButton.A))
                {
                    ChangeButtonPressed(i);
                    break;
                }
                if (button == DialogButton.Button.B && XCI.GetButtonDown(XboxCtrlrInput.XboxButton.B))
                {
                    ChangeButtonPressed(i);
                    break;
                }
                if (button == DialogButton.Button.X && XCI.GetButtonDown(XboxCtrlrInput.XboxButton.X))
                {
                    ChangeButtonPressed(i);
                    break;
                }
                if (button == DialogButton.Button.Y && XCI.GetButtonDown(XboxCtrlrInput.XboxButton.Y))
                {
                    ChangeButtonPressed(i);
                    break;
                }
            }
        }
        // Else complete the text scroll
        else if (XCI.GetButtonDown(XboxCtrlrInput.XboxButton.A))
        {
            if (type == DialogFrame.Type.Dialog)
            {
                textBox.Complete();
            }
            if (type == DialogFrame.Type.Interact)
            {
                interactText.Complete();
            }
        }
    }

    void Start()
    {
        dialogPanel.SetActive(false);
        interactPanel.SetActive(false);
    }

    /// <summary>
    /// Any type other than the two known ones counts as never complete, so its buttons can never be
    /// pressed.
    /// </summary>
    private bool IsTextScrollComplete(DialogFrame.Type type)
    {
        if (type == DialogFrame.Type.Dialog)
        {
            return textBox.IsComplete();
        }
        else if (type == DialogFrame.Type.Interact)
        {
            return interactText.IsComplete();
        }
        return false;
    }

    /// <summary>
    /// Both panels are hidden, then only the one for the current frame's type is shown again. The
    /// PanelEase Open call is made only when the type differs from openFrame.
    /// </summary>
    private void SwitchDialog()
    {
        if (dialog == null)
        {
            return;
        }

        dialogPanel.SetActive(false);
        interactPanel.SetActive(false);
        DialogFrame.Type type = dialog.trees[treeId].frames[frameId].type;
        string title = dialog.trees[treeId].frames[frameId].title;
        string text = dialog.trees[treeId].frames[frameId].text;
        List<DialogButton> buttons = dialog.trees[treeId].frames[frameId].buttons;

        if (type == DialogFrame.Type.Dialog)
        {
            if (openFrame != type)
            {
                dialogPanel.GetComponent<PanelEase>().Open();
            }
            openFrame = DialogFrame.Type.Dialog;
            // A Dialog-type frame needs at least one button, because the first button's label goes
            // into the single button text. Interact frames show no button label and set no
            // material.
            DialogButton button = dialog.trees[treeId].frames[frameId].buttons[0];
            textBox.SetText(text, dialog.trees[treeId].frames[frameId].fontSize);
            this.button.text = button.text;
            image.texture = dialog.trees[treeId].frames[frameId].texture;
            image.material = dialog.trees[treeId].frames[frameId].material;
            dialogPanel.SetActive(true);
        }
        if (type == DialogFrame.Type.Interact)
        {
            if (openFrame != type)
            {
                interactPanel.GetComponent<PanelEase>().Open();
            }
            openFrame = DialogFrame.Type.Interact;
            interactText.SetText(text, dialog.trees[treeId].frames[frameId].fontSize);
            interactImage.texture = dialog.trees[treeId].frames[frameId].texture;
            interactPanel.SetActive(true);
        }
    }

    /// <summary>
    /// id indexes the current frame's buttons. The script and function name are read before frameId
    /// changes, because afterwards the same lookup would reach the next frame. For example, a
    /// button with gotoOnClick 3 moves to frame 3 of the same tree, and SwitchDialog redraws it.
    /// </summary>
    public void ChangeButtonPressed(int id)
    {
        // -1 is dialog is closed
        if (frameId < 0)
        {
            return;
        }
        MonoBehaviour script = null;
        string function = "";
        // Check if the function should be ran
        if (dialog.trees[treeId].frames[frameId].buttons[id].script != null)
        {
            script = dialog.trees[treeId].frames[frameId].buttons[id].script;
            function = dialog.trees[treeId].frames[frameId].buttons[id].functionOnClick;     
        }
        // gotoOnClick is a frame index within the current tree, and -1 ends the dialog.
        frameId = dialog.trees[treeId].frames[frameId].buttons[id].gotoOnClick;
        if (frameId == -1)
        {
            // Ending here marks the dialog as seen, unlike CloseDialog. After dialog is set to
            // null, the SwitchDialog call below returns at once.
            GameManager.Instance.InputManager.SetActive(true);
            if (openFrame == DialogFrame.Type.Dialog)
            {
                dialogPanel.GetComponent<PanelEase>().Close();
            }
            if (openFrame == DialogFrame.Type.Interact)
            {
                interactPanel.GetComponent<PanelEase>().Close();
            }
            dialog.hasBeenSeen = true;
            dialog = null;
        }
        // The coroutine is started by name on the given script, even when this button has just
        // closed the dialog.
        if (script != null)
        {
            // Run the function on the script that was designated in the dialog system!
            script.StartCoroutine(function);
        }
        SwitchDialog();
    }
}
