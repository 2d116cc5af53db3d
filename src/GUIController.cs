/*
 * Highlights whichever of four ability icons is selected and fades the rest to gray. On Start it
 * collects the Image components under abilitiesBar and matches them by GameObject name. The "Down"
 * icon starts as the selection. Each public setter hands a different icon to UpdateGUI, which
 * moves the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIController : MonoBehaviour {

    public GameObject abilitiesBar;
    Component[] images;

    Color faded;
    Color original;
    Image down;
    Image left;
    Image right;
    Image up;

    Image selectedIcon;

    void Start()
    {
        faded = Color.gray;
        original = Color.white;
        InitializeAbilityGUI();
    }

    void InitializeAbilityGUI()
    {
        // Names are matched exactly, and Images with other names are ignored. Down's color is left
        // untouched while the other three are set to faded.
        images = abilitiesBar.GetComponentsInChildren<Image>();
        foreach(Image img in images)
        {
            switch(img.name)
            {
                case "Down":
                    down = img;
                    selectedIcon = down;
                    break;
                case "Left":
                    left = img;
                    left.color = faded;
                    break;
                case "Right":
                    right = img;
                    right.color = faded;
                    break;
                case "Up":
                    up = img;
                    up.color = faded;
                    break;
            }
        }
    }

    public void SetAbilityDown()
    {
        // Reselecting the current icon does nothing.
        if (selectedIcon != down)
        {
            UpdateGUI(down);
        }
    }
    public void SetAbilityRight()
    {
        if (selectedIcon != right)
        {
            UpdateGUI(right);
        }
    }
    public void SetAbilityLeft()
    {
        if (selectedIcon != left)
        {
            UpdateGUI(left);
        }
    }
    public void SetAbilityUp()
    {
        if (selectedIcon != up)
        {
            UpdateGUI(up);
        }
    }

    /// <summary>
    /// selectedIcon must already be set, which needs a child named "Down" to have been found. The
    /// old icon is faded before the new one is brightened and recorded.
    /// </summary>
    void UpdateGUI(Image newSelected)
    {
        selectedIcon.color = faded;
        newSelected.color = original;
        selectedIcon = newSelected;
    }
}
