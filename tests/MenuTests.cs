/*
 * Checks the main menu's buttons and the scene fader. Each menu button loads its scene, writes to
 * the log or requests a quit, and the menu panel tilts toward the mouse. On a planet the fader
 * starts fully black and fades to clear, then turns itself off. SwitchScene fades back to black
 * before the new scene loads.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galrazo.Tests
{
	public class MenuTests : GameTest
	{
		/// <summary>
		/// Unity gives Euler angles in the range 0 to 360, so 357 becomes -3 here and tilts on both
		/// sides can be compared.
		/// </summary>
		static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }

		[Fact]
		public void MenuButtonsLoadTheirScenesLogAndQuitAndThePanelTiltsTowardTheMouse()
		{
			Run("load Menu", "call New Game newGame", "frames 1");
			Assert.Equal("GalaxyMap", Application.loadedLevelName);
			Run("load Menu", "call Settings settings", "frames 1");
			Assert.Equal("Settings", Application.loadedLevelName);
			Run("call Back back", "frames 1");
			Assert.Equal("Menu", Application.loadedLevelName);

			// Console output is redirected to a StringWriter and restored in finally, so later
			// tests do not keep writing into this buffer.
			TextWriter console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try { Run("call Log WriteToLog"); }
			finally { Console.SetOut(console); }
			Assert.Contains("button has been pressed", log.ToString());

			// The mouse up and right of the centre turns the panel's face right (about y) and up (about -x).
			Run("mouse 960 540", "frames 60");
			Vector3 tilt = GameObject.Find("Menu Panel").transform.localEulerAngles;
			// After 60 frames the panel is expected to turn 2 to 5 degrees about y and -3 to -1
			// degrees about x.
			Assert.InRange(Signed(tilt.y), 2f, 5f);
			Assert.InRange(Signed(tilt.x), -3f, -1f);

			Assert.False(EngineHost.QuitRequested);
			Run("call Quit quit");
			Assert.True(EngineHost.QuitRequested);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void ScenesFadeInFromBlackAndSwitchSceneFadesToBlackThenLoads()
		{
			Run("load FrogPlanet", "frames 1");
			GameObject fader = GameObject.Find("Fader");
			Image image = fader.GetComponent<Image>();
			// In the first frame the fader is expected to be fully opaque.
			Assert.Equal(1f, image.color.a);
			Run("frames 70");
			Assert.InRange(image.color.a, 0.1f, 0.9f);
			Run("frames 150");
			// After 220 frames the image is fully clear and the fader object is switched off.
			Assert.Equal(Color.clear, image.color);
			Assert.False(fader.activeSelf);

			Run("call GameManager SwitchScene GalaxyMap", "frames 70");
			Assert.True(fader.activeSelf);
			Assert.InRange(image.color.a, 0.1f, 0.9f);
			// Seventy frames into the switch the fade is only partway, and the old scene is still
			// loaded.
			Assert.Equal("FrogPlanet", Application.loadedLevelName);
			Run("frames 150");
			Assert.Equal("GalaxyMap", Application.loadedLevelName);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
