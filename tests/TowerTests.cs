using Galrazo.Controllers;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.EventSystem.Towers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galrazo.Tests
{
	/// <summary>J8-J10: towers that fire by themselves, a mounted tower, the player's abilities.</summary>
	public class TowerTests : GameTest
	{
		/// <summary>
		/// FungiPlanet, with the player moved beside the spawner (on the equator at +x) and a fear tower
		/// (slot x, reload about half a second) placed in front of it; returns the turret.
		/// </summary>
		static GameObject TowerBySpawner()
		{
			Run("load FungiPlanet", "frames 2");
			GameObject.Find("Player").transform.position = new Vector3(1f, 0.5f, 0f).normalized * 11f;
			Run("frames 20", "key 3", "frames 2", "button Fire1", "frames 2");
			return Object.FindObjectOfType<AutoTurretControl>().gameObject;
		}

		static int Shots(GameObject turret)
		{
			return turret.GetComponent<AudioSource>().oneShots;
		}

		[Fact]
		public void PlacedTowerShootsASpawnedEnemy()
		{
			GameObject turret = TowerBySpawner();
			Assert.Equal(0, Shots(turret));
			Run("frames 80");
			Health enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Health>();
			Assert.True(Shots(turret) > 0);
			Assert.True(enemy.CurrentHealth < enemy.MaxHealth);

			// By the enemy base it fires several times as many shots as the "Bullets" pool holds, and
			// the reused bullets still fly and hit: the field goes down, then the base.
			Run("load FungiPlanet", "frames 2");
			GameObject field = GameObject.Find("ForceField");
			Transform player = GameObject.Find("Player").transform;
			player.position = new Vector3(0.7f, -9.82f, 3.93f);
			player.rotation = Quaternion.Euler(356.25f, 90.816f, 158.185f);
			Run("frames 20", "key 3", "frames 2", "button Fire1", "frames 360");
			Assert.False(field.activeSelf);
			Assert.True(GameObject.Find("EnemyBase") == null);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void MountedTowerFiresByHandAndDrawsItsArc()
		{
			GameObject turret = TowerBySpawner();
			CameraController camera = Find<CameraController>("Camera");
			GameObject marker = GameManager.Instance.ObjectManager.Get("Target");
			Vector3 markerStart = marker.transform.position;
			Run("frames 80", "button Enter Tower", "frames 30");
			Assert.Equal(CameraView.FIRST_PERSON, camera.view);
			Assert.True(GameManager.Instance.ObjectManager.Get("TurretReloadBar").activeSelf);
			Assert.Null(GameObject.Find("Player"));

			// Suspended while mounted: it waits loaded for Fire1, then fires once per reload.
			// The reload bar is full while loaded, empties on a shot and fills again.
			int shots = Shots(turret);
			Slider reload = Find<Slider>("TurretReloadSlider");
			Run("frames 40");
			Assert.Equal(shots, Shots(turret));
			Assert.True(reload.maxValue > 0.3f && reload.value == reload.maxValue);
			Run("button Fire1", "frames 1", "button Fire1", "frames 1");
			Assert.Equal(shots + 1, Shots(turret));
			Assert.True(reload.value < 0.1f);
			Run("frames 10");
			Assert.True(reload.value > 0.15f && reload.value < reload.maxValue);
			Run("frames 20", "button Fire1", "frames 1");
			Assert.Equal(shots + 2, Shots(turret));
			Assert.True(turret.GetComponent<LineRenderer>().positionCount > 0);
			Assert.NotEqual(markerStart, marker.transform.position);
			Assert.InRange(Vector3.Angle(marker.transform.forward, turret.transform.position - marker.transform.position), 0f, 1f);

			// Mounted and not firing, the boost comes ready once and halves the reload time once.
			float reloadTime = reload.maxValue;
			Run("frames 320");
			Assert.Equal(reloadTime / 2, reload.maxValue);

			Run("button Enter Tower", "frames 30");
			Assert.Equal(CameraView.THIRD_PERSON, camera.view);
			Assert.False(GameManager.Instance.ObjectManager.Get("TurretReloadBar").activeSelf);
			shots = Shots(turret);
			Run("frames 60");
			Assert.True(Shots(turret) > shots);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void AbilitiesShareOneCooldownAndWorkOnTowersEnemiesAndPortals()
		{
			Run("load FungiPlanet", "frames 2");
			string[] icons = { "Down", "Left", "Right", "Up" };
			foreach (int key in new[] { 6, 7, 8, 5 })
			{
				Run("key " + key, "frames 1");
				foreach (string icon in icons)
					Assert.Equal(icon == icons[key - 5] ? Color.white : Color.gray, Find<Image>(icon).color);
			}

			// Heal (d-pad left) a damaged tower base in front; refund is then held off by the shared cooldown.
			Run("key 3", "frames 2", "button Fire1", "frames 100");
			TowerBase tower = Object.FindObjectOfType<TowerBase>();
			Health health = tower.GetComponent<Health>();
			health.CurrentHealth = 50;
			int credits = GameManager.Instance.ResourceManager.Credits;
			Run("dpad Left", "frames 1", "key Mouse1", "frames 2", "key 8", "frames 1", "key Mouse1", "frames 2");
			Assert.Equal(60, health.CurrentHealth);
			Assert.Equal(credits, GameManager.Instance.ResourceManager.Credits);
			Run("frames 100", "key Mouse1", "frames 2");
			Assert.Equal(credits + tower.Cost * 2 / 3, GameManager.Instance.ResourceManager.Credits);
			Run("frames 110");
			Assert.True(tower == null);

			// Knockback pushes an enemy in front of the player away.
			Transform player = GameObject.Find("Player").transform;
			Rigidbody enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Rigidbody>();
			enemy.transform.position = (player.position + player.forward * 2).normalized * 10.5f;
			Run("frames 1");
			Vector3 before = enemy.velocity;
			Run("key 5", "frames 1", "key Mouse1", "frames 1");
			Assert.True(Vector3.Dot(enemy.velocity - before, enemy.position - player.position) > 0.5f);

			// Two portals, the second made elsewhere, carry the player from the first to the second.
			Run("frames 100", "key 7", "frames 1", "key Mouse1", "frames 2");
			player.position = new Vector3(-11f, 0f, 0f);
			Run("frames 100", "key Mouse1", "frames 2");
			Teleporter[] portals = Object.FindObjectsOfType<Teleporter>();
			Assert.Equal(2, portals.Length);
			player.position = portals[0].transform.position;
			Run("frames 30");
			Assert.True((player.position - portals[1].transform.position).magnitude < 3f);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
