/*
 * Marks a point in the enemy pathing graph, with links to adjacent nodes and a scouting-goal flag.
 * Each node registers itself with the AIManager on Start and offers a distance helper.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrazo.Utility;
using Galrazo.EventSystem;

namespace Galrazo.Enemies.AI
{
	[System.Serializable]
	public class PathingNode : MonoBehaviour
	{
		public bool ScoutingGoal;
		public List<PathingNode> adjacentNodes;
		
		void Start()
		{
			GameManager.Instance.AIManager.AddNode(this);
		}
		
		public float Distance(Vector3 incomingVector)
		{
			return Vector3.Distance (transform.position, incomingVector);
		}
	}
}
