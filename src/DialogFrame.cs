using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of a dialog tree. Its type picks whether the dialog panel or the interact panel shows
/// it.
/// </summary>
[System.Serializable]
public class DialogFrame
{
    public enum Type
    {
        Dialog,
        Interact
    }

    public bool maximized = false;
    public bool isDirty = true;
    public int id = -1;
    public Type type = Type.Dialog;
    public string title = "";
    public string text = "";
    public int fontSize = 24;
    public Texture texture = null;
    public Material material = null;
    public List<DialogButton> buttons = new List<DialogButton>();

    /// <summary>
    /// Sets the type of the frame. The frame must be marked dirty in order for correct serialization.
    /// </summary>
    /// <param name="type">Type.</param>
    public void setType(Type type)
    {
        // Only a real change of type marks the frame dirty. Setting the same type leaves isDirty
        // as it is.
        if (this.type != type)
        {
            isDirty = true;
            this.type = type;
        }
    }
}
