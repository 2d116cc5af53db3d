using Galrazo.Controllers;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Managers;
using Galrazo.EventSystem.Towers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galrazo.Tests
{
	public class DialogTests : GameTest
	{
		static string Text(string panel) { return GameObject.Find(panel).transform.Find("Text").GetComponent<Text>().text; }

		static string FrameText(Dialog dialog, int tree, int frame) { return dialog.trees[tree].frames[frame].text; }

		[Fact]
		public void TriggerOpensAScrollingDialogThatAButtonsCloseOnceAndACounterReopens()
		{
			// Planet 2's beacon: walking right from the start passes through its trigger.
			Run("load Planet 2", "frames 30", "axis Horizontal 1", "frames 25", "axis Horizontal 0");
			Dialog beacon = Find<Dialog>("DialogBeacon");
			Transform panel = GameObject.Find("DialogPanel").transform;
			string shown = Text("DialogPanel");
			Assert.True(shown.Length > 0 && shown.Length < FrameText(beacon, 0, 0).Length && FrameText(beacon, 0, 0).StartsWith(shown));
			Assert.InRange(panel.localScale.x, 0.1f, 0.9f);
			Assert.True(Find<PlayerController>("Player").enabled);
			Run("pad A", "frames 1");
			Assert.Equal(FrameText(beacon, 0, 0), Text("DialogPanel"));
			Assert.False(beacon.hasBeenSeen);
			Run("pad A", "frames 15");
			Assert.True(beacon.hasBeenSeen);
			Assert.Equal(0f, panel.localScale.x);

			// Out and back in: a showOnce dialog stays closed.
			Run("axis Horizontal -1", "frames 30", "axis Horizontal 1", "frames 28", "axis Horizontal 0", "frames 5");
			Assert.True(Vector3.Distance(GameObject.Find("Player").transform.position, beacon.transform.position) < 1.5f);
			Assert.Equal(0f, panel.localScale.x);

			// Its counter reopens it on tree 1.
			Run("call DialogBeacon Decrement", "frames 3");
			Assert.InRange(panel.localScale.x, 0.1f, 0.9f);
			Run("pad A", "frames 1");
			Assert.Equal(FrameText(beacon, 1, 0), Text("DialogPanel"));

			// FrogPlanet's greeting: A on its "Next" (goto 1) shows frame 1, an interact frame.
			Run("load FrogPlanet", "frames 105", "pad A", "frames 1", "pad A", "frames 1", "pad A", "frames 1");
			Assert.Null(GameObject.Find("DialogPanel"));
			Assert.Equal(FrameText(Find<Dialog>("FrogPlanetLevel"), 0, 1), Text("InteractPanel"));
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void TutorialBeginsFromTheMenuAndItsDialogsRevealTheHudEnableBuildingAndTakeoff()
		{
			Run("load Tutorial", "frames 30");
			PlayerController player = Find<PlayerController>("Player");
			InputManager input = GameManager.Instance.InputManager;
			Assert.Equal(CameraView.MENU, Find<CameraController>("Camera").view);
			Assert.False(player.enabled || input.CanBuild());
			Run("key KeypadEnter", "frames 30");
			Assert.Equal(CameraView.THIRD_PERSON, Find<CameraController>("Camera").view);
			Assert.True(player.enabled && !input.CanBuild());
			Assert.Null(GameObject.Find("Menu"));

			// Into the ship's trigger: its first dialog holds input off until A closes it.
			Run("axis Vertical -1", "frames 12", "axis Vertical 0", "frames 3");
			Assert.False(player.enabled);
			Run("pad A", "frames 1", "pad A", "frames 1");
			Assert.True(player.enabled);

			// The menu's button starts the timer: the tutorial's dialog opens 7 s later.
			Run("call Tutorial TriggerTimer", "frames 340");
			Assert.True(player.enabled);
			Run("frames 15");
			Assert.False(player.enabled);
			Assert.Null(GameObject.Find("PlayerCreditBar"));
			Run("pad A", "frames 1", "pad A", "frames 1");
			Assert.NotNull(GameObject.Find("PlayerCreditBar"));
			Assert.NotNull(GameObject.Find("PlayerHealthBar"));
			Assert.False(input.CanBuild());
			Run("pad A", "frames 1", "pad A", "frames 1");
			Assert.True(input.CanBuild());
			Assert.NotNull(GameObject.Find("PlayerActionBar"));
			// Its last button starts the 2 s timer of the second tree, whose button enables the takeoff.
			Run("pad A", "frames 1", "pad A", "frames 105", "pad A", "frames 1");
			Dialog tutorial = Find<Dialog>("Tutorial"), ship = Find<Dialog>("Smaller Ship");
			Assert.Equal(FrameText(tutorial, 1, 0), Text("DialogPanel"));
			Run("pad A", "frames 1");

			// Out of the ship's trigger and back: it reopens on the takeoff tree, with input on.
			Run("axis Vertical 1", "frames 20", "axis Vertical -1", "frames 20", "axis Vertical 0", "frames 3", "pad A", "frames 1");
			Assert.Equal(FrameText(ship, 1, 0), Text("DialogPanel"));
			Assert.True(player.enabled);

			// The tutorial loadout: slots a and b preview a machine turret on a rocket base.
			Run("key 1", "frames 1", "key 2", "frames 1");
			Assert.Equal("rocket", player.builder.GetComponentInChildren<TowerBase>().TowerType);
			Assert.Equal("machine", player.builder.GetComponentInChildren<TowerTurret>().TowerType);
			// A on "Take off" (goto -1) closes it and runs TakeOff.Takeoff: the player boards.
			Run("pad A", "frames 1");
			Assert.True(ship.hasBeenSeen);
			Assert.Null(GameObject.Find("Player"));
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void FrogPlanetGreetsAfterTwoSeconds()
		{
			Run("load FrogPlanet", "frames 95");
			Assert.Null(GameObject.Find("DialogPanel"));
			Run("frames 10");
			Assert.StartsWith(Text("DialogPanel"), FrameText(Find<Dialog>("FrogPlanetLevel"), 0, 0));
			Assert.NotEqual("", Text("DialogPanel"));
			Assert.Empty(EngineHost.Errors);
		}
	}
}
