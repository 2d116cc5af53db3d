/*
 * Holds a list of dialog trees plus flags that DialogViewer reads to decide whether to show the
 * dialog, which tree to start in and whether to block game input.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dialog : MonoBehaviour
{
    #region Global

    private int uid = 0;
    public bool showOnce = true;
    public int treeToOpen = 0;
    public bool disableInput = false;
    public bool hasBeenSeen = false;
    #endregion

    #region Dialog

    public List<DialogTree> trees = new List<DialogTree>();

    #endregion


    public void addDialogTree()
    {
        DialogTree dialog = new DialogTree();
        dialog.id = uid;
        ++uid;
        trees.Add(dialog);
    }

    /// <summary>
    /// Resets each tree id to its list position and leaves uid one past the last id. For example,
    /// ids 0, 3, 7 become 0, 1, 2, and uid becomes 3.
    /// </summary>
    public void normalizeTreeIds()
    {
        for(int i = 0; i < trees.Count; ++i)
        {
            uid = i;
            trees[i].id = uid;
        }
        ++uid;
    }
}
