/*
 * Enemy AI behavior that fights threats close by and otherwise marches toward its class's target
 * node. In onUpdate, an ongoing attack continues while HandleAttacking returns true. Otherwise,
 * once refreshRate seconds have passed, it keeps the nearer of its target and a FindTarget
 * candidate and sets genericPathing to match. A threat-tagged collider entering the trigger
 * becomes the target and starts an attack, and that collider leaving cancels it.
 */
using Galrazo.EventSystem;
using Galrazo.Utility;
using UnityEngine;

namespace Galrazo.Enemies.AI.Behavior
{
    public class BrawlerBehavior : IAIBehavior
    {
        #region global
        private const AIClass aiClass = AIClass.Brawler;
        private EnemyAI aiCore;
        public GameObject target = null;
        private bool isAttacking = false;
        /// <summary>
        /// This only grows and is never reset here, so after the first refreshRate seconds the
        /// target search runs on every frame without an attack.
        /// </summary>
        private float timeSinceRefresh;
        #endregion
        #region refresh target
        public float refreshRate = 2f;
        #endregion

        public BrawlerBehavior(EnemyAI core)
        {
            aiCore = core;
        }

        public void onStart()
        {
            isAttacking = false;
            // Starting at refreshRate makes the first update search for a target at once.
            timeSinceRefresh = refreshRate;
        }

        public void onUpdate()
        {
            // Having no target hands movement to generic pathing.
            if (target == null)
            {
                aiCore.genericPathing = true;
            }
            timeSinceRefresh += Time.deltaTime;
            if (isAttacking)
            {
                isAttacking = aiCore.HandleAttacking(target);
            }
            else
            {
                if (timeSinceRefresh >= refreshRate)
                {
                    // GetCloserObject keeps whichever of the current target and the candidate is
                    // nearer to this enemy.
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
                // With no target and no path left, a path is requested to the AIManager target
                // node for the Brawler class.
                if (target == null && aiCore.currentPath.Count == 0)
                {
                    aiCore.currentPath = GameManager.Instance.AIManager.getPath(aiCore.currentNode, GameManager.Instance.AIManager.GetTargetNode(aiClass));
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
