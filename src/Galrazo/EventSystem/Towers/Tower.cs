/*
 * Holds one tower part's stats and fills them from a fixed table keyed by lowercase type name; an
 * unknown name leaves every field unchanged. The Mod values are multipliers a base applies to a
 * turret's damage, attack rate and range when the turret attaches.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Towers
{
	public class Tower : MonoBehaviour
	{
		public float AttackRate;
		public float Damage;
		public float Range;
		public float ModAttackRate;
		public float ModStrength;
		public float ModRange;
		public int Cost;
		public string TowerType;
		
		/// <summary>
		/// E.g. a sniper turret on a rocket base gets damage 10 × 0.75 = 7.5, attack rate 2 × 1.5 =
		/// 3 and range 45 × 0.9 = 40.5.
		/// </summary>
		public void SetStats(string type)
		{
			switch (type)
			{
			case "sniper" :
				AttackRate = 2f;
				Damage = 10f;
				Range = 45f;
				ModAttackRate = 2f;
				ModStrength = 1.0f;
				ModRange = 2.0f;
				Cost = 5;
				TowerType = "sniper";
				break;
			case "rocket" :     
				AttackRate = 1.5f;
				Damage = 6.25f;
				Range = 18f;
				ModAttackRate = 1.5f;
				ModStrength = 0.75f;
				ModRange = 0.9f;
				Cost = 10;
				TowerType = "rocket";
				break;
			case "machine" :    
				AttackRate = 0.5f;
				Damage = 5f;
				Range = 22.5f;
				ModAttackRate = 0.5f;
				ModStrength = 0.5f;
				ModRange = 1f;
				Cost = 5;
				TowerType = "machine";
				break;
			case "poison" :     
				AttackRate = 1f;
				Damage = 5.5f;
				Range = 24f;
				ModAttackRate = 1f;
				ModStrength = 1f;
				ModRange = 1f;
				Cost = 10;
				TowerType = "poison";
				break;
			case "fear" :     
				AttackRate = 0.75f;
				Damage = 6f;
				Range = 22.5f;
				ModAttackRate = 0.7f;
				ModStrength = 0.6f;
				ModRange = 1f;
				Cost = 10;
				TowerType = "fear";
				break;
			case "betrayal" :     
				AttackRate = 3.0f;
				Damage = 12f;
				Range = 22.5f;
				ModAttackRate = 3f;
				ModStrength = 1.2f;
				ModRange = 1f;
				Cost = 15;
				TowerType = "betrayal";
				break;
			case "slow" :     
				AttackRate = 0.75f;
				Damage = 6f;
				Range = 22.5f;
				ModAttackRate = 1f;
				ModStrength = 1f;
				ModRange = 1f;
				Cost = 10;
				TowerType = "slow";
				break;
			case "toad" :     
				AttackRate = 1f;
				Damage = 10f;
				Range = 18f;
				ModAttackRate = 1f;
				ModStrength = 1f;
				ModRange = 0.8f;
				Cost = 10;
				TowerType = "toad";
				break;
			}
		}
	}
}
