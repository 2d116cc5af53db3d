/*
 * Enemy AI behavior that goes after friendly objects, found through FindFriendly and isFriendly
 * tags, instead of threats. In onUpdate, an ongoing attack continues while HandleAttacking returns
 * true. Otherwise, once refreshRate seconds have passed, the target is replaced with the nearer of
 * the current one and a fresh candidate. With no target and an empty path, the enemy wanders
 * toward a random node. Trigger enter and exit start and cancel attacks on the EnemyAI core.
 */
using Galrazo.EventSystem;
using Galrazo.Interfaces;
using Galrazo.Utility;
using UnityEngine;

namespace Galrazo.Enemies.AI.Behavior
{
    public class BetrayalBehavior : IAIBehavior
    {
        private const AIClass aiClass = AIClass.Betrayer;
        private EnemyAI aiCore;
        private GameObject target;
        /// <summary>
        /// This only grows and is never reset here, so after the first refreshRate seconds the
        /// target search runs on every frame without an attack.
        /// </summary>
        private float timeSinceRefresh;
        private bool isAttacking;
        private float refreshRate = 2;

        public BetrayalBehavior(EnemyAI core)
        {
            aiCore = core;
        }

        public void onStart()
        {
            timeSinceRefresh = 0;
        }

        public void onUpdate()
        {
            // Having no target hands movement to generic pathing until a target is found.
            if (target == null)
            {
                aiCore.genericPathing = true;
            }
            timeSinceRefresh += Time.deltaTime;
            if (isAttacking)
            {
                // The attack continues only while HandleAttacking keeps returning true.
                isAttacking = aiCore.HandleAttacking(target);
            }
            else
            {
                if (timeSinceRefresh >= refreshRate)
                {
                    GameObject candidate = aiCore.FindFriendly();
                    if (target == null)
                    {
                        target = candidate;
                    }
                    else
                    {
                        // GetCloserObject keeps whichever of the current target and the candidate
                        // is nearer to this enemy.
                        target = PhysicsHelper.GetCloserObject(aiCore.gameObject, target, candidate);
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
                // With no target and no path left, a new path leads to a random node, so the enemy
                // keeps wandering.
                if (target == null && aiCore.currentPath.Count == 0)
                {
                    aiCore.currentPath = GameManager.Instance.AIManager.getPath(aiCore.currentNode, GameManager.Instance.AIManager.randomNode());
                }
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
            // Only non-trigger colliders with a friendly tag start an attack, and new ones are
            // ignored while an attack is running.
            if (isAttacking == false && !col.isTrigger && GameManager.Instance.AIManager.isFriendly(col.gameObject.tag))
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
