/*
 * Buff that multiplies movement by slow in Start and divides it back out in End. An EnemyAI takes
 * priority: if one is present, only its speed changes; otherwise the player's animation, forward,
 * rotate and backward speeds are scaled. End tests the same cached references, so it undoes the
 * branch Start took.
 */
using UnityEngine;
using System;
using Galrazo.Enemies.AI;

namespace Galrazo.EventSystem.Combat.Debuffs
{
	[Serializable()]
	public class SlowDebuff : Buff
	{
		private EnemyAI ai;
		private PlayerAnimationController pac;
		public float slow = 0.5f;
		
		public SlowDebuff(int Duration, int CoolDown) {
			duration = Duration;
			coolDown = CoolDown;
		}

		public double coolDown { get; set; }
		public double cdTimer { get; set; }
		public double timer { get; set; }
		public double duration { get; set; }

		public void Start(GameObject gameObject) {
			ai = gameObject.GetComponent<EnemyAI>();
			pac = gameObject.GetComponent<PlayerAnimationController>();
			
			if(ai != null) {
				ai.speed *= slow;
			} else if(pac != null) {
				pac.animSpeed *= slow;
				pac.forwardSpeed *= slow;
				pac.rotateSpeed *= slow;
				pac.backwardSpeed *= slow;
			}
		}

		public void Tick(GameObject gameObject) {}

		public void End(GameObject gameObject) {
			if(ai != null) {
				// With slow at 0.5, a speed of 8 becomes 4 in Start and returns to 4 * 2 = 8 here,
				// so slow must stay non-zero.
				gameObject.GetComponent<EnemyAI>().speed *= 1 / slow;
			} else if(pac != null) {
				pac.animSpeed *= 1 / slow;
				pac.forwardSpeed *= 1 / slow;
				pac.rotateSpeed *= 1 / slow;
				pac.backwardSpeed *= 1 / slow;
			}
		}
	}
}
