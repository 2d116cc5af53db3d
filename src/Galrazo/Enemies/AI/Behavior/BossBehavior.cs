/*
 * Enemy AI behavior for the boss. It starts out aimed at the object tagged "Player" with speed set
 * to 10. In onUpdate, it calls panicMode once when health drops to 250 or below. An ongoing attack
 * continues while HandleAttacking returns true. Otherwise, once refreshRate seconds have passed,
 * it keeps the nearer of its target and a FindTarget candidate and switches generic pathing on or
 * off to match. With no target and an empty path, it heads for the node AIManager assigns to the
 * Boss class. Threat-tagged colliders entering the trigger start attacks.
 */
using Galrazo.EventSystem;
using Galrazo.Utility;
using UnityEngine;

namespace Galrazo.Enemies.AI.Behavior
{
    public class BossBehavior : IAIBehavior
    {
        #region global
        private const AIClass aiClass = AIClass.Boss;
        private EnemyAI aiCore;
        public GameObject target = null;
        private bool isAttacking = false;
        private bool panic = false;
        #endregion
        #region refresh movement
        /// <summary>
        /// This only grows and is never reset here, so after the first refreshRate seconds the
        /// target search runs on every frame without an attack.
        /// </summary>
        private float timeSinceRefresh;
        public GameObject[] neighbor;
        #endregion
        #region refresh target
        public float refreshRate = 2f;
        #endregion

        public BossBehavior(EnemyAI core)
        {
            aiCore = core;
        }

        public void onStart()
        {
            isAttacking = false;
            // Starting at refreshRate makes the first update search for a target at once.
            timeSinceRefresh = refreshRate;

            target = GameObject.FindGameObjectWithTag("Player");
            aiCore.speed = 10;
        }

        public void onUpdate()
        {
            timeSinceRefresh += Time.deltaTime;
            // The panic flag makes panicMode run only once, on the first frame health is at or
            // below 250.
            if (aiCore.health.CurrentHealth <= 250f && panic == false)
            {
                aiCore.panicMode(target);
                panic = true;
            }
            if (isAttacking)
            {
                isAttacking = aiCore.HandleAttacking(target);
            }
            else
            {
                if (timeSinceRefresh >= refreshRate)
                {
                    // GetCloserObject keeps whichever of the current target and the candidate is
                    // nearer. Because target starts as the player, the player stays the target
                    // until a nearer candidate appears.
                    GameObject candidate = aiCore.FindTarget();
                    if (target == null)
                    {
                        target = candidate;
                    }
                    else
                    {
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
                // With no target and no path left, the boss heads for the AIManager target node
                // for its class.
                if (target == null && aiCore.currentPath.Count == 0)
                {
                    aiCore.currentPath = GameManager.Instance.AIManager.getPath(aiCore.currentNode, GameManager.Instance.AIManager.GetTargetNode(aiClass));
                }
                // While generic pathing is off, the target is pursued directly instead of
                // following currentPath.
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
