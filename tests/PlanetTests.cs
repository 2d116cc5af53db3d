/*
 * Checks walking on the planet, the camera views and building towers on FungiPlanet, and the view
 * that the Tutorial starts in. The player is dropped in, lands, walks and jumps while staying at
 * standing height and upright. The World View button switches between an orbiting map view and a
 * view behind the player. Number keys preview a tower base and turret, and Fire1 places them only
 * where allowed and only with enough credits.
 */
using System.Linq;
using Galrazo.Controllers;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Towers;
using Galrazo.Physics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galrazo.Tests
{
	/// <summary>J5-J7: walking on the planet, the camera views, building towers.</summary>
	public class PlanetTests : GameTest
	{
		const float Standing = 10.6f; // planet radius 10, the capsule's foot 0.6 below the pivot

		static void Upright(GameObject go)
		{
			// The planet's centre is at the origin, so the position is also the outward normal,
			// and up must stay within 1 degree of it.
			Assert.True(Vector3.Angle(go.transform.up, go.transform.position) < 1f);
		}

		[Fact]
		public void PlayerLandsWalksAndJumpsOnThePlanet()
		{
			Run("load FungiPlanet");
			GameObject player = GameObject.Find("Player");
			// The player starts more than 0.3 above standing height, so it has to fall and land.
			Assert.True(player.transform.position.magnitude > Standing + 0.3f);
			Run("frames 30");
			Assert.True(player.GetComponent<GravityBody>().grounded);
			// The precision of 1 rounds both values to one decimal, so 10.6 allows for small
			// settling.
			Assert.Equal(Standing, player.transform.position.magnitude, 1);
			Upright(player);

			Vector3 start = player.transform.position;
			Run("axis Vertical 1", "frames 25", "axis Vertical 0", "frames 2");
			Assert.True((player.transform.position - start).magnitude > 2f);
			Assert.Equal(Standing, player.transform.position.magnitude, 1);
			Upright(player);

			// A running jump, released: it lands and then stands still.
			Run("axis Vertical 1", "frames 10", "button Jump", "frames 2", "axis Vertical 0", "frames 7");
			// Seven frames after the jump the player must still be in the air.
			Assert.True(player.transform.position.magnitude > Standing + 0.3f);
			Run("frames 60");
			Assert.Equal(Standing, player.transform.position.magnitude, 1);
			Assert.True(player.GetComponent<GravityBody>().grounded);
			Upright(player);
			Vector3 landed = player.transform.position;
			Run("frames 50");
			Assert.True((player.transform.position - landed).magnitude < 0.5f);

			// Forward held through the jump: it comes down within 2 s and stops a second after letting go.
			Run("axis Vertical 1", "button Jump", "frames 100");
			Assert.Equal(Standing, player.transform.position.magnitude, 1);
			Assert.True(player.GetComponent<GravityBody>().grounded);
			Run("axis Vertical 0", "frames 50");
			landed = player.transform.position;
			Run("frames 50");
			// With forward released for 50 frames first, the player must have nearly stopped,
			// moving less than 0.05 over the next 50.
			Assert.True((player.transform.position - landed).magnitude < 0.05f);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void WorldViewTogglesTheMapViewAndTheTutorialStartsInFrontOfThePlayer()
		{
			Run("load FungiPlanet", "frames 30");
			CameraController camera = Find<CameraController>("Camera");
			Transform player = GameObject.Find("Player").transform;
			Run("button World View", "frames 30");
			Assert.Equal(CameraView.MAP, camera.view);
			// In map view the camera is expected to sit at mapView.distance from the planet's
			// centre, and orbiting must keep it there.
			Assert.Equal(camera.mapView.distance, camera.transform.position.magnitude, 1);
			Vector3 map = camera.transform.position;
			Run("axis Mouse X 1", "frames 10", "axis Mouse X 0");
			Assert.True((camera.transform.position - map).magnitude > 1f);
			Assert.Equal(camera.mapView.distance, camera.transform.position.magnitude, 1);

			Run("button World View", "frames 30");
			Assert.Equal(CameraView.THIRD_PERSON, camera.view);
			Vector3 offset = camera.transform.position - player.position;
			// The camera is expected to sit more than 1 unit behind and more than 1 unit above the
			// player.
			Assert.True(Vector3.Dot(offset, player.forward) < -1f);
			Assert.True(Vector3.Dot(offset, player.up) > 1f);

			Run("load Tutorial", "frames 30");
			camera = Find<CameraController>("Camera");
			player = GameObject.Find("Player").transform;
			Assert.Equal(CameraView.MENU, camera.view);
			// In the Tutorial the camera starts in the MENU view, more than 1 unit in front of the
			// player.
			Assert.True(Vector3.Dot(camera.transform.position - player.position, player.forward) > 1f);
			Assert.Empty(EngineHost.Errors);
		}

		static Tower[] Preview(TowerBuilder builder)
		{
			// The previewed pieces are Tower components held under the builder, base first.
			return builder.GetComponentsInChildren<Tower>();
		}

		[Fact]
		public void KeysPreviewTowersAndFire1PlacesThemWhereAllowed()
		{
			Run("load FungiPlanet", "frames 30");
			GameManager gm = GameManager.Instance;
			TowerBuilder builder = Find<TowerBuilder>("TowerBuilder");
			Text label = Find<Text>("Credits");
			int credits = gm.ResourceManager.Credits;

			Run("key 1", "frames 1", "key 2", "frames 2");
			Tower[] preview = Preview(builder);
			// Key 1 picks the sniper base and key 2 the poison turret, and the cost is looked up
			// turret first, base second.
			Assert.Equal(new[] { "sniper", "poison" }, preview.Select(t => t.TowerType));
			Assert.IsType<TowerBase>(preview[0]);
			int cost = gm.TowerManager.GetTowerCost("poison", "sniper");
			Run("button Fire1", "frames 30");
			Assert.Empty(Preview(builder));
			Assert.Equal(credits - cost, gm.ResourceManager.Credits);
			Assert.Equal((credits - cost).ToString(), label.text);
			TowerBase placed = Object.FindObjectOfType<TowerBase>();
			// A placed tower's body is expected to be kinematic.
			Assert.True(placed.GetComponent<Rigidbody>().isKinematic);

			// Too close to the placed tower: nothing happens; X cancels the preview.
			Run("pad X", "frames 2");
			Assert.Equal(new[] { "fear", "fear" }, Preview(builder).Select(t => t.TowerType));
			Run("button Fire1", "frames 2");
			// Preview pieces are parented to the builder, so only bases with no parent are counted
			// as placed.
			Assert.Single(Object.FindObjectsOfType<TowerBase>(), b => b.transform.parent == null);
			Assert.Equal(credits - cost, gm.ResourceManager.Credits);
			Run("key X", "frames 2");
			Assert.Empty(Preview(builder));

			// Elsewhere, credits equal to the cost are not enough; one more is.
			Run("axis Horizontal 1", "frames 40", "axis Horizontal 0", "frames 2");
			gm.ResourceManager.Credits = gm.TowerManager.GetTowerCost("fear", "fear");
			Run("key 3", "frames 2", "button Fire1", "frames 2");
			Assert.Single(Preview(builder), t => t is TowerBase);
			Assert.Equal(gm.TowerManager.GetTowerCost("fear", "fear"), gm.ResourceManager.Credits);
			gm.ResourceManager.Credits++;
			Run("button Fire1", "frames 2");
			Assert.Empty(Preview(builder));
			// The credits are set to the cost plus one, and placing the tower leaves 1.
			Assert.Equal(1, gm.ResourceManager.Credits);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
