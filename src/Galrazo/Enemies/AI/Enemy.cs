/*
 * Passes a non-null target to AIManager as a threat, and ignores null.
 */
using Galrazo.EventSystem;
using UnityEngine;

namespace Galrazo.Enemies.AI
{
    public class Enemy : MonoBehaviour
    {
        public void RegisterTarget(GameObject target)
        {
            if (target != null)
            {
                GameManager.Instance.AIManager.RegisterThreat(target);
            }
        }
    }
}
