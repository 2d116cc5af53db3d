/*
 * Counts enabled frame time and destroys the GameObject once the count reaches killTime; a
 * killTime of 0 destroys on the first Update.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts{
    public class DestroyScript : ScriptBehaviour {
        public float killTime;
        private float time;

        // Update is called once per frame
        void Update () {	
            time += Time.deltaTime;
            if(time >= killTime){
                Destroy(this.gameObject);	
            }
        }
    }
}
