/*
 * Buff that reverses movement while it lasts: Start negates the speeds and End negates them again,
 * and two sign flips restore the original values. Objects tagged Player have the forward, backward
 * and rotate speeds on their PlayerAnimationController flipped. Any other object is treated as an
 * enemy and has its EnemyAI speed flipped.
 */
using UnityEngine;
using System;
using Galrazo.Enemies.AI;

namespace Galrazo.EventSystem.Combat.Debuffs
{
	[Serializable()]
	public class FearDebuff : Buff
	{
		public FearDebuff(int Duration, int CoolDown) {
			duration = Duration;
			coolDown = CoolDown;
		}

		public double coolDown { get; set; }
		public double cdTimer { get; set; }
		public double timer { get; set; }
		public double duration { get; set; }

		public void Start(GameObject gameObject) {
			if (gameObject.tag == "Player") {
				gameObject.GetComponent<PlayerAnimationController>().forwardSpeed *= -1;
				gameObject.GetComponent<PlayerAnimationController>().backwardSpeed *= -1;
				gameObject.GetComponent<PlayerAnimationController>().rotateSpeed *= -1;
			} else {
				gameObject.GetComponent<EnemyAI>().speed *= -1;
			}
		}

		public void Tick(GameObject gameObject) {}

		/// <summary>
		/// Must pair with exactly one earlier Start; an unmatched call leaves the speeds reversed.
		/// </summary>
		public void End(GameObject gameObject) {
			if (gameObject.tag == "Player") {
				gameObject.GetComponent<PlayerAnimationController>().forwardSpeed *= -1;
				gameObject.GetComponent<PlayerAnimationController>().backwardSpeed *= -1;
				gameObject.GetComponent<PlayerAnimationController>().rotateSpeed *= -1;
			} else {
				gameObject.GetComponent<EnemyAI>().speed *= -1;
			}
		}
	}
}
