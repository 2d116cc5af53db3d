/*
 * When enabled, finds the tower's turret and, if it is in manual state, has the player dismount.
 * Two seconds later it asks the tower manager to remove the tower; if that returns false, it
 * spawns a pooled destroyed-tower object facing along the tower's up and destroys this object.
 */
using UnityEngine;
using Galrazo.EventSystem.Towers;
using Galrazo.Controllers;
using PathologicalGames;

namespace Galrazo.EventSystem.Scripting.Scripts
{
	public class TowerDestroyScript : ScriptBehaviour
	{
		private float destroyTime = 2.0f;
		private float force = 1200;
		private float time = 0f;
		public GameObject DestroyedTower;
		public GameObject Turret;

		void OnEnable()
		{
			DestroyedTower = GameManager.Instance.ObjectManager.Get ("DestroyedTower");

			if (Turret == null)
			{
				foreach (Transform child in transform)
				{
					// If several children match, the last one wins.
					if(child.gameObject.tag == "TowerTurret" || child.gameObject.tag == "EnemyTower")
						Turret = child.gameObject;
				}
			}
			if(Turret.GetComponent<ManualTurretControl>().state is TowerStates.ManualState)
			{
				GameManager.Instance.ObjectManager.Get("Player").GetComponent<PlayerController>().MountOrDismountTheTower();
			}
		}
		
		void Update()
		{
			time += Time.deltaTime;
			if(time >= destroyTime)
			{	
				if(!GameManager.Instance.TowerManager.RemoveTower(gameObject.GetComponent<TowerBase>())){
					PoolManager.Pools["DestroyedTowers"].Spawn(DestroyedTower, transform.position, Quaternion.LookRotation(transform.up));
					Destroy(gameObject);
				}
			}
		}
	}
}
