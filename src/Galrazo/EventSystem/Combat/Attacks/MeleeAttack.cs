/*
 * Attacks a registered target on a repeating schedule. Time runs from 0 to loopTime, and an attack
 * is registered with the AttackManager each time it passes an entry in attackTimes. Deactivate or
 * a lost target stops it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrazo.EventSystem.Combat.Attacks
{
	public class MeleeAttack : Attack
	{
		public List<float> attackTimes;
		public float loopTime;
		public float range;

		private float time;
		private int index;
		private GameObject target;

		public void Register(GameObject target)
		{
			this.target = target;
			index = 0;
			time = 0;
			enabled = true;
		}

		public void Deactivate()
		{
			target = null;
			enabled = false;
		}

		void Start()
		{
			index = 0;
			time = 0;
			// Sorted so that index can move forward through the times in order.
			this.attackTimes.Sort();
		}

		void Update()
		{
			if(target == null)
			{
				index = 0;
				time = 0;
				enabled = false;
			}

			if(!enabled)
			{
				return;
			}

			time += Time.deltaTime;
			if (time > loopTime)
			{
				index = 0;
				time = 0;
			}

			// With attackTimes [0.5, 1.2] and loopTime 2, hits come just after 0.5 and 1.2
			// seconds, then time wraps to 0. A long frame that passes both times registers both at
			// once.
			for (int i = index; i < attackTimes.Count; i++) {
				if (time > attackTimes[i])
				{
					GameManager.Instance.AttackManager.Register(this.gameObject, target);
					index = i + 1;
				}
			}
		}
	}
}
