/*
 * Builds a small node graph by hand and lets a GameManager pick the nodes up during one frame. The
 * test then asks the AIManager for a path and for the sentry target node.
 */
using System.Collections.Generic;
using Galrazo.Enemies.AI;
using Galrazo.EventSystem;
using UnityEngine;
using Xunit;

namespace Galrazo.Tests
{
	public class PathingTests : GameTest
	{
		static PathingNode Node(string name)
		{
			return new GameObject(name).AddComponent<PathingNode>();
		}

		[Fact]
		public void GetPathWalksTheNodeGraphThatTheNodesRegister()
		{
			// The GameManager is created before the nodes, so it exists when the nodes register in
			// the frame that follows.
			new GameObject("GameManager").AddComponent<GameManager>();
			var n = new[] { Node("A"), Node("B"), Node("C"), Node("D"), Node("E") };
			// A-B-C-D in a chain, and a dead end E off A.
			n[0].adjacentNodes.AddRange(new[] { n[1], n[4] });
			n[1].adjacentNodes.AddRange(new[] { n[0], n[2] });
			n[2].adjacentNodes.AddRange(new[] { n[1], n[3] });
			n[3].adjacentNodes.Add(n[2]);
			EngineHost.RunFrames(1);

			List<PathingNode> path = GameManager.Instance.AIManager.getPath(n[0], n[3]);

			// The expected path leaves out the start node A and ends with D, and it skips the dead
			// end E.
			Assert.Equal(new[] { n[1], n[2], n[3] }, path);
			Assert.Same(n[0], GameManager.Instance.AIManager.GetTargetNode(AIClass.Sentry));
		}
	}
}
