/*
 * A tower's base: once its gravity body is grounded it becomes kinematic and aligns its up with
 * the planet's gravity every physics step. It also moves a turret to its hook and reports whether
 * the child manual turret is mounted.
 */
using UnityEngine;
using Galrazo.Physics;
using Galrazo.Utility;
using Galrazo.Controllers;

namespace Galrazo.EventSystem.Towers
{
	public class TowerBase : Tower
	{
		public GameObject turretHook;
		private GravityBody gravity;
		private ManualTurretControl manualCtr;

		void Awake()
		{
			gravity = gameObject.GetComponent<GravityBody> ();
			manualCtr = gameObject.GetComponentInChildren<ManualTurretControl> ();
		}

		void FixedUpdate()
		{
			if (gravity != null && gravity.grounded) {
				rigidbody.isKinematic = true;
				var planet = GameManager.Instance.ObjectManager.Get ("Planet");
				transform.up = PhysicsHelper.GetGravityUp (planet, transform);
			}
		}

		public void AttachTurret(GameObject towerTurret)
		{
			towerTurret.transform.position = turretHook.transform.position;
		}
		
		public bool IsMounted()
		{
			if(manualCtr != null)
			{
				return manualCtr.Mounted;
			}
			return false;
		}
	}
}
