/*
 * Counts down calls to Decrement and, once the count runs out, forces the Dialog on the same
 * object to reopen at the tree index in treeToView.
 */
using UnityEngine;
using Galrazo.EventSystem;

namespace Assets.Scripts.Dialog_System
{
    public class DialogCounter : MonoBehaviour
    {
        public int count;
        public int treeToView;
        private DialogViewer viewer;
        private Dialog dialog;

        void Start()
        {
            viewer = GameManager.Instance.ObjectManager.Get("Dialog").GetComponent<DialogViewer>();
            dialog = GetComponent<Dialog>();
        }

        public void Decrement()
        {
            // Every call at or below zero reopens the dialog again, because count keeps falling.
            // Clearing hasBeenSeen gets past the showOnce check in OpenDialog. CloseDialog must
            // come first, since OpenDialog ignores calls while another dialog is open.
            --count;
            if (count <= 0)
            {
                dialog.treeToOpen = treeToView;
                dialog.hasBeenSeen = false;
                viewer.CloseDialog();
                viewer.OpenDialog(dialog);
            }
        }
    }
}
