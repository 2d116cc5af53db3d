/*
 * Enemy AI behavior that never targets or attacks anything. Every update, it only makes sure a
 * path exists to the AIManager target node for the Scout class, and its other hooks do nothing.
 */
using Galrazo.EventSystem;
using Galrazo.Interfaces;
using Galrazo.Utility;
using UnityEngine;

namespace Galrazo.Enemies.AI.Behavior
{
    public class ScoutBehavior : IAIBehavior
    {
        private const AIClass aiClass = AIClass.Scout;
        private EnemyAI aiCore;

        public ScoutBehavior(EnemyAI core)
        {
            aiCore = core;
        }

        public void onStart()
        {
        }

        public void onUpdate()
        {
            // A new path is requested whenever the current one is null or used up, so the scout
            // keeps heading back to its target node.
            if (aiCore.currentPath == null || aiCore.currentPath.Count == 0)
            {
                aiCore.currentPath = GameManager.Instance.AIManager.getPath(aiCore.currentNode, GameManager.Instance.AIManager.GetTargetNode(aiClass));
            }
        }

        public void onCollisionStay(Collision col)
        {
        }

        public void onTriggerEnter(Collider col)
        {
        }

        public void onTriggerExit(Collider col)
        {
        }

        public void onDeath()
        {
        }
    }
}
