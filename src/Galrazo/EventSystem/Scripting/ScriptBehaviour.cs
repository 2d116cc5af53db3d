/*
 * Base for trigger-driven scripts. On Awake each one registers with the ScriptManager, then sets
 * its enabled flag opposite to its action, so a later Execute from TriggerEvent flips it. An
 * Enable script therefore stays dormant until triggered, and a Disable script runs until
 * triggered.
 */
using UnityEngine;
using Vexe.Runtime.Types;

namespace Galrazo.EventSystem.Scripting {
    [DefineCategory("Scripting")]
    public class ScriptBehaviour : BetterBehaviour{

        [Category("Scripting"), Serialize]
        public ScriptTrigger trigger;
        [Category("Scripting"), Serialize]
        public ScriptAction action;

        public void Awake(){
            GameManager.Instance.ScriptManager.RegisterScript(this);
            this.Reset();
        }

        public void Execute(){
            if(action == ScriptAction.Enable){
                this.enabled = true;
                return;
            }
            if(action == ScriptAction.Disable){
                this.enabled = false;
            }
        }

        protected void Reset(){
            /// resetting opposite so that if already in scene on wakeup, the script happened
            if(action == ScriptAction.Enable){
                this.enabled = false;
                return;
            }
            if(action == ScriptAction.Disable){
                this.enabled = true;
            }
        }
    }
}
