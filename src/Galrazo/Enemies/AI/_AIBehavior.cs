using UnityEngine;

namespace Galrazo.Enemies.AI
{
    /// <summary>
    /// Implicit values run 0 to 4 in declared order.
    /// </summary>
    public enum AIClass { Scout, Brawler, Sentry, Betrayer, Boss };

    /// <summary>
    /// Interface for AI behavior on the enemy drone class
    /// </summary>
    public interface IAIBehavior
    {
        /// <summary>
        /// This is the Start() event code for the AI behavior
        /// </summary>
        void onStart();

        /// <summary>
        /// This is the Update() event code for the AI behavior
        /// </summary>
        void onUpdate();

        /// <summary>
        /// Unity message names are case-sensitive, so these lowercase methods run only when
        /// something forwards events to them.
        /// </summary>
        void onCollisionStay(Collision col);
        void onTriggerEnter(Collider col);
        void onTriggerExit(Collider col);

        /// <summary>
        /// This is the action to happen when the drone is destroyed
        /// </summary>
        void onDeath();
    }

}
