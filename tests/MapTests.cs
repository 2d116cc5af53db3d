/*
 * Checks the galaxy map's tower loadout and how it reaches a planet. Chosen towers fill button
 * slots from the top down at y = 230, 160, 90 and 20, 70 apart. Removing a tower shifts the
 * buttons below it up, and a fifth tower gets no slot. The loadout then sets the planet's tower
 * keys and action bar icons. Clicking a planet flies the ship there only once a tower is chosen,
 * while dragging and the wheel move the map camera.
 */
using Galrazo.EventSystem;
using Galrazo.EventSystem.Towers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galrazo.Tests
{
	public class MapTests : GameTest
	{
		/// <summary>
		/// The slot is read from the button's anchoredPosition.y, the vertical offset inside its
		/// parent.
		/// </summary>
		static float SlotY(string button) { return Find<RectTransform>(button).anchoredPosition.y; }

		[Fact]
		public void TheChosenTowersReachThePlanetsSlotsAndActionBar()
		{
			Run("load GalaxyMap", "frames 1", "call SelectionManager AddSniperToSelected", "call SelectionManager AddRocketToSelected",
				"call SelectionManager AddMachineGunToSelected", "call SelectionManager RemoveSniperFromSelected");
			// The removed sniper's button is gone, so rocket and machine gun move up into the
			// first two slots.
			Assert.Null(GameObject.Find("SniperButton"));
			Assert.Equal(230, SlotY("RocketButton"));
			Assert.Equal(160, SlotY("MachineButton"));

			Run("load FrogPlanet", "frames 2", "key 1", "frames 2");
			TowerBuilder builder = Find<TowerBuilder>("TowerBuilder");
			// Key 1 previews the first tower in the loadout, and both its base and its turret take
			// the rocket type.
			Assert.Equal("rocket", builder.GetComponentInChildren<TowerBase>().TowerType);
			Assert.Equal("rocket", builder.GetComponentInChildren<TowerTurret>().TowerType);
			Run("key 2", "frames 2");
			Assert.Equal("machine", builder.GetComponentInChildren<TowerTurret>().TowerType);

			// Only two towers were chosen, so the last two action bar buttons are expected to show
			// the sprite named "none".
			string[] icons = { "rocket", "machine", "none", "none" };
			for (int i = 0; i < 4; i++)
				Assert.Equal(icons[i], Find<Image>("Button" + (i + 1)).sprite.name);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void RemovingASlotMovesTheLowerButtonsUpAndTheFifthTowerIsRefused()
		{
			Run("load GalaxyMap", "frames 1");
			foreach (string type in new[] { "Sniper", "Rocket", "MachineGun", "Poison", "Slow" })
				Run("call SelectionManager Add" + type + "ToSelected");
			// With four slots already taken by the first four towers, the fifth, Slow, gets no
			// button.
			Assert.Null(GameObject.Find("SlowButton"));
			Assert.Equal(20, SlotY("PoisonButton"));

			// Out of x, then out of a: the poison tower goes from y to x to b.
			Run("call SelectionManager RemoveMachineGunFromSelected");
			Assert.Equal(90, SlotY("PoisonButton"));
			Run("call SelectionManager RemoveSniperFromSelected");
			Assert.Equal(230, SlotY("RocketButton"));
			Assert.Equal(160, SlotY("PoisonButton"));
			// After both removals poison sits in the second slot, and bTower is expected to report
			// it.
			Assert.Equal("poison", Find<TowerConfiguration>("TowerConfiguration").bTower());
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void AClickOnAPlanetWithALoadoutFliesTheShipThereAndLoadsItsSceneAndTheMapCameraOrbitsAndZooms()
		{
			// The FrogPlanet is at (827, 360) on the screen.
			Run("load GalaxyMap", "frames 1", "mouse 827 360", "button Fire1", "frames 1");
			// Without any tower chosen, the click leaves the ship with no target planet and still
			// attached to its parent.
			ShipApproach ship = Find<ShipApproach>("Small Ship");
			Assert.Null(ship.planet);
			Assert.NotNull(ship.transform.parent);

			// The mouse stays over the planet, so the same click, now with a sniper chosen, is
			// expected to set the target and detach the ship.
			Run("call SelectionManager AddSniperToSelected", "button Fire1", "frames 1");
			Assert.Same(GameObject.Find("FrogPlanet").rigidbody, ship.planet);
			Assert.Null(ship.transform.parent);
			Vector3 start = ship.transform.position;
			Run("frames 20");
			// Twenty frames must bring the ship more than 3 units closer to the point (6, 0, 0).
			Assert.True(Vector3.Distance(ship.transform.position, new Vector3(6, 0, 0)) < Vector3.Distance(start, new Vector3(6, 0, 0)) - 3);

			// Dragging orbits the camera about the galaxy's centre; the wheel zooms out.
			Transform cam = Camera.main.transform;
			Vector3 view = cam.forward;
			Run("hold Mouse0", "axis Mouse X 1", "frames 10", "release Mouse0", "axis Mouse X 0");
			// Ten frames of horizontal drag are expected to turn the view by 15 to 25 degrees,
			// while it keeps looking at the origin.
			Assert.InRange(Vector3.Angle(view, cam.forward), 15f, 25f);
			Assert.InRange(Vector3.Angle(cam.forward, -cam.position), 0f, 0.1f);
			Run("axis Mouse ScrollWheel 0.25", "frames 5", "axis Mouse ScrollWheel 0");
			// A wheel input of 0.25 held for five frames is expected to leave the camera 25 units
			// from the centre.
			Assert.InRange(cam.position.magnitude, 24.9f, 25.1f);

			Run("frames 300");
			Assert.Equal("FrogPlanet", Application.loadedLevelName);
			Assert.NotNull(GameManager.Instance.ObjectManager.Get("Player"));
			Assert.Empty(EngineHost.Errors);
		}
	}
}
