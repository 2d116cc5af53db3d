using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galrazo.Tests
{
	/// <summary>Each test starts from an empty engine; the start's own scenes and commands drive it.</summary>
	public abstract class GameTest
	{
		protected GameTest()
		{
			EngineHost.Reset();
			EngineHost.SceneBuilder = Galrazo.Example.Scenes.Build;
		}

		/// <summary>Runs lines of the start's commands, as typed.</summary>
		protected static void Run(params string[] lines)
		{
			foreach (string line in lines) Galrazo.Example.Program.Run(line);
		}

		protected static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}
	}
}
