/*
 * Scene data holding an ordered list of pathing nodes and whether the route loops.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Galrazo.Enemies.AI
{
	public class PatrolRoute : MonoBehaviour
	{
		public List<PathingNode> route;
		public bool isLoop;
	}
}
