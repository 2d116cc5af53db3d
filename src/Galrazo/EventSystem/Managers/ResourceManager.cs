/*
 * Holds the player's credit total; the private field is serialized but hidden, and the Credits
 * property is shown instead.
 */
using UnityEngine;
using Vexe.Runtime.Types;
using Galrazo.EventSystem;

namespace Galrazo.EventSystem.Managers{
    [System.Serializable]
    public class ResourceManager : Manager  {
        [HideInInspector]
        [Serialize]
        private int _credits;
        
        
        [Show]
        public int Credits {
            get { return _credits; }
            // No clamping, so negative totals are stored as given.
            set { _credits = value; }
        }

        public ResourceManager(){}
	}
}
