/*
 * Holds the buffs active on one object, tints a child particle system by buff type, and registers
 * the object with the BuffManager, which runs the buffs over time. A colliding object tagged
 * bullet carries a list of effect names, and each name is invoked as a method of this class:
 * poison, slow, fear and betrayal add their buff, while the weapon names do nothing. OnSpawned
 * ends buffs that have started and clears the list, so a pooled object comes back clean.
 */
using UnityEngine;
using Galrazo.EventSystem.Combat.Debuffs;
using Galrazo.EventSystem.Combat.Attacks;
using Vexe.Runtime.Types;
using Galrazo.EventSystem.Scripting;
using System.Collections.Generic;
using System;

namespace Galrazo.EventSystem.Combat
{
	public class StatusEffect : BetterBehaviour {
		public List<Buff> buffs = new List<Buff>(1);
		public ParticleSystem particles;
		private List<String> effects;
		private Health health;

		public void Start() {
			buffs = new List<Buff>();
			health = GetComponent<Health>();
			particles = GetComponentInChildren<ParticleSystem>();
			
			if (particles != null) {
				particles.enableEmission = false;
				particles.startColor = Color.black;
			}
		}
		
		public void OnSpawned() {
			GameManager.Instance.BuffManager.DeRegister(gameObject);
			// BuffManager starts a buff on its first pass, after which its timer has run.
			foreach(Buff buff in buffs) {
				if (buff.timer > 0)
					buff.End(gameObject);
			}
			buffs.Clear();
			
			if(particles != null) {
				particles.enableEmission = false;
				particles.startColor = Color.black;
			}
		}

		void Update() {
			// Emission stops and the colour resets to black once no buffs remain or the object is
			// dead.
			if (particles != null)
				if (buffs.Count == 0 || health.IsDead) {
					particles.enableEmission = false;
					particles.startColor = Color.black;
				}
		}

		/// <summary>
		/// Keeps only one buff of each concrete type, so a repeat of the same type is dropped: it
		/// neither stacks nor renews the duration.
		/// </summary>
		public void AddBuff(Buff buff) {
			foreach(Buff debuff in buffs) {
				if (debuff.GetType() == buff.GetType())
					return;
			}
			
			buffs.Add(buff);
			SetParticles(buff);
			GameManager.Instance.BuffManager.Register(gameObject);
		}
		
		public void OnCollisionEnter(Collision collision) {
			// Both sides are lowered, so the tag comparison ignores case.
			if(collision.gameObject.tag.ToLower() == "bullet".ToLower()) {
				effects= collision.gameObject.GetComponentInChildren<ProjectileAttack>().Effects;
				
				if(effects!=null) {
					foreach(string effect in effects) {
						// Unity's Invoke calls the method of this exact name on this behaviour, so
						// every effect string has to match one of the methods below.
						Invoke(effect, 0);
					}
				}
			}
		}

		private void SetParticles(Buff debuff) {
			if(particles == null)
				return;
			
			Color color = Color.clear;
			// The buff added last sets the colour; a Buff type not listed here leaves it clear.
			if (debuff is PoisonDebuff)
				color = Color.green;
			else if (debuff is SlowDebuff)
				color = Color.blue;
			else if (debuff is FearDebuff)
				color = Color.red;
			else if (debuff is BetrayalDebuff)
				color = Color.black;
			
			particles.startColor = color;
			particles.enableEmission = true;
		}

		void rocket() {}
		void machine() {}
		void sniper() {}
		void toad() {}

		void poison() {
			// Arguments are damage per tick, duration and cooldown.
			AddBuff(new PoisonDebuff(10, 30, 1));
		}
		
		void slow() {
			AddBuff(new SlowDebuff(10, 1));
		}
		
		void fear() {
			AddBuff(new FearDebuff(10, 1));
		}
		
		void betrayal() {
			AddBuff(new BetrayalDebuff(10, 1));
		}
	}
}
