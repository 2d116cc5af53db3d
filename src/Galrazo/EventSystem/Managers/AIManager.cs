/*
 * Assigns work to enemy AIs and decides which kind of enemy spawns next. It keeps the pathing
 * nodes, a count of scouts sent to each scouting goal, the threats with their nearest node and the
 * number of enemies assigned to them, and the defensibles with their patrol routes. GetNextSpawn
 * reads these counts to pick a class, and GetTargetNode and GetPatrol hand out destinations and
 * raise the counts. Enemies are spawned from and returned to the "Enemies" pool.
 * TargetPriorityList and TargetTags map an object's own tag to the tags it should attack.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Galrazo.Enemies.AI;
using System;

namespace Galrazo.EventSystem.Managers
{
	[Serializable()]
	public class AIManager : Manager 
	{
		private List<PathingNode> nodes;
		/// <summary>
		/// Scouts sent to each scouting goal; the keys are added by AddNode, starting at zero.
		/// </summary>
		private Dictionary<PathingNode, int> scoutsAllocated;
		/// <summary>
		/// Enemies created by spawnEnemy with their class; RemoveEnemy despawns only objects listed
		/// here.
		/// </summary>
		private Dictionary<GameObject, AIClass> enemies;
		private bool needBoss;


		public Dictionary<AIClass, GameObject> enemyClasses;
		public Dictionary<GameObject, ThreatInfo> threats;
		public List<DefensibleInfo> defensibles;

		/// <summary>
		/// Tags that turrets and mind-controlled units attack, with their priority values.
		/// </summary>
		private Dictionary<string, int> playerPriorities;
		/// <summary>
		/// Tags that enemies attack, with their priority values; Ship and Player share 0.
		/// </summary>
		private Dictionary<string, int> enemyPriorities;

		private List<string> playerTargets = new List<string>() {
			"EnemyCastle",
			"EnemyTower",
			"Enemy",
			"EnemyStructure"
		};

		private List<string> enemyTargets = new List<string>() {
			"Ship",
			"Player",
			"TowerTurret",
			"TowerBase",
			"MindControlled"
		};

		public AIManager() {
			nodes = new List<PathingNode>();
			threats = new Dictionary<GameObject, ThreatInfo>();
			defensibles = new List<DefensibleInfo>();
			scoutsAllocated = new Dictionary<PathingNode, int>();
			enemyClasses = new Dictionary<AIClass, GameObject>();
			enemies = new Dictionary<GameObject, AIClass>();

			playerPriorities = new Dictionary<string, int>();
			playerPriorities.Add("EnemyCastle", 1);
			playerPriorities.Add("EnemyTower", 2);
			playerPriorities.Add("Enemy", 3);
			playerPriorities.Add("EnemyStructure", 2);
			enemyPriorities = new Dictionary<string, int>();
			enemyPriorities.Add("Ship", 0);
			enemyPriorities.Add("Player", 0);
			enemyPriorities.Add("TowerTurret", 1);
			enemyPriorities.Add("TowerBase", 2);
			enemyPriorities.Add("MindControlled", 3);
		}
		
		public void RegisterEnemyClass(AIClass ai, GameObject enemy) {
			// Dictionary.Add throws if the class is already registered, so each class can map to
			// one prefab only.
			enemyClasses.Add(ai, enemy);
		}
		
		public void AddNode(PathingNode node) {
			nodes.Add(node);
			if( node.ScoutingGoal) {
				// Adding the same scouting node twice throws on this Add.
				scoutsAllocated.Add(node, 0);
			}
		}
		
		public PathingNode GetTargetNode(AIClass type) {
			if(type == AIClass.Scout) {
				// Gives a scout the scouting goal with the fewest scouts, taking the earliest node
				// on a tie, and counts the scout. For example, counts of 2, 1 and 1 choose the
				// second goal and raise its count to 2. Min throws when there are no scouting
				// goals.
				List<PathingNode> scoutingGoals = nodes.Where(x => x.ScoutingGoal).ToList();
				int value = scoutingGoals.Min(s=>scoutsAllocated[s]);
				PathingNode node = scoutingGoals.First(x => scoutsAllocated[x] == value);
				scoutsAllocated[node]++;
				return node;
			} else if(type == AIClass.Brawler) {
				// Brawlers go to the threat with the fewest enemies assigned; the first match in
				// dictionary order wins a tie, and an empty threat table makes Min throw.
				ThreatInfo ti = threats.First(x => x.Value.assetsAllocated == threats.Min(s=>s.Value.assetsAllocated)).Value;
				ti.assetsAllocated++;
				return ti.nearestNode;
			} else {
				// Any other class is sent to the first node registered.
				return nodes.First();
			}
		}
		
		internal PatrolRoute GetPatrol() {
			// Needs at least one defensible. It scans for the fewest enemies assigned, keeps the
			// earlier entry on a tie because the test is strict, and counts the new patrol.
			DefensibleInfo target = defensibles[0];
			int count = defensibles.Count;
			
			for(int i = 1; i < count; i++) {
				if(defensibles[i].assetsAllocated < target.assetsAllocated) {
					target = defensibles[i];
				}
			}
			
			target.assetsAllocated++;
			return target.patrol;
		}
		
		public PathingNode randomNode() {
			return nodes[UnityEngine.Random.Range(0, nodes.Count)];
		}
		
		public void RegisterThreat(GameObject threat) {
			// Finds the node nearest to the threat by straight-line distance, keeping the earlier
			// node on a tie, and needs at least one node.
			PathingNode nearestNode = nodes[0];
			
			for(int i = 1; i < nodes.Count(); i++) {
				if((threat.transform.position-nodes[i].transform.position).magnitude <
				   (threat.transform.position-nearestNode.transform.position).magnitude) {
					nearestNode = nodes[i];
				}
			}
			
			if(threats.ContainsKey(threat)) {
				threats[threat].nearestNode = nearestNode;
			} else if(TargetPriorityList("Enemy").ContainsKey(threat.tag)) {
				int priority = TargetPriorityList("Enemy")[threat.tag];
				threats.Add(threat, new ThreatInfo(nearestNode, priority));
			} else {
				Debug.LogWarning("[AIManager] Threat Tag Was Not Found in Dictionary: " + threat.tag);
			}
		}
		
		public void RegisterThreat(GameObject threat, PathingNode nearestNode) {
			if(threats.ContainsKey(threat)) {
				threats[threat].nearestNode = nearestNode;
			} else {
				// Unlike the first overload this skips the tag check, so an unknown tag throws
				// KeyNotFoundException from the indexer.
				int priority = TargetPriorityList("Enemy")[threat.tag];
				threats.Add(threat, new ThreatInfo(nearestNode, priority));
			}
		}
		
		public void EliminateThreat(GameObject threat) {
			if(threats.ContainsKey(threat)) {
				threats.Remove(threat);
			}
		}
		
		public bool isThreat(string tag) {
			// True for the tags listed in the enemy target table.
			return TargetPriorityList("Enemy").ContainsKey(tag);
		}
		
		public bool isFriendly(string tag) {
			// True for the tags that turrets attack: EnemyCastle, EnemyTower, Enemy and
			// EnemyStructure.
			return TargetPriorityList("TowerTurret").ContainsKey(tag);
		}
		
		public bool spawnBoss() {
			return needBoss;
		}        
		
		/// <summary>
		/// Sets a one-time request that the next GetNextSpawn call answers with a boss.
		/// </summary>
		public void bossOn() {
			needBoss = true;
		}
		
		public List<PathingNode> getPath(PathingNode current, PathingNode target) {
			List<PathingNode> path = Utility.PathingHelper.findPath(target, current);
			// Drops the first entry of the list that findPath returns before handing it back.
			path.RemoveAt(0);
			return path;
		}
		internal void RemoveEnemy(GameObject enemy) {
			if(enemies.ContainsKey(enemy)) {
				enemies.Remove(enemy);
				// Returns the object to the "Enemies" pool only if spawnEnemy created it.
				PathologicalGames.PoolManager.Pools["Enemies"].Despawn(enemy.transform);
			}
		}
		
		internal GameObject GetNextSpawn (Enemies.EnemySpawn spawner)
		{
			bool threatsExist = true;
			bool defensiblesExist = true;
			
			// Boss
			if(needBoss) {
				// The boss request is cleared before spawning, so it produces one boss even if
				// that class is not registered.
				needBoss = false;
				return spawnEnemy(spawner, AIClass.Boss);
			}
			
			// Check if threats exist or defensibles exist
			if(threats.Count() < 1) {
				threatsExist = false;
			}
			
			if(defensibles.Count() < 1) {
				defensiblesExist = false;
			}
			
			if(threatsExist || defensiblesExist) {
				int minThreatValue = -1;
				if(threatsExist) {
					minThreatValue = threats.Min(x => x.Value.assetsAllocated);
				}
				
				int minDefensibleValue = -1;
				if(defensiblesExist) {
					minDefensibleValue = defensibles.Min(x=>x.assetsAllocated);
				}
				
				// Reached whenever threats or defensibles exist, and throws if no scouting goal
				// has been added.
				int minScoutValue = scoutsAllocated.Min(x=>x.Value);
				
				if(threatsExist && defensiblesExist) {
					// With both tables in use, a brawler is chosen while the least-covered threat
					// has fewer than five times the enemies of the least-covered defensible.
					// Minimums of 3 and 1 give 3 < 5, so a brawler; minimums of 3 and 0 give 3 <
					// 0, false, so a sentry.
					if(enemyClasses.ContainsKey(AIClass.Brawler) && minThreatValue < (minDefensibleValue*5)) {
						return spawnEnemy(spawner, AIClass.Brawler);
					} else if(enemyClasses.ContainsKey(AIClass.Sentry)) {
						return spawnEnemy(spawner, AIClass.Sentry);
					}
				} else {
					// With only one table in use, that role is chosen when five times the scout
					// minimum reaches its minimum. Scouts at 1 and threats at 4 give 5 >= 4, so a
					// brawler; scouts at 0 and threats at 1 fall through to a scout.
					if(enemyClasses.ContainsKey(AIClass.Brawler) && threatsExist &&  (minScoutValue*5) >= minThreatValue) {
						return spawnEnemy(spawner, AIClass.Brawler);
					}
					if(enemyClasses.ContainsKey(AIClass.Sentry) && defensiblesExist && (minScoutValue*5) >= minDefensibleValue) {
						return spawnEnemy(spawner, AIClass.Sentry);
					}
				}
			}
			
			// Fallback when no branch above returned; spawnEnemy gives null if Scout is not
			// registered.
			return spawnEnemy(spawner, AIClass.Scout);
		}
		
		public GameObject spawnEnemy(Enemies.EnemySpawn spawner, AIClass type) {
			if(!enemyClasses.ContainsKey(type)) {
				return null;
			}
			
			// Spawns the registered prefab of that class from the "Enemies" pool at the spawner's
			// position with no rotation.
			Transform tank = PathologicalGames.PoolManager.Pools["Enemies"].Spawn(enemyClasses[type], spawner.transform.position, Quaternion.identity);
			
			if(tank == null)
				return null;
			
			tank.tag = "Enemy";
			// Indexer assignment replaces the entry when a pooled object is reused.
			enemies[tank.gameObject] = type;
			
			return tank.gameObject;
		}
		
		/// <summary>
		/// Turrets and mind-controlled units get the table of enemy-side tags; enemies and enemy
		/// towers get the table of player-side tags. Any other tag gets a new empty dictionary on
		/// each call, so changes to it are lost.
		/// </summary>
		public Dictionary<string, int> TargetPriorityList(string selfTag) {
			if(selfTag == "TowerTurret" || selfTag == "MindControlled") {
				return playerPriorities;
			} else if(selfTag == "EnemyTower" || selfTag == "Enemy") {
				return enemyPriorities;
			}
			
			return new Dictionary<string, int>();
		}

		/// <summary>
		/// Uses the same mapping as TargetPriorityList, returning the tag lists in place of the
		/// priority tables.
		/// </summary>
		public List<string> TargetTags(string selfTag) {
			if(selfTag == "TowerTurret" || selfTag == "MindControlled") {
				return playerTargets;
			} else if(selfTag == "EnemyTower" || selfTag == "Enemy") {
				return enemyTargets;
			}

			return new List<string>();
		}
	}
}
