using Galrazo.Utility;
using UnityEngine;
using Xunit;

namespace Galrazo.Tests
{
	public class SceneTests : GameTest
	{
		[Fact]
		public void EachSceneLoadsByNameAndRunsAndNewGameLoadsTheGalaxyMap()
		{
			// Each scene by name, with an object that only its own builder makes.
			var scenes = new[] {
				("Menu", typeof(TiltWindow)), ("Settings", typeof(BackScript)), ("GalaxyMap", typeof(ButtonManager)),
				("Tutorial", typeof(TutorialScript)), ("FrogPlanet", typeof(FrogPlanetLevel)),
				("FungiPlanet", typeof(FungusEvents)), ("Planet 2", typeof(PausePlanet2)) };
			foreach (var (name, own) in scenes)
			{
				Run("load " + name, "frames 30");
				Assert.Equal(name, Application.loadedLevelName);
				Assert.NotNull(Object.FindObjectOfType(own));
				Assert.Empty(EngineHost.Errors);
			}

			// From the start: Menu, then its New Game button.
			Run("load Menu", "call New Game newGame", "frames 1");
			Assert.Equal("GalaxyMap", Application.loadedLevelName);
			Assert.NotNull(Object.FindObjectOfType<ButtonManager>());
			Assert.Empty(EngineHost.Errors);
		}
	}
}
