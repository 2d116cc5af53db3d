/*
 * Checks game rules directly, without input. PathingHelper.findPath is expected to return the
 * route with the fewest hops, with both ends included. A machine turret mounted on a rocket base
 * takes combined stats and effects and costs the mean of both prices. Tower locations must be on
 * terrain and clear of registered towers.
 */
using Galrazo.Enemies.AI;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Managers;
using Galrazo.EventSystem.Towers;
using Galrazo.Utility;
using UnityEngine;
using Xunit;

namespace Galrazo.Tests
{
	public class RuleTests : GameTest
	{
		[Fact]
		public void FindPathTakesTheRouteWithFewestHopsAndStaysAtTheOrigin()
		{
			var n = new PathingNode[5];
			for (int i = 0; i < n.Length; i++) n[i] = new GameObject("N" + i).AddComponent<PathingNode>();
			// 0-1-2-3 is listed first from 0; 0-4-3 is shorter.
			n[0].adjacentNodes.AddRange(new[] { n[1], n[4] });
			n[1].adjacentNodes.AddRange(new[] { n[0], n[2] });
			n[2].adjacentNodes.AddRange(new[] { n[1], n[3] });
			n[3].adjacentNodes.AddRange(new[] { n[2], n[4] });
			n[4].adjacentNodes.AddRange(new[] { n[0], n[3] });

			// The route through nodes 1 and 2 is listed first from node 0, yet the two-hop route
			// through node 4 must win.
			Assert.Equal(new[] { n[0], n[4], n[3] }, PathingHelper.findPath(n[3], n[0]));
			// When the start and goal are the same node, the path holds only that node.
			Assert.Equal(new[] { n[1] }, PathingHelper.findPath(n[1], n[1]));
		}

		[Fact]
		public void TurretOnAnotherBaseCombinesStatsAndCostsTheMeanOfBoth()
		{
			Run("load FrogPlanet");
			TowerManager towers = GameManager.Instance.TowerManager;
			TowerBase rocket = ((GameObject)Object.Instantiate(towers.RocketBase)).GetComponent<TowerBase>();
			TowerTurret machine = ((GameObject)Object.Instantiate(towers.MachineTurret)).GetComponent<TowerTurret>();

			machine.AttachToBase(rocket);

			// The expected values are products: 5 × 0.75 = 3.75 damage, 0.5 × 1.5 = 0.75 rate and
			// 22.5 × 0.9 = 20.25 range.
			Assert.Equal(5f * 0.75f, machine.Damage, 4);
			Assert.Equal(0.5f * 1.5f, machine.AttackRate, 4);
			Assert.Equal(22.5f * 0.9f, machine.Range, 4);
			Assert.Equal(new[] { "rocket", "machine" }, machine.Effects);
			Assert.Same(rocket.transform, machine.transform.parent);
			Assert.Equal(rocket.turretHook.transform.position, machine.transform.position);
			// (5 + 10) / 2, in whole credits.
			Assert.Equal(7, towers.GetTowerCost("machine", "rocket"));
		}

		[Fact]
		public void TowerLocationMustBeTerrainAndClearOfOtherTowers()
		{
			Run("load FrogPlanet");
			TowerManager towers = GameManager.Instance.TowerManager;
			// This point lies 10 units from the origin, on the planet's surface between the y and
			// z axes.
			Vector3 spot = new Vector3(0f, 1f, 1f).normalized * 10f;
			Assert.True(towers.AcceptableTowerLocation(spot));
			Assert.False(towers.AcceptableTowerLocation(GameObject.Find("Ship").transform.position));

			// The cross product with the x axis gives a direction at right angles to the spot,
			// along the surface.
			Vector3 side = Vector3.Cross(spot, Vector3.right).normalized;
			towers.Register(((GameObject)Object.Instantiate(towers.SniperBase, spot + side * 4f, Quaternion.identity)).GetComponent<Tower>());
			Assert.False(towers.AcceptableTowerLocation(spot));
			// The spot 1.5 further from the registered tower, about 5.5 units from it, is
			// accepted, while 4 units was too close.
			Assert.True(towers.AcceptableTowerLocation(spot - side * 1.5f));
		}
	}
}
