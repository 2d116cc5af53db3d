/*
 * Deactivates the whole GameObject, not just this component, once enabled frame time reaches
 * delayTime.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts{
    public class DisableScript : ScriptBehaviour {
        public float delayTime;
        private float time;
        void Update () {
            time += Time.deltaTime;
            if(time >= delayTime){
                this.gameObject.SetActive(false);    
            }
        }
	}
}
