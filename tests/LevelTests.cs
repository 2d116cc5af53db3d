/*
 * Runs each planet scene through its pause window and then checks one FungiPlanet scene in depth.
 * Each planet is paused, resumed, restarted, quit and left for the galaxy map, with the time scale
 * checked at each step. The second test waits for spawned critters and reads back the values
 * pushed into the sky, the atmosphere shader, the camera's image effects, the generator animation
 * and the fungus particles. Every test starts from a reset engine and drives it with text
 * commands, ending with no logged engine errors.
 */
using System.Reflection;
using Galrazo.Critters;
using UnityEngine;
using Xunit;

namespace Galrazo.Tests
{
	public class LevelTests : GameTest
	{
		[Theory]
		[InlineData("Tutorial")]
		[InlineData("FrogPlanet")]
		[InlineData("FungiPlanet")]
		[InlineData("Planet 2")]
		public void PauseStopsTimeAndItsWindowRestartsQuitsAndLeavesForTheMap(string scene)
		{
			// Each planet has its own pause script; time stays stopped while paused.
			Run("load " + scene, "frames 2", "pad Start", "frames 3");
			// The Start pad button opens the pause window, and the test expects the time scale to
			// be exactly 0 while it is open.
			Assert.Equal(0f, Time.timeScale);
			Run("button Pause", "frames 1");
			Assert.Equal(1f, Time.timeScale);
			// Back on the pad also closes the window, so time is expected to run again at scale 1.
			Run("button Pause", "frames 1", "pad Back", "frames 2");
			Assert.Equal(1f, Time.timeScale);

			// This reference is taken before the restart; once the scene is rebuilt, Unity's
			// overloaded == makes the destroyed object equal null, while a fresh PauseMenu is
			// found by name.
			GameObject menu = GameObject.Find("PauseMenu");
			Run("button Pause", "frames 1", "click Restart", "frames 1");
			Assert.True(menu == null && GameObject.Find("PauseMenu") != null);
			Assert.Equal(scene, Application.loadedLevelName);
			Run("frames 1");
			Assert.Equal(1f, Time.timeScale);

			Run("button Pause", "frames 1", "click Quit", "frames 1");
			// Quit only sets the request flag, and the pause window is still there for the Main
			// Menu click that follows.
			Assert.True(EngineHost.QuitRequested);
			Run("click Main Menu", "frames 2");
			Assert.Equal("GalaxyMap", Application.loadedLevelName);
			// Leaving for the map while paused must not carry the stopped time scale into the next
			// scene.
			Assert.Equal(1f, Time.timeScale);
			Assert.Empty(EngineHost.Errors);
		}

		static Material EffectMaterial(ImageEffectBase effect)
		{
			// The material is read through the non-public instance property "material" by
			// reflection, so a renamed property makes GetProperty return null and the call throws.
			return (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
		}

		[Fact]
		public void SceneryCrittersSkyAtmosphereImageEffectsAnimationAndFungus()
		{
			// A critter spawns after 2 s, lands and stands along the planet's up.
			Run("load FungiPlanet", "frames 110");
			CritterOrientationMaintainer[] critters = Object.FindObjectsOfType<CritterOrientationMaintainer>();
			Assert.NotEmpty(critters);
			foreach (CritterOrientationMaintainer critter in critters)
			{
				Vector3 up = critter.transform.position.normalized;
				// The planet's centre is at the origin, so the distance from it is the critter's
				// height; 10 to 11.5 covers standing on the radius-10 surface.
				Assert.InRange(critter.transform.position.magnitude, 10f, 11.5f);
				// A dot product above 0.99 keeps the critter's up within about 8 degrees of the
				// outward direction.
				Assert.True(Vector3.Dot(critter.transform.up, up) > 0.99f);
			}

			Transform sun = GameObject.Find("Sun").transform;
			// The direction -sun.forward points toward the sun, and 0.999 allows about 2.6 degrees
			// of error.
			Assert.True(Vector3.Dot(GameObject.Find("SkyDome").transform.up, -sun.forward) > 0.999f);

			// The atmosphere seen from the camera, outside it.
			Material air = GameObject.Find("Planet").renderer.sharedMaterial;
			Vector3 camera = GameObject.Find("Camera").transform.position;
			Assert.Equal("Aubergine/Object/Scattering/SkyFromSpace", air.shader.name);
			// camHeight is expected to equal the camera's distance from the origin.
			Assert.Equal(camera.magnitude, air.GetFloat("camHeight"), 3);
			// With a depth of 0.25, scale is 1 / 0.25 = 4 and scaleOverScaleDepth is 4 / 0.25 =
			// 16.
			Assert.Equal(1f / 0.25f, air.GetFloat("scale"), 3);
			Assert.Equal(4f / 0.25f, air.GetFloat("scaleOverScaleDepth"), 3);
			Assert.True(Vector3.Dot((Vector3)air.GetVector("lightDir"), -sun.forward) > 0.999f);

			// The ramp texture set on the component must be the same object that was bound to the
			// effect material's _RampTex.
			Assert.Same(Find<ColorCorrectionEffect>("Camera").textureRamp, EffectMaterial(Find<ColorCorrectionEffect>("Camera")).GetTexture("_RampTex"));
			Assert.Equal(0.04f, EffectMaterial(Find<EdgeDetectEffect>("Camera")).GetFloat("_Treshold"), 4);
			Assert.Equal(WrapMode.Loop, Find<Animation>("Generator").wrapMode);

			// Each call command invokes the named method on the object named FungusEvents, and
			// both particle systems must then be playing.
			Run("call FungusEvents FungusSporePlay", "call FungusEvents FungusBloodPlay");
			Assert.True(Find<FungusEvents>("FungusEvents").fungusSpore.isPlaying && Find<FungusEvents>("FungusEvents").fungusBlood.isPlaying);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
