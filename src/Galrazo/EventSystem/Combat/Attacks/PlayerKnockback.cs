/*
 * Pushes enemies in front of the player. Each "Enemy" collider within range and no more than 60
 * degrees off the player's facing gets an impulse and is registered as hit by the player.
 */
using UnityEngine;
using Galrazo.Interfaces;
using Galrazo.Utility;

namespace Galrazo.EventSystem.Combat.Attacks
{
    public class PlayerKnockback : MonoBehaviour, IAbility<Transform>
    {

        public float range = 5;
        public float force = 0.5f;
        private Transform reference;

        public void UseAbility(Transform player)
        {
            // Stored before the loop because ExplosiveDirection reads it for every target.
            reference = player;
            Collider[] Targets;

            Targets = UnityEngine.Physics.OverlapSphere(player.position, range);
            foreach (Collider element in Targets)
            {
                Vector3 directionVector = element.transform.position - player.position;
                // The test spans a 120-degree cone: an enemy 45 degrees off the facing is pushed,
                // and one at 70 degrees is not.
                if (Vector3.Angle(directionVector, player.forward) <= 60)
                {
                    if (element.tag == "Enemy")
                    {
						element.attachedRigidbody.AddForce(force * this.ExplosiveDirection(element.transform.position), ForceMode.Impulse);
						GameManager.Instance.AttackManager.Register(reference.gameObject, element.gameObject);
                    }
                }
            }
        }

        //Finds the direction from the knock back to the enemy's position
        Vector3 ExplosiveDirection(Vector3 EnemyPosition)
        {
			// The offset from the player plus the planet's up, normalised, so the push carries
			// some lift.
			return (EnemyPosition - reference.position + PhysicsHelper.GetGravityUp(GameManager.Instance.ObjectManager.Get("Planet"), reference.gameObject)).normalized;
        }
    }
}
