/*
 * Enemy AI behavior that patrols a route from AIManager and fights threats it meets. When it is
 * away from the route, it paths to the route's first node. On the route, a loop route is rotated
 * to start at the current node, and a non-loop route is walked forward and backward. An attack is
 * dropped once NodeDistance exceeds 10. The sentry then returns to the route and stops looking for
 * new targets, because returning stays set. Target refresh follows the same nearer-candidate rule
 * as the other behaviors.
 */
using Galrazo.EventSystem;
using Galrazo.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Galrazo.Enemies.AI.Behavior
{
    public class SentryBehavior : IAIBehavior
    {
        #region global
        private const AIClass aiClass = AIClass.Sentry;
        private EnemyAI aiCore;
        public PatrolRoute patrol;
        public GameObject target = null;
        private bool isAttacking = false;
        /// <summary>
        /// Set when the sentry gives up an attack, and never cleared in this class. Once it is set,
        /// FindTarget is no longer called, although trigger contacts can still start attacks.
        /// </summary>
        private bool returning;
        private Vector3 leash;
        /// <summary>
        /// This only grows and is never reset here, so after the first refreshRate seconds the
        /// refresh block runs on every frame without an attack.
        /// </summary>
        private float timeSinceRefresh;
        #endregion

        #region refresh target
        public float refreshRate = 2f;
        #endregion

        public SentryBehavior(EnemyAI core)
        {
            aiCore = core;
        }

        public void onStart()
        {
            isAttacking = false;
            timeSinceRefresh = refreshRate;
            patrol = GameManager.Instance.AIManager.GetPatrol();
        }

        public void onUpdate()
        {
            if (target == null)
            {
                aiCore.genericPathing = true;
            }
            timeSinceRefresh += Time.deltaTime;
            if (isAttacking)
            {
                isAttacking = aiCore.HandleAttacking(target);
                // The attack is abandoned once NodeDistance is over 10. The sentry clears its
                // target, paths to the first route node, and is given an immediate push toward its
                // current node.
                if (aiCore.NodeDistance() > 10)
                {
                    aiCore.CancelAttack();
                    isAttacking = false;
                    target = null;
                    aiCore.currentPath = GameManager.Instance.AIManager.getPath(aiCore.currentNode, patrol.route.First());
                    aiCore.applyMovement(aiCore.currentNode.transform.position - aiCore.transform.position);
                    returning = true;
                    aiCore.genericPathing = true;
                }
            }
            else
            {
                // The patrol is fetched again if it or its route is missing.
                if (patrol == null || patrol.route == null)
                {
                    patrol = GameManager.Instance.AIManager.GetPatrol();
                }

                // Away from the route, a path to the route's first node is requested only when the
                // current path is nearly used up, at one node or fewer.
                if (!patrol.route.Contains(aiCore.currentNode))
                {
                    if (aiCore.currentPath.Count <= 1)
                    {
                        aiCore.currentPath = GameManager.Instance.AIManager.getPath(aiCore.currentNode, patrol.route.First());
                    }
                }
                else if (aiCore.currentPath.Count < 2)
                {
                    // A loop route is copied and rotated to begin at the current node, so
                    // patrol.route itself stays unchanged. For example, route [A, B, C, D] at C
                    // gives the path [C, D, A, B].
                    if (patrol.isLoop)
                    {
                        int count = patrol.route.IndexOf(aiCore.currentNode);
                        aiCore.currentPath = new List<PathingNode>();
                        foreach (PathingNode node in patrol.route)
                        {
                            aiCore.currentPath.Add(node);
                        }
                        List<PathingNode> range = aiCore.currentPath.GetRange(0, count);
                        aiCore.currentPath.RemoveRange(0, count);
                        aiCore.currentPath.AddRange(range);
                    }
                    else
                    {
                        // A non-loop route is copied so that reversing the copy leaves
                        // patrol.route unchanged.
                        List<PathingNode> reverse = new List<PathingNode>();
                        foreach (PathingNode node in patrol.route)
                        {
                            reverse.Add(node);
                        }
                        int ix = reverse.IndexOf(aiCore.currentNode);
                        // With an empty path, a sentry at the first node takes the whole route.
                        // Anywhere else it takes the nodes before its position. For example, route
                        // [A, B, C, D] at C gives [A, B].
                        if (aiCore.currentPath.Count == 0)
                        {
                            if (ix == 0)
                            {
                                aiCore.currentPath = reverse;
                            }
                            else
                            {
                                aiCore.currentPath = reverse.GetRange(0, ix);
                            }
                        }

                        // With one node left, ending at the route's first node restarts the route
                        // forward, and ending at its last node runs it in reverse. For example, at
                        // D the path becomes [D, C, B, A]. A path of [A] set just above is also
                        // replaced here by the full route.
                        if (aiCore.currentPath.Count == 1)
                        {
                            if (aiCore.currentPath.First().Equals(reverse.First()))
                            {
                                aiCore.currentPath = reverse;
                            }
                            else if(aiCore.currentPath.First().Equals(reverse.Last()))
                            {
                                reverse.Reverse();
                                aiCore.currentPath = reverse;
                            }

                        }
                    }
                }
                if (timeSinceRefresh >= refreshRate)
                {
                    // While returning, no new candidate is looked for. An existing target only
                    // decides genericPathing.
                    if (!returning)
                    {
                        GameObject candidate = aiCore.FindTarget();
                        if (target == null)
                        {
                            target = candidate;
                        }
                        else
                        {
                            target = PhysicsHelper.GetCloserObject(aiCore.gameObject, target, candidate);
                        }
                    }
                    if (target != null)
                    {
                        aiCore.genericPathing = false;
                    }
                    else
                    {
                        aiCore.genericPathing = true;
                    }
                }
                // While generic pathing is off, the target is pursued directly instead of
                // following the patrol path.
                if (!aiCore.genericPathing)
                {
                    aiCore.pursueTarget(target);
                }
            }
        }

        public void onCollisionStay(Collision col)
        {
        }

        public void onTriggerEnter(Collider col)
        {
            // Only non-trigger colliders with a threat tag start an attack, and new ones are
            // ignored while an attack is running.
            if (isAttacking == false && !col.isTrigger && GameManager.Instance.AIManager.isThreat(col.gameObject.tag))
            {
                target = col.gameObject;
                isAttacking = true;
                aiCore.InitiateAttack(col.gameObject);
            }
        }

        public void onTriggerExit(Collider col)
        {
            // Leaving the trigger cancels the attack only if the collider is the current target.
            if (col.gameObject == target)
            {
                aiCore.CancelAttack();
                isAttacking = false;
            }
        }

        public void onDeath()
        {
            aiCore.CancelAttack();
        }
    }
}
