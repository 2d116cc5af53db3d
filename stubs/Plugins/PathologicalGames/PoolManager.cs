// Stand-in for PathologicalGames' PoolManager (PoolManager, SpawnPool), written for this project's stand-in
// engine. A pool is made on first use of its name. Spawn reuses a despawned instance of the prefab or
// instantiates one, places and activates it and sends OnSpawned; Despawn sends OnDespawned and deactivates
// it for reuse. Pools outlive scene loads; instances a load destroyed are dropped and made anew.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(key, out pool))
				{
					pool = new SpawnPool(key);
					pools[key] = pool;
				}
				return pool;
			}
		}
	}

	public class SpawnPool
	{
		public readonly string poolName;

		// Keyed by reference: Unity's == treats destroyed objects as equal to null and to each other.
		private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
		private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);

		public SpawnPool(string poolName)
		{
			this.poolName = poolName;
		}

		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab.transform, pos, rot);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform inst = null;
			List<Transform> free;
			if (despawned.TryGetValue(prefab, out free))
			{
				while (free.Count > 0 && inst == null)
				{
					inst = free[0];
					free.RemoveAt(0);
					if (inst == null)
						prefabOf.Remove(inst);
				}
			}

			if (inst == null)
			{
				inst = (Transform)Object.Instantiate(prefab, pos, rot);
				prefabOf[inst] = prefab;
			}
			else
			{
				inst.position = pos;
				inst.rotation = rot;
			}
			inst.gameObject.SetActive(true);
			inst.gameObject.SendMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			Transform prefab;
			if (!prefabOf.TryGetValue(instance, out prefab))
			{
				Debug.LogError(string.Format("SpawnPool {0}: {1} not found in SpawnPool", poolName, instance.name));
				return;
			}
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free))
			{
				free = new List<Transform>();
				despawned[prefab] = free;
			}
			if (free.Exists(t => ReferenceEquals(t, instance)))
				return;
			free.Add(instance);
			instance.gameObject.SendMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
		}
	}
}
