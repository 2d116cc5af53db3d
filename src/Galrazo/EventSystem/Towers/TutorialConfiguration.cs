/*
 * Offers rocket and machine from aTower and bTower and none for the other two; TowerBuilder
 * ignores none.
 */
using UnityEngine;
namespace Galrazo.EventSystem.Towers
{
	public class TutorialConfiguration : ITowerConfiguration
	{
		
		public string aTower()
		{
			return "rocket";
		}
		
		public string bTower()
		{
			return "machine";
		}
		
		public string xTower()
		{
			return "none";
		}
		
		public string yTower()
		{
			return "none";
		}
	}
}
