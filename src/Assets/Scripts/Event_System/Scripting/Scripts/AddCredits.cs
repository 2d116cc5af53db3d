/*
 * Adds amount to the shared credit total when the component first starts, which Unity does only
 * once it is enabled.
 */
using UnityEngine;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Scripting;

namespace Assets.Scripts.Event_System.Scripting.Scripts {
    using Galrazo.EventSystem.Scripting;

    public class AddCredits : ScriptBehaviour {
        public int amount = 1; 
        private void Start() {
            GameManager.Instance.ResourceManager.Credits += amount;
        }
	}
}
