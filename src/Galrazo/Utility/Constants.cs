using UnityEngine;

namespace Galrazo.Utility
{
	/// <summary>
	/// Constants that all things in the game may need
	/// </summary>
	public static class Constants{
		public const string EnemyTowerTag = "EnemyTower";
		/// <summary>
		/// Tag strings must match project tags exactly, case included, and this one does not follow
		/// its constant's name.
		/// </summary>
		public const string AllyTowerTag = "TowerTurret" ;
        public const string Death = "Death";
        public const string Birth = "Birth";
	}
}
