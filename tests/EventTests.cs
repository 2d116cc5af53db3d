/*
 * Each test drives the game through Run commands (load a scene, step frames, press keys, axes,
 * buttons or pad inputs, call methods by object name) and then checks the scene objects that
 * result. The tests cover script triggers on birth, death and collision, pooled bullets, tower
 * debris, the force field and generator, ScriptManager dispatch, the mission's takeoff, the end
 * screens and the HUD. Most tests also assert that the engine host logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using Galrazo.Enemies;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.EventSystem.Managers;
using Galrazo.EventSystem.Scripting;
using Galrazo.EventSystem.Scripting.Scripts;
using Galrazo.Example;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galrazo.Tests
{
	/// <summary>Event scripts (J15), the mission (J16), game over and victory (J17) and the HUD (J18).</summary>
	public class EventTests : GameTest
	{
		/// <summary>
		/// Shorthand for the GameManager singleton's ScriptManager.
		/// </summary>
		static ScriptManager Scripts { get { return GameManager.Instance.ScriptManager; } }

		/// <summary>
		/// Sets trigger and action only after AddComponent, so the caller keeps the object inactive
		/// until both are set.
		/// </summary>
		static T Add<T>(GameObject go, ScriptTrigger trigger, ScriptAction action) where T : ScriptBehaviour
		{
			T script = go.AddComponent<T>();
			script.trigger = trigger;
			script.action = action;
			return script;
		}

		/// <summary>Places the first slot's tower (a sniper) in front of the player, as a player builds one.</summary>
		static GameObject BuildTower()
		{
			// Key 1 selects the first build slot and Fire1 places it. The tower is then looked up
			// by its clone name, so this returns null if nothing was placed.
			Run("load FrogPlanet", "frames 60", "key 1", "frames 2", "button Fire1", "frames 5");
			return GameObject.Find("SniperBase(Clone)");
		}

		[Fact]
		public void AnEnemysBirthAndDeathAndABulletsCollisionRunTheirScripts()
		{
			Run("load FrogPlanet", "frames 1");
			EnemySpawn spawner = Find<EnemySpawn>("EnemySpawn");
			spawner.spawn = false;
			// Spawning is stopped, so this sends one enemy directly; a sentry, because the route
			// is unguarded and no scouts are out.
			spawner.SendMessage("SpawnEnemy");
			GameObject enemy = GameObject.Find("Sentry(Clone)");
			Run("frames 2");
			// Birth: the muzzle flash shows, then goes out; the enemy grows from half size to full.
			Assert.True(enemy.GetComponent<Light>().enabled);
			// Two frames in, the scale has left 0.5 but not yet reached 1, so the birth scaling is
			// still running.
			Assert.InRange(enemy.transform.localScale.x, 0.5f, 0.99f);
			Run("frames 30");
			Assert.False(enemy.GetComponent<Light>().enabled);
			Assert.Equal(Vector3.one, enemy.transform.localScale);

			// A bullet kills it: the bullet explodes; the enemy pays credits, plays dead and goes back to its pool.
			int credits = GameManager.Instance.ResourceManager.Credits;
			Vector3 from = enemy.transform.position + enemy.transform.forward * 1.5f;
			GameObject bullet = PoolManager.Pools["Bullets"].Spawn(PlanetScene.Bullet, from, Quaternion.identity).gameObject;
			// The bullet starts 1.5 units in front of the enemy and flies back along its forward
			// axis. Its 100 damage is enough to kill.
			bullet.GetComponent<ProjectileAttack>().Fire(null, new List<string> { "Enemy" }, -enemy.transform.forward * 50f, 100f, new List<string> { "sniper" });
			Run("frames 10");
			Assert.True(bullet.transform.Find("CFX_Explosion").gameObject.activeSelf);
			Assert.False(bullet.GetComponent<Collider>().enabled);
			Assert.False(bullet.GetComponent<Renderer>().enabled);
			Assert.True(enemy.GetComponent<Health>().IsDead);
			Assert.Equal(credits + 5, GameManager.Instance.ResourceManager.Credits);
			Assert.True(enemy.GetComponent<Animator>().GetBool("Dead"));
			// Still active while the death animation plays; it is deactivated back to the pool
			// only after the 50 further frames below.
			Assert.True(enemy.activeSelf);
			Run("frames 50");
			Assert.False(enemy.activeSelf);
			Assert.False(bullet.activeSelf);

			// Taken from the pool again, it shows no explosion before it is fired.
			Enables explosion = bullet.transform.Find("CFX_Explosion").gameObject.AddComponent<Enables>();
			// The pool hands back the very bullet that exploded, not a new one.
			Assert.Same(bullet, PoolManager.Pools["Bullets"].Spawn(PlanetScene.Bullet, from, Quaternion.identity).gameObject);
			Assert.Equal(0, explosion.count);
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>Counts its object's activations.</summary>
		class Enables : MonoBehaviour
		{
			public int count;
			void OnEnable() { count++; }
		}

		[Fact]
		public void ATowersDeathTakesItDownAndLeavesDebrisForAWhile()
		{
			GameObject tower = BuildTower();
			tower.GetComponent<Health>().CurrentHealth = 0f;
			Run("frames 90");
			// Unity's overloaded equality reports a destroyed object as null, so this pair of
			// checks brackets when the tower is removed: after 90 frames but by 110.
			Assert.True(tower != null);
			Run("frames 20");
			Assert.True(tower == null);
			Assert.NotNull(GameObject.Find("DestroyedTower(Clone)"));
			Run("frames 160");
			Assert.Null(GameObject.Find("DestroyedTower(Clone)"));
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void AShotDownFieldGoesAfterItsDelayAndADeadGeneratorDropsItsFieldAndCallsTheBoss()
		{
			Run("load FrogPlanet", "frames 1");
			GameObject field = GameObject.Find("ForceField");
			field.GetComponent<Health>().CurrentHealth = 0f;
			Run("frames 10");
			// The field still stands 10 frames after dying and is gone by 30.
			Assert.True(field.activeSelf);
			Run("frames 20");
			Assert.False(field.activeSelf);

			// Reloading gives a fresh field for the generator case.
			Run("load FrogPlanet", "frames 1");
			field = GameObject.Find("ForceField");
			GameObject generator = GameObject.Find("Generator");
			generator.GetComponent<Health>().CurrentHealth = 0f;
			Run("frames 1");
			Assert.False(generator.activeSelf);
			Assert.False(field.activeSelf);
			Run("frames 80");
			Assert.NotNull(GameObject.Find("Boss(Clone)"));
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>ScriptManager hands a trigger only to the scripts of that object and trigger; each does its action.</summary>
		[Fact]
		public void ATriggerRunsOnlyItsOwnScriptsEachDoingItsAction()
		{
			Run("load FrogPlanet", "frames 1");
			GameObject go = new GameObject("Scripted");
			// On an inactive object, Awake and OnEnable wait for activation, so each script sees
			// its trigger and action before it first runs.
			go.SetActive(false);
			DestroyScript destroy = Add<DestroyScript>(go, ScriptTrigger.Death, ScriptAction.Enable);
			DisableScript disable = Add<DisableScript>(go, ScriptTrigger.Death, ScriptAction.Disable);
			ScaleScript scale = Add<ScaleScript>(go, ScriptTrigger.Birth, ScriptAction.Enable);
			go.SetActive(true);
			// Until triggered, each script is in the state opposite to its action.
			Assert.False(destroy.enabled);
			Assert.True(disable.enabled);
			// Both Death scripts on this object are counted; the Birth script is not.
			Assert.Equal(2, Scripts.Count(go, ScriptTrigger.Death));

			// A Death on an object without scripts, and a Collision on this one, must leave every
			// script unchanged. Only the Death that follows flips destroy on and disable off.
			Scripts.TriggerEvent(new GameObject("Bare"), ScriptTrigger.Death);
			Scripts.TriggerEvent(go, ScriptTrigger.Collision);
			Scripts.TriggerEvent(go, ScriptTrigger.Death);
			Assert.True(destroy.enabled);
			Assert.False(disable.enabled);
			// No Birth trigger is sent, so the scale script stays disabled.
			Assert.False(scale.enabled);
		}

		[Fact]
		public void DestroyingTheLastObjectiveFliesTheShipOffInTwoLegsAndReturnsToTheGalaxyMap()
		{
			Run("load FrogPlanet", "frames 1");
			Mission mission = Find<Mission>("Mission");
			GameObject enemyBase = GameObject.Find("EnemyBase");
			Assert.Equal(new[] { enemyBase }, mission.objectives.Keys);
			TakeOff ship = Find<TakeOff>("Ship");
			Transform t = ship.transform;
			Vector3 start = t.position;
			// Only target1.y and the y and z parts of target2 are used, along the ship's up and
			// forward axes.
			Vector3 leg1 = start + t.up * ship.target1.y, leg2 = leg1 + t.up * ship.target2.y + t.forward * ship.target2.z;

			enemyBase.GetComponent<Health>().CurrentHealth = 0f;
			Run("frames 45");
			// After 45 frames the ship has not moved yet.
			Assert.Equal(start, t.position);
			var track = new List<Vector3>();
			// Positions are recorded every frame, because the ship only passes through leg1 and
			// does not stop there.
			for (int i = 0; i < 120; i++)
			{
				Run("frames 1");
				track.Add(t.position);
			}
			Assert.Empty(mission.objectives);
			Assert.True(enemyBase == null);
			Assert.Null(GameObject.Find("Player"));
			Assert.Contains(track, p => Vector3.Distance(p, leg1) < 0.1f);
			Assert.InRange(Vector3.Distance(t.position, leg2), 0f, 1f);

			Run("frames 220");
			// The SelectionManager appearing marks the return to the galaxy map.
			Assert.NotNull(GameObject.Find("SelectionManager"));
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>The player's Death enables its ExitLevelScript; the enemy base's runs its FunctionScript, "Victory".</summary>
		[Theory]
		[InlineData("Player", "GameOver")]
		[InlineData("EnemyBase", "Victory")]
		public void TheGameEndsWithInputStoppedTheBarsHiddenAndItsScreenShown(string dying, string screen)
		{
			Run("load FrogPlanet", "frames 30");
			// The end screen starts inactive, so it comes from ObjectManager; GameObject.Find
			// skips inactive objects.
			GameObject end = GameManager.Instance.ObjectManager.Get(screen);
			Transform player = GameObject.Find("Player").transform;
			Assert.False(end.activeSelf);
			Find<Health>(dying).CurrentHealth = 0f;
			Run("frames 2");
			Assert.True(end.activeSelf);
			foreach (string bar in new[] { "PlayerActionBar", "PlayerHealthBar", "PlayerCreditBar", "PlayerAbilityBar" })
				Assert.False(GameManager.Instance.ObjectManager.Get(bar).activeSelf);
			Vector3 at = player.position;
			Run("axis Vertical 1", "frames 10");
			// With input stopped, steering forward for 10 frames must move the player at most
			// 0.05.
			Assert.InRange(Vector3.Distance(at, player.position), 0f, 0.05f);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void HealthBarsFollowHealthAndBuildLocksShowWhenDisabled()
		{
			Health tower = BuildTower().GetComponent<Health>(), player = Find<Health>("Player");
			player.CurrentHealth = 60f;
			tower.CurrentHealth = 30f;
			Run("frames 1");
			Slider playerBar = GameObject.Find("PlayerHealthBar").GetComponentInChildren<Slider>();
			// Slider clamps value into [minValue, maxValue]. A reading of 60 therefore shows the
			// bar's maxValue was already at least 60 when the value was set.
			Assert.Equal(60f, playerBar.value);
			Assert.Equal(player.MaxHealth, playerBar.maxValue);
			Assert.Equal(30f, tower.healthbar.GetComponent<Slider>().value);

			ButtonPanelManager panel = Find<ButtonPanelManager>("ButtonPanel");
			Assert.False(panel.SniperLock.activeSelf);
			// Only the two disabled panels show locks; the rocket lock stays hidden.
			Run("call ButtonPanel DisableSniper", "call ButtonPanel DisableMining");
			Assert.True(panel.SniperLock.activeSelf);
			Assert.True(panel.MiningLock.activeSelf);
			Assert.False(panel.RocketLock.activeSelf);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
