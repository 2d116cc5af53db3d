using System.Collections.Generic;
using System.Linq;
using Galrazo.Enemies;
using Galrazo.Enemies.AI;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.EventSystem.Combat.Buffs;
using Galrazo.EventSystem.Combat.Debuffs;
using Galrazo.EventSystem.Managers;
using Galrazo.Example;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Galrazo.Tests
{
	/// <summary>Enemies on a planet: spawning (J11), their AI (J12), combat (J13) and status effects (J14).</summary>
	public class EnemyTests : GameTest
	{
		static AIManager AI { get { return GameManager.Instance.AIManager; } }

		/// <summary>An enemy of a class from the spawner, as EnemySpawn sends one; the spawner is stopped first.</summary>
		static EnemyAI Spawn(AIClass type)
		{
			EnemySpawn spawner = Find<EnemySpawn>("EnemySpawn");
			spawner.spawn = false;
			EnemyAI ai = AI.spawnEnemy(spawner, type).GetComponent<EnemyAI>();
			ai.currentNode = spawner.node;
			ai.currentPath.Clear();
			return ai;
		}

		/// <summary>Stands an object on the planet's surface at direction up.</summary>
		static T Place<T>(T c, Vector3 up) where T : Component
		{
			c.transform.position = up.normalized * (PlanetScene.Radius + 0.6f);
			c.transform.up = up.normalized;
			return c;
		}

		static bool Attacking(Component c) { return GameManager.Instance.AttackManager.IsMeleeActive(c.gameObject); }

		static EnemyAI[] Enemies(AIClass type) { return Object.FindObjectsOfType<EnemyAI>().Where(e => e.AIClass == type).ToArray(); }

		[Fact]
		public void SpawnersSendTheClassAIManagerChoosesFromThePoolAtTheirNode()
		{
			Run("load FrogPlanet", "frames 80");
			EnemySpawn spawner = Find<EnemySpawn>("EnemySpawn");
			// No threats, and the patrol route has no guard yet: a sentry, at the spawner, on the route.
			EnemyAI sentry = Assert.Single(Object.FindObjectsOfType<EnemyAI>());
			Assert.Equal(AIClass.Sentry, sentry.AIClass);
			Assert.Equal("Enemy", sentry.tag);
			Assert.InRange(Vector3.Distance(sentry.transform.position, spawner.transform.position), 0f, 1f);
			Assert.Equal(Find<PatrolRoute>("PatrolRoute").route, sentry.currentPath);

			// The route is guarded now, so scouts follow; a dead scout goes back to the pool and is sent again.
			Run("frames 75");
			EnemyAI scout = Assert.Single(Enemies(AIClass.Scout));
			scout.GetComponent<Health>().CurrentHealth = 0;
			Run("frames 75");
			Assert.True(scout.gameObject.activeSelf);
			Assert.Same(scout, Assert.Single(Enemies(AIClass.Scout)));
			Assert.False(scout.GetComponent<Health>().IsDead);
			Assert.Equal(scout.GetComponent<Health>().MaxHealth, scout.GetComponent<Health>().CurrentHealth);
			Assert.InRange(Vector3.Distance(scout.transform.position, spawner.transform.position), 0f, 1f);
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>GetNextSpawn's choice, from the allocations it weighs (no frames run, so no spawn changes them).</summary>
		[Fact]
		public void GetNextSpawnWeighsThreatsDefensiblesAndScouts()
		{
			Run("load FrogPlanet", "frames 1");
			EnemySpawn spawner = Find<EnemySpawn>("EnemySpawn");
			spawner.spawn = false;
			DefensibleInfo route = AI.defensibles[0];
			ThreatInfo threat = new ThreatInfo(spawner.node, 0);
			System.Func<AIClass> next = () =>
			{
				EnemyAI[] before = Object.FindObjectsOfType<EnemyAI>();
				spawner.SendMessage("SpawnEnemy");
				return Object.FindObjectsOfType<EnemyAI>().Except(before).Single().AIClass;
			};

			Assert.Equal(AIClass.Sentry, next());                  // an unguarded route, no scouts out: 0 >= 0
			route.assetsAllocated = 1;
			Assert.Equal(AIClass.Scout, next());                   // guarded: 0 * 5 < 1
			AI.bossOn();
			Assert.Equal(AIClass.Boss, next());
			Assert.Equal(AIClass.Scout, next());                   // the boss is sent once

			AI.threats.Add(GameObject.Find("Ship"), threat);
			threat.assetsAllocated = 4;
			Assert.Equal(AIClass.Brawler, next());                 // threats and routes: 4 < 1 * 5
			threat.assetsAllocated = 5;
			Assert.Equal(AIClass.Sentry, next());
			AI.enemyClasses.Remove(AIClass.Sentry);
			Assert.Equal(AIClass.Scout, next());                   // no sentry class to send

			AI.defensibles.Clear();
			for (int i = 0; i < 3; i++) AI.GetTargetNode(AIClass.Scout);
			Assert.Equal(AIClass.Brawler, next());                 // threats only: 1 * 5 >= 5
			threat.assetsAllocated = 6;
			Assert.Equal(AIClass.Scout, next());
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void ScoutsHeadForTheLeastScoutedGoalsAndBrawlersForThreats()
		{
			Run("load FrogPlanet", "frames 1");
			AI.RegisterThreat(GameObject.Find("Ship"));
			EnemyAI scout1 = Spawn(AIClass.Scout), scout2 = Spawn(AIClass.Scout), brawler = Spawn(AIClass.Brawler);
			Run("frames 1");
			// Shortest ways round the ring from node 0: to goals 2 and 4, and to node 6 beside the ship.
			Assert.Equal(new[] { "Node 1", "Node 2" }, scout1.currentPath.Select(n => n.name));
			Assert.Equal(new[] { "Node 1", "Node 2", "Node 3", "Node 4" }, scout2.currentPath.Select(n => n.name));
			Assert.Equal(new[] { "Node 7", "Node 6" }, brawler.currentPath.Select(n => n.name));

			Vector3 goal = GameObject.Find("Node 2").transform.position;
			float start = Vector3.Distance(scout1.transform.position, goal);
			Run("frames 100");
			Assert.True(Vector3.Distance(scout1.transform.position, goal) < start - 4f);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void SentriesPatrolTheirRouteAndLeashBackWhenDrawnAway()
		{
			Run("load FrogPlanet", "frames 1");
			List<PathingNode> route = Find<PatrolRoute>("PatrolRoute").route;
			EnemyAI sentry = Spawn(AIClass.Sentry);
			Run("frames 30");
			Assert.Equal(route, sentry.currentPath);
			Assert.False(Attacking(sentry));

			// The player walks up: the sentry attacks it.
			Transform player = GameObject.Find("Player").transform;
			player.position = sentry.transform.position + sentry.transform.forward * 3f;
			Run("frames 5");
			Assert.True(Attacking(sentry));

			// Both are drawn a quarter round the planet, far from the sentry's node: it gives up and heads back.
			foreach (Transform t in new[] { sentry.transform, player })
				t.position = Quaternion.Euler(0f, -90f, 0f) * t.position;
			float away = sentry.NodeDistance();
			Run("frames 2");
			Assert.False(Attacking(sentry));
			Assert.Equal(route, sentry.currentPath);
			Run("frames 50");
			Assert.True(sentry.NodeDistance() < away - 0.5f);
			Assert.False(Attacking(sentry));
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>SentryBehavior's next leg once a leg runs out: an open route turns back at its end, a loop goes on round.</summary>
		[Fact]
		public void SentryRoutesTurnBackAtTheirEndsOrLoopRound()
		{
			Run("load FrogPlanet", "frames 1");
			PatrolRoute patrol = Find<PatrolRoute>("PatrolRoute");
			EnemyAI sentry = Spawn(AIClass.Sentry);
			Run("frames 1");
			foreach (bool loop in new[] { false, true })
			{
				patrol.isLoop = loop;
				sentry.currentNode = patrol.route.Last();
				sentry.currentPath = new List<PathingNode> { patrol.route.Last() };
				Run("frames 1");
				Assert.Equal(loop ? new[] { "Node 1", "Node 7", "Node 0" } : new[] { "Node 1", "Node 0", "Node 7" },
					sentry.currentPath.Select(n => n.name));
			}
			// Off the route, it paths back to the route's start.
			sentry.currentNode = GameObject.Find("Node 3").GetComponent<PathingNode>();
			sentry.currentPath.Clear();
			Run("frames 1");
			Assert.Equal("Node 7", sentry.currentPath.Last().name);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void TheBossHuntsThePlayerAndPanicsItsSwarmWhileBetrayersHuntFriendlies()
		{
			Run("load FrogPlanet", "frames 1");
			Health player = Find<Health>("Player");
			EnemyAI boss = Spawn(AIClass.Boss);
			EnemyAI betrayer = Place(Spawn(AIClass.Brawler), Quaternion.Euler(0f, 40f, 0f) * Vector3.right);
			EnemyAI prey = Place(Spawn(AIClass.Scout), Quaternion.Euler(0f, 20f, 0f) * Vector3.right);
			// The betrayer walks back to the spawner's node, past a (standing) scout.
			betrayer.AIClass = AIClass.Betrayer;
			betrayer.currentPath.Add(betrayer.currentNode);
			prey.speed = 0f;
			Run("frames 150");
			Assert.InRange(Vector3.Distance(boss.transform.position, player.transform.position), 0f, 3f);
			Assert.True(player.CurrentHealth < player.MaxHealth);
			Assert.True(Attacking(betrayer));
			Assert.True(prey.GetComponent<Health>().CurrentHealth < prey.GetComponent<Health>().MaxHealth);

			// Hurt badly, the boss sends every enemy at the player.
			Assert.False(Attacking(prey));
			boss.GetComponent<Health>().CurrentHealth = 250f;
			Run("frames 1");
			Assert.True(Attacking(prey));

			// A brawler again, the betrayer goes for the threat in its range at once.
			Place(player, betrayer.transform.position + betrayer.transform.forward * 3f);
			betrayer.AIClass = AIClass.Brawler;
			Run("frames 1");
			Assert.False(betrayer.genericPathing);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void MeleeAndRangedAttacksHurtThroughTheAttackManager()
		{
			Run("load FrogPlanet", "frames 1");
			Health player = Find<Health>("Player");
			EnemyAI brawler = Place(Spawn(AIClass.Brawler), player.transform.position + player.transform.forward);
			Run("frames 40");
			Assert.Equal(player.MaxHealth - brawler.GetComponent<MeleeAttack>().Damage, player.CurrentHealth);

			// Far from the brawler, beside the spawner, a sentry shoots the player.
			Place(player, Quaternion.Euler(0f, 15f, 0f) * Vector3.right).CurrentHealth = player.MaxHealth;
			EnemyAI sentry = Spawn(AIClass.Sentry);
			Run("frames 60");
			Assert.Equal(player.MaxHealth - sentry.GetComponent<RangedAttack>().Damage, player.CurrentHealth);
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>A bullet from the "Bullets" pool, fired at a point (at 20 units/s) as a turret fires it at enemies.</summary>
		static void Shoot(Vector3 from, Vector3 at, float damage, params string[] effects)
		{
			Transform bullet = PoolManager.Pools["Bullets"].Spawn(PlanetScene.Bullet, from, Quaternion.identity);
			bullet.GetComponent<ProjectileAttack>().Fire(null, new List<string> { "Enemy" }, (at - from).normalized * 50f, damage, effects.ToList());
			Run("frames 15");
		}

		[Fact]
		public void ProjectilesCountWeakSpotsKnockBackAndSpreadTheirEffects()
		{
			Run("load FrogPlanet", "frames 1");
			AI.RegisterThreat(GameObject.Find("Ship"));
			EnemyAI target = Spawn(AIClass.Brawler), near = Place(Spawn(AIClass.Brawler), Quaternion.Euler(0f, 15f, 0f) * Vector3.right);
			target.speed = near.speed = 0f;
			Run("frames 30");
			Health health = target.GetComponent<Health>(), nearHealth = near.GetComponent<Health>();
			Vector3 at = target.transform.position, front = at + target.transform.forward * 1.5f;
			Vector3 weakSpot = target.GetComponentInChildren<Weakness>().transform.position;

			Shoot(front, at, 2f);
			Assert.Equal(health.MaxHealth - 2f, health.CurrentHealth);
			Shoot(weakSpot - target.transform.forward * 1.5f, weakSpot, 2f);
			Assert.Equal(health.MaxHealth - 2f - 3 * 2f, health.CurrentHealth);

			// A slow shot spreads the last debuff it names round the hit, one to each enemy; the enemy hit takes all its effects.
			Shoot(front, at, 0f, "slow", "betrayal");
			Assert.Contains(near.GetComponent<StatusEffect>().buffs, b => b is BetrayalDebuff);
			Assert.DoesNotContain(near.GetComponent<StatusEffect>().buffs, b => b is SlowDebuff);
			Assert.Contains(target.GetComponent<StatusEffect>().buffs, b => b is SlowDebuff);
			Assert.Equal(AIClass.Betrayer, target.AIClass);
			Assert.Equal(AIClass.Betrayer, near.AIClass);

			// A rocket knocks the enemies round the hit away and hurts them.
			float before = Vector3.Distance(near.transform.position, at);
			Shoot(front, at, 1f, "rocket");
			Assert.True(Vector3.Distance(near.transform.position, at) > before + 0.5f);
			Assert.True(nearHealth.CurrentHealth < nearHealth.MaxHealth);

			// Plain shots on the bullets the pool gives back carry none of those effects to the enemy beside the hit.
			float nearBefore = nearHealth.CurrentHealth;
			Run("frames 60");
			for (int i = 0; i < 4; i++) Shoot(front, at, 1f);
			Assert.Equal(nearBefore, nearHealth.CurrentHealth);

			// Ten seconds after the slow shot both are brawlers again.
			Run("frames 360");
			Assert.Equal(AIClass.Brawler, target.AIClass);
			Assert.Equal(AIClass.Brawler, near.AIClass);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void StatusEffectsActUntilEachOnesDurationEnds()
		{
			Run("load FrogPlanet", "frames 1");
			EnemyAI scout = Spawn(AIClass.Scout);
			Run("frames 30");
			float speed = scout.speed;
			Health health = scout.GetComponent<Health>(), player = Find<Health>("Player");
			StatusEffect effects = scout.GetComponent<StatusEffect>(), playerEffects = player.GetComponent<StatusEffect>();
			PlayerAnimationController walk = player.GetComponent<PlayerAnimationController>();
			effects.AddBuff(new SlowDebuff(1, 1));
			effects.AddBuff(new FearDebuff(2, 1));
			effects.AddBuff(new PoisonDebuff(3, 2, 1));
			effects.AddBuff(new BetrayalDebuff(2, 1));
			playerEffects.AddBuff(new FearDebuff(2, 1));
			playerEffects.AddBuff(new InvulnerableBuff { duration = 2, coolDown = 1 });
			Run("frames 1");
			Assert.Equal(-speed / 2, scout.speed);
			Assert.Equal(AIClass.Betrayer, scout.AIClass);
			player.CurrentHealth = 50f;
			Assert.Equal(player.MaxHealth, player.CurrentHealth);
			player.CurrentHealth = -5f;
			Assert.False(player.IsDead);
			// Feared, the player runs away from where it is steered.
			Vector3 start = player.transform.position, ahead = GameObject.Find("Camera").transform.forward;
			Run("axis Vertical 1", "frames 10", "axis Vertical 0");
			Assert.True(Vector3.Dot(player.transform.position - start, ahead) < -0.5f);

			// The slow ends after its second; poison has ticked once a second.
			Run("frames 60");
			Assert.Equal(-speed, scout.speed);
			Assert.Equal(health.MaxHealth - 3f, health.CurrentHealth);

			Run("frames 50");
			Assert.Equal(speed, scout.speed);
			Assert.Equal(AIClass.Scout, scout.AIClass);
			Assert.Empty(effects.buffs);
			Assert.Empty(playerEffects.buffs);
			Assert.True(walk.forwardSpeed > 0f);
			player.CurrentHealth = 50f;
			Assert.Equal(50f, player.CurrentHealth);
			Run("frames 60");
			Assert.Equal(health.MaxHealth - 3f, health.CurrentHealth);

			// Dead while slowed, feared and betrayed, it comes back from the pool as a scout at its own speed.
			effects.AddBuff(new SlowDebuff(10, 1));
			effects.AddBuff(new FearDebuff(10, 1));
			effects.AddBuff(new BetrayalDebuff(10, 1));
			Run("frames 1");
			health.CurrentHealth = 0f;
			Run("frames 60");
			Assert.Same(scout, Spawn(AIClass.Scout));
			Assert.Equal(speed, scout.speed);
			Assert.Equal(AIClass.Scout, scout.AIClass);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
