/*
 * Buff that subtracts damagePerTick from the target's Health on every Tick. It uses the Health
 * component cached in Start, so Start has to run before the first Tick.
 */
using UnityEngine;
using System;

namespace Galrazo.EventSystem.Combat.Debuffs
{
	[Serializable()]
	public class PoisonDebuff : Buff
	{
		private Health health;

		public PoisonDebuff(int DamagePerTick, int Duration, int CoolDown) {
			damagePerTick = DamagePerTick;
			duration = Duration;
			coolDown = CoolDown;
		}

		public double coolDown { get; set; }
		public double cdTimer { get; set; }
		public double timer { get; set; }
		public double duration { get; set; }
  		public float damagePerTick;

		public void Start(GameObject gameObject) {
			health = gameObject.GetComponent<Health>();
		}

		public void Tick(GameObject gameObject) {
			// Goes through the CurrentHealth setter, so a drop to zero or below can fire the Death
			// scripts.
			health.CurrentHealth -= damagePerTick;
		}

		public void End(GameObject gameObject) {}
	}
}
