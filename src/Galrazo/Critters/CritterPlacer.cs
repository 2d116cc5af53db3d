/*
 * Spawns a random critter prefab from the "Critters" pool every spawnFrequency seconds, at a
 * random spot on the planet's surface.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Galrazo.Utility;

namespace Galrazo.Critters
{
	public class CritterPlacer : MonoBehaviour
	{
		public float planetRadius;
		public float spawnFrequency;
		public List<GameObject> critterPrefabs;
		float time;

		void Start()
		{
			time = 0;
		}

		void Update()
		{
			time += Time.deltaTime;
			// A random point on a sphere of radius planetRadius is raycast along negative
			// gravity-up. On a miss, time is not reduced, so the spawn is tried again next frame.
			// Subtracting spawnFrequency keeps any extra time, and there is at most one spawn per
			// frame.
			if (time >= spawnFrequency)
			{
				Vector3 point = Random.onUnitSphere * planetRadius;
				RaycastHit hit;
				if (UnityEngine.Physics.Raycast(point, -PhysicsHelper.GetGravityUp(point), out hit))
				{
					PoolManager.Pools["Critters"].Spawn(critterPrefabs[Random.Range(0, critterPrefabs.Count)], hit.point + PhysicsHelper.GetGravityUp(point), Quaternion.identity);
					time -= spawnFrequency;
				}
			}
		}
	}
}
