using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galrazo.Enemies.AI;

namespace Galrazo.Utility {
		public static class PathingHelper {
				
				/// <summary>
				/// Breadth-first search, so the returned path has the fewest hops. It includes both
				/// origin and destination, and returns [origin] when they are equal.
				/// </summary>
				public static List<PathingNode> findPath(PathingNode destinationNode, PathingNode originNode) {
						Queue<TuplePair<PathingNode, List<PathingNode>>> nodesToBeExpanded
								= new Queue<TuplePair<PathingNode, List<PathingNode>>>();

						// Nodes are marked when queued, not when dequeued, so each node enters the
						// queue at most once.
						List<PathingNode> expandedNodes = new List<PathingNode>();
			
						// our search begins at our origin's position. so we expand the one node at our origin's position.
						TuplePair<PathingNode, List<PathingNode>> node =
								new TuplePair<PathingNode, List<PathingNode>>(originNode, new List<PathingNode>());
			
						// we mark this node as "visited" so we don't look at it later.
						expandedNodes.Add(originNode);
			
						// we search until we find our destination node.
						while (!node.item1.Equals(destinationNode)) {
								// we make a copy of the list in each TuplePair that is being expanded.
								List<PathingNode> moves = new List<PathingNode>();
				
								// this copies the list above into our new list
								foreach (PathingNode n in node.item2) {
										moves.Add(n);
								}
								// we add the current node to the original list in case it isn't added later.
								moves.Add(node.item1);
				
								// we search the adjacent nodes of the node we are currently in.
								foreach (PathingNode adjacentNode in node.item1.adjacentNodes.Where (x=> !expandedNodes.Contains (x))) {

										// on adjacent nodes, we check to see if the adjacent nodes have been visited before.
										// we mark this node as "visited" so we don't look at it later..
										expandedNodes.Add (adjacentNode);

										// we add these nodes that will still be searched in a queue.
										nodesToBeExpanded.Enqueue(new TuplePair<PathingNode, List<PathingNode>>(adjacentNode, moves));
									  
								}
								
								// we remove the node we have just searched from our queue.
								node = nodesToBeExpanded.Dequeue();
						}
			
						// now that we have found our destination node, we must add that last node to our list.
						node.item2.Add(node.item1);

						// and then finally return it ~
						return node.item2;
						
				}

		}
}
