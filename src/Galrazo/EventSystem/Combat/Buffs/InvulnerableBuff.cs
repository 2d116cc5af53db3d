/*
 * Buff that makes the owner's Health invulnerable from Start until End. Tick does nothing, and the
 * timing properties are not read here.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Combat.Buffs
{
    [System.Serializable]
    public class InvulnerableBuff : Buff
    {
        private Health health;

        public double coolDown { get; set; }
        public double cdTimer { get; set; }
        public double timer { get; set; }
        public double duration { get; set; }

        
        public void Start(GameObject gameObject)
        {
            health = gameObject.GetComponent<Health>();
			health.isInvulnerable = true;
        }

        public void Tick(GameObject gameObject)
        {
        }

        public void End(GameObject gameObject)
        {
			// Uses the Health cached by Start, so Start must have run on the object first.
			health.isInvulnerable = false;
        }
    }
}
