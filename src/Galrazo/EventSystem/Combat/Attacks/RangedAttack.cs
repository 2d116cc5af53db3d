/*
 * Fires pooled bullets at a registered target on the same repeating schedule as MeleeAttack. Each
 * time passed in attackTimes spawns a bullet from the "Bullets" pool at firingLocation and fires
 * it at the target. Register finds a renderer on the target so that shots aim at the centre of its
 * bounds rather than at its pivot.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

namespace Galrazo.EventSystem.Combat.Attacks
{
	public class RangedAttack : Attack
	{
		public List<float> attackTimes;
		public float loopTime;
		public float range;
		public GameObject projectile;
		public Transform firingLocation;

		private float time;
		private int index;
		private GameObject target;
		private SkinnedMeshRenderer targetSkinnedMesh;
		private MeshRenderer targetMesh;

		public void Register(GameObject target)
		{
			this.target = target;
			index = 0;
			time = 0;
			enabled = true;
			targetSkinnedMesh = target.GetComponentInChildren<SkinnedMeshRenderer>();
			// A skinned mesh is looked for first, in children before parents. A plain MeshRenderer
			// is only searched for when none is found.
			if(targetSkinnedMesh == null)
			{
				targetSkinnedMesh = target.GetComponentInParent<SkinnedMeshRenderer>();
			}
			if(targetSkinnedMesh == null)
			{
				targetMesh = target.GetComponentInChildren<MeshRenderer>();
				if(targetMesh == null)
				{
					targetMesh = target.GetComponentInParent<MeshRenderer>();
				}
			}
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
			
			for (int i = index; i < attackTimes.Count; i++) {
				if (time > attackTimes[i])
				{
					Vector3 pos = target.transform.position;
					if(targetMesh != null)
					{
						pos = targetMesh.bounds.center;
					}
					// Checked last, so a skinned mesh's centre takes precedence over a plain
					// mesh's.
					if(targetSkinnedMesh != null)
					{
						pos = targetSkinnedMesh.bounds.center;
					}
					// This vector sets both the bullet's facing and the force passed to Fire; with
					// range 10, its length is 20.
					Vector3 up = (pos - this.firingLocation.position).normalized*this.range*2f;
					Transform bullet = PoolManager.Pools["Bullets"].Spawn(this.projectile, this.firingLocation.position, Quaternion.LookRotation(up));
					Debug.DrawRay(this.firingLocation.position, up);
					// The bullet takes the shooter's layer.
					bullet.gameObject.layer = this.gameObject.layer;
					bullet.gameObject.GetComponent<ProjectileAttack>().Fire(this.gameObject, target, up, this.Damage);
					index = i + 1;
				}
			}
		}
	}
}
