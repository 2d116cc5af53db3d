/*
 * Describes one choice in a dialog frame: the label, the controller button that selects it, the
 * frame to go to, and an optional coroutine to start.
 */
using UnityEngine;

[System.Serializable]
public class DialogButton
{
    public enum Button
    {
        None,
        A,
        B,
        X,
        Y
    }

    public bool maximized = false;
    public string text;
    public Button button = Button.A;
    public int gotoOnClick = -1;
    public MonoBehaviour script = null;
    public string functionOnClick = "";
}
