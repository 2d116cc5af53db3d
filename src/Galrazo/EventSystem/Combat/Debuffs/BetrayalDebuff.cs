/*
 * Buff that flips an enemy AI's allegiance when it starts and flips it back when it ends. Tick
 * does nothing, and an object without an EnemyAI is left untouched by both calls.
 */
using UnityEngine;
using System;
using Galrazo.Enemies.AI;

namespace Galrazo.EventSystem.Combat.Debuffs
{
	[Serializable()]
	public class BetrayalDebuff : Buff
	{
		/// <summary>
		/// Cached by Start, so End toggles the same AI component that Start changed.
		/// </summary>
		private EnemyAI ai;
		
		public BetrayalDebuff(int Duration, int CoolDown) {
			duration = Duration;
			coolDown = CoolDown;
		}

		public double coolDown { get; set; }
		public double cdTimer { get; set; }
		public double timer { get; set; }
		public double duration { get; set; }

		public void Start(GameObject gameObject) {
			ai = gameObject.GetComponent<EnemyAI>();
			if(ai != null){
				ai.changeAllegiance();
			}
		}

		public void Tick(GameObject gameObject) {}

		public void End(GameObject gameObject) {
			if(ai != null){
				ai.changeAllegiance();
			}
		}
	}
}
