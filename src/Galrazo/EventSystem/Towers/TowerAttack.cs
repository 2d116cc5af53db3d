/*
 * Abstract attack with duration, cooldown and timer fields; subclasses implement Attack on a given
 * object.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Towers
{
	public abstract class TowerAttack {
		public double duration;
		public double coolDown;
		public double cdTimer;
		
		public double timer;
		public abstract void Attack (GameObject gObj);
	}
}
