/*
 * At Start gives a placed base and turret their stats by type name and attaches them, so base
 * modifiers apply, then copies the modified attack rate into the reload time.
 */
using Galrazo.Controllers;
using UnityEngine;

namespace Galrazo.EventSystem.Towers
{
	public class StaticTowerCombination : MonoBehaviour
	{
		public TowerBase turretBase;
		public TowerTurret turret;
		public string baseType;
		public string turretType;

		void Start()
		{
			turretBase.SetStats (baseType);
			turret.SetStats (turretType);
			turret.AttachToBase (turretBase);
			turret.gameObject.GetComponent<ReloadController>().ReloadTime = turret.AttackRate;
		}
	}
}
