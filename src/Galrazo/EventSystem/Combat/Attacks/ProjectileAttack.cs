/*
 * Pooled projectile. A Fire overload sets which tags it may hit, either a list or the single
 * target's tag. FireCommon then sets effects, damage and source before pushing the projectile with
 * the given force. On impact with an allowed tag, or with anything while friendly fire is on, it
 * tells a struck Enemy who fired and registers hits with the AttackManager. Each collision, and
 * each frame it moves slower than 1 unit per second, raises the Collision script event.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using System.Linq;

using Galrazo.EventSystem.Scripting;
using Galrazo.EventSystem.Scripting.Scripts;
using Galrazo.Utility;
using Galrazo.Enemies.AI;

namespace Galrazo.EventSystem.Combat.Attacks
{
    public class ProjectileAttack : Attack
	{
		public GameObject Source;
		public List<string> Targets;
		public List<string> Effects = new List<string>();
        
		public void Fire(GameObject source, List<string> targets, Vector3 force, float damage, List<string> effects = null)
		{
			Targets = targets;
			FireCommon(source, force, damage, effects);
		}

		public void Fire(GameObject source, GameObject target, Vector3 force, float damage, List<string> effects = null)
		{
			Targets = new List<string>{ target.tag };
			FireCommon(source, force, damage, effects);
		}

		/// <summary>
		/// When effects is null, Effects and the Knockback and AOEStatus switches keep the values
		/// they already held.
		/// </summary>
		private void FireCommon(GameObject source, Vector3 force, float damage, List<string> effects = null)
		{
			if(effects != null)
			{
				Effects = effects;
				// "rocket" enables knockback, and "slow" enables the area debuff, which then uses
				// every known effect in the list. A pooled bullet comes back with both as its last
				// shot left them, so they start off.
				this.GetComponent<Knockback>().IsEnabled = false;
				this.GetComponent<AOEStatus>().IsEnabled = false;
				if (effects.Contains("rocket"))
				{
					this.GetComponent<Knockback>().IsEnabled = true;
				}

				if (effects.Contains("slow"))
				{
					this.GetComponent<AOEStatus>().IsEnabled = true;
					this.GetComponent<AOEStatus>().SetBuff(effects);
				}

				// The despawn and explosion components are switched off here, after the explosion
				// type has been set from the new effects.
				this.GetComponent<DespawnPool>().enabled = false;
				this.GetComponent<ExplosionScript>().SetExplosionType(Effects);
				this.GetComponent<ExplosionScript>().enabled = false;
			}

			this.Damage = damage;
			Source = source;

			// The force is applied once. For shots from RangedAttack, this vector has length range
			// times 2.
			this.rigidbody.AddForce(force);
		}

		void Update()
		{
			// This bullet is dead
			if(this.gameObject.rigidbody.velocity.magnitude < 1.0f)
			{
				GameManager.Instance.ScriptManager.TriggerEvent(this.gameObject, ScriptTrigger.Collision);
			}
		}

        void OnCollisionEnter(Collision other)
        {
			if(Targets.Contains(other.gameObject.tag) || GameManager.Instance.AttackManager.friendlyFire)
			{
				Enemy enemy = other.gameObject.GetComponent<Enemy>();
				if(enemy != null && Source != null)
				{
					enemy.RegisterTarget(Source);
				}

				ContactPoint contact = other.contacts.First();
				if (contact.otherCollider.tag.Equals("Weakness"))
				{
					// Runs amplification minus one times, so together with the hit registered
					// below, a weak spot is hit amplification times in total: 3 for an
					// amplification of 3.
					for (int i = 1; i < other.gameObject.GetComponentInChildren<Weakness>().amplification; i++)
					{
						GameManager.Instance.AttackManager.Register(this.gameObject, other.gameObject);
					}
				}

				GameManager.Instance.AttackManager.Register(this.gameObject, other.gameObject);
			}

			// Raised for every collision, whether or not the tag matched.
			GameManager.Instance.ScriptManager.TriggerEvent(this.gameObject, ScriptTrigger.Collision);
        }
    }
}
