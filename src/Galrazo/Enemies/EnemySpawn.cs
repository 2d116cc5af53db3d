/*
 * While spawn is set, calls SpawnEnemy every spawnTime seconds and places the enemy it gets on
 * this spawner's node with an emptied path.
 */
using UnityEngine;

namespace Galrazo.Enemies
{
	public class EnemySpawn : MonoBehaviour
	{
		public      float spawnTime = 10f;
		public	    bool spawn = true;
		private	    float timeCount;
		public      Galrazo.Enemies.AI.PathingNode node;

		void Update()
		{
			if (spawn)
			{
				if (this.timeCount >= this.spawnTime)
				{
					this.SpawnEnemy();
					// Subtracting keeps the overshoot, so the spacing stays even: 10.3 against a
					// spawnTime of 10 leaves 0.3.
					this.timeCount -= this.spawnTime;
				}
				this.timeCount += Time.deltaTime;
			}
		}

		private void SpawnEnemy()
		{
			GameObject enemy = EventSystem.GameManager.Instance.AIManager.GetNextSpawn(this);
			if (enemy != null)
			{
				Galrazo.Enemies.AI.EnemyAI ai = enemy.GetComponent<Galrazo.Enemies.AI.EnemyAI>();

				ai.currentNode = node;
				ai.currentPath.Clear();
			}
		}
	}
}
