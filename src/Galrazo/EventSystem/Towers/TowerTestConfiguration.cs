/*
 * Tower configuration returning sniper, poison, fear and slow from aTower, bTower, xTower and
 * yTower.
 */
using UnityEngine;
namespace Galrazo.EventSystem.Towers
{
	public class TowerTestConfiguration : ITowerConfiguration
	{
		public string aTower()
		{
			return "sniper";
		}
		
		public string bTower()
		{
			return "poison";
		}
		
		public string xTower()
		{
			return "fear";
		}
		
		public string yTower()
		{
			return "slow";
		}
	}
}
