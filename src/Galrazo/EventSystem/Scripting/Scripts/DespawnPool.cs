/*
 * Once it has been enabled for delay seconds, returns this transform to the named PoolManager
 * pool. OnEnable restarts the timer, and OnSpawned restores the enabled state that matches its
 * action.
 */
using UnityEngine;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Scripting;

namespace Galrazo.EventSystem.Scripting.Scripts {
    public class DespawnPool : ScriptBehaviour {
        public string pool;
        public float delay;

        private float timer;

        private void OnEnable() {
            timer = 0.0f;
        }

        private void Update() {
            timer += Time.deltaTime;
            if (timer >= delay) {
                PathologicalGames.PoolManager.Pools[pool].Despawn(transform);
            }
        }

        public void OnSpawned() 
        {
            Reset();
        }
    }
}
