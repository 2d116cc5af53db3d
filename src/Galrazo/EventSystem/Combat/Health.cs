/*
 * Tracks an object's current and maximum health, clamps writes to the maximum, and fires the
 * object's Birth and Death scripts through the shared ScriptManager. Start and OnSpawned both mark
 * the object alive and run its Birth scripts. OnSpawned also refills health, so a respawned object
 * begins at full health. Kill is reached only from the CurrentHealth setter.
 */
using UnityEngine;
using System;

using Vexe.Runtime.Types;
using Galrazo.EventSystem.Scripting;

namespace Galrazo.EventSystem.Combat
{
    public class Health : MonoBehaviour
    {
        [SerializeField]
        private bool isDead;
        public bool IsDead { get { return isDead; } private set { isDead = value; } }

        [SerializeField]
        private float currentHealth ;
        public float CurrentHealth {
            get { return currentHealth; }
			// Kill runs before the new value is stored, so Death scripts still see the previous
			// health. Once dead, or while invulnerable, drops to zero do not fire Death.
			set { if(value <= 0 && !IsDead && !isInvulnerable) Kill();
				// While invulnerable, every write, damage included, refills health to the maximum.
				// Otherwise values above the maximum are clamped (max 100 and a write of 130
				// stores 100), and values at or below zero are stored as given.
				if(value > maxHealth || isInvulnerable)
					currentHealth = maxHealth;
				else currentHealth = value; }
        }

        [SerializeField]
        private float maxHealth ;

        public bool isInvulnerable;
        
        public float MaxHealth {
            get { return maxHealth; }
            set { maxHealth = value; }
        }

		public GameObject healthbar;

        public void Start()
        {
            isDead = false;
			// Scripts run only when at least one is registered for this object and this trigger.
			if(GameManager.Instance.ScriptManager.Count(gameObject, ScriptTrigger.Birth) > 0)
            	GameManager.Instance.ScriptManager.TriggerEvent (gameObject, ScriptTrigger.Birth);
        }
        
        public void OnSpawned()
        {
            isDead = false;
            currentHealth = maxHealth;
			if(GameManager.Instance.ScriptManager.Count(gameObject, ScriptTrigger.Birth) > 0)
				GameManager.Instance.ScriptManager.TriggerEvent (gameObject, ScriptTrigger.Birth);
        }

        private void Kill()
        {
            isDead = true;
            if(GameManager.Instance.ScriptManager.Count(gameObject, ScriptTrigger.Death) > 0)
            	GameManager.Instance.ScriptManager.TriggerEvent (gameObject, ScriptTrigger.Death);
        }
    }
}
