using System.Collections.Generic;
using UnityEngine;

namespace Galrazo.EventSystem.Towers
{
	/// <summary>
	/// A turret whose stats are multiplied by the base it is attached to.
	/// </summary>
	public class TowerTurret : Tower
	{
		public List<string>Effects = new List<string>();
		
		// This adds the stats of the base to the turrets stats
		public void AttachToBase(TowerBase TowerBase)
		{
			// The stats are multiplied on each call, so attaching twice applies the modifiers
			// twice.
			UpdateStats(TowerBase);
			transform.parent = TowerBase.transform;
			transform.position = TowerBase.turretHook.transform.position;
		}
		
		// Applies The Modifiers from a tower base 
		private void UpdateStats(TowerBase TowerBase)
		{
			// Combine Base and Turret
			Damage *= TowerBase.ModStrength;
			// For example, a machine turret on a rocket base gets AttackRate 0.5 × 1.5 = 0.75,
			// Damage 5 × 0.75 = 3.75 and Range 22.5 × 0.9 = 20.25.
			AttackRate *= TowerBase.ModAttackRate;
			Range *= TowerBase.ModRange;
			// The base type is added to Effects before the turret type.
			Effects.Add(TowerBase.TowerType);
			Effects.Add(TowerType);
		}
	}
}
