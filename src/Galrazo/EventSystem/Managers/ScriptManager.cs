/*
 * Maps each GameObject and trigger type to the scripts registered for it and fires them on
 * request. Scripts add themselves through RegisterScript in their Awake. TriggerEvent then runs
 * Execute on every script listed for that object and trigger, in registration order.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrazo.EventSystem.Scripting;

namespace Galrazo.EventSystem.Managers{
    using Galrazo.EventSystem.Scripting;
    public class ScriptManager : Manager {

        private Dictionary<GameObject, Dictionary<ScriptTrigger, List<ScriptBehaviour>>> scripts = new Dictionary<GameObject, Dictionary<ScriptTrigger, List<ScriptBehaviour>>>();

        public ScriptManager(){}

        /// <summary>
        /// Duplicates are not checked, so registering the same script twice makes it execute twice
        /// per trigger.
        /// </summary>
        public void RegisterScript(ScriptBehaviour script){
            if(scripts.ContainsKey(script.gameObject)){
                List<ScriptBehaviour> scriptList;
                if(! scripts[script.gameObject].TryGetValue(script.trigger, out scriptList)){
                    scriptList = new List<ScriptBehaviour>();
                }
                scriptList.Add(script);
                // Writing the list back matters only when it was just created; an existing list
                // was already changed in place.
                scripts[script.gameObject][script.trigger] = scriptList;
            }
            else{
                scripts.Add(script.gameObject,new Dictionary<ScriptTrigger, List<ScriptBehaviour>>());
                scripts[script.gameObject].Add(script.trigger,new List<ScriptBehaviour>());
                scripts[script.gameObject][script.trigger].Add(script);
            }
        }

        public void TriggerEvent(GameObject obj, ScriptTrigger trigger){
            // Objects or triggers with no scripts are ignored rather than raising an error.
            if(!scripts.ContainsKey(obj)){
                return;
            }
            List<ScriptBehaviour> scriptList;
            if(scripts[obj].TryGetValue(trigger, out scriptList)){
                for(int i = 0; i < scriptList.Count; i++){
                    scriptList[i].Execute();
                }
            }
        }

        public int Count(GameObject obj, ScriptTrigger trigger){
            if(!scripts.ContainsKey(obj)){
                return 0;
            }
            List<ScriptBehaviour> scriptList;
            if(scripts[obj].TryGetValue(trigger, out scriptList)){
                return scriptList.Count;
            }
            return 0;
        }
    }
}
