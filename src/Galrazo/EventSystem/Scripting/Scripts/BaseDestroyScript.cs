/*
 * After killTime seconds of enabled updates, tells the level's Mission object that this objective
 * was destroyed, then destroys the GameObject; it needs a Mission entry in the ObjectManager.
 */
using UnityEngine;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Scripting;

namespace Galrazo.EventSystem.Scripting.Scripts{
    using Galrazo.EventSystem.Scripting;
    
    public class BaseDestroyScript : ScriptBehaviour {
        public float killTime;
        private float time;
        void Update () {
            time += Time.deltaTime;
            if(time >= killTime){
                Mission levelMission = GameManager.Instance.ObjectManager.Get("Mission").GetComponent<Mission>();
                if(levelMission != null)
                    levelMission.ObjectiveDestroyed(this.gameObject);
                Destroy(this.gameObject);    
            }
        }
	}
}
