/*
 * When this object collides while IsEnabled is set, every "Enemy" collider within range is pushed
 * away by an impulse and registered as hit with the AttackManager.
 */
using UnityEngine;
using Galrazo.Utility;

namespace Galrazo.EventSystem.Combat.Attacks
{
    public class Knockback : MonoBehaviour
    {

        public float range = 5;
        public float force = 3;
		public bool IsEnabled;

        void OnCollisionEnter(Collision other)
        {
            if (IsEnabled)
            {
                Collider[] Targets;

                Targets = UnityEngine.Physics.OverlapSphere(this.transform.position, range);
                foreach (Collider element in Targets)
                {
                    if (element.tag == "Enemy")
                    {
						// An enemy without a rigidbody still registers the hit, only without the
						// push.
						if(element.attachedRigidbody)
						{
							element.attachedRigidbody.AddForce(force * this.ExplosiveDirection(element.transform.position), ForceMode.Impulse);
						}
						GameManager.Instance.AttackManager.Register(this.gameObject, element.gameObject);
                    }
                }
            }
        }
		
        //Finds the direction from the explosion's center to the Enemy's position
        Vector3 ExplosiveDirection(Vector3 EnemyPosition)
        {
			// Adding the planet's up vector gives the push a lift. An enemy 3 units to the side,
			// with up (0,1,0), gets (3,1,0) normalised, about (0.95, 0.32, 0).
			return (EnemyPosition - this.transform.position + PhysicsHelper.GetGravityUp(GameManager.Instance.ObjectManager.Get("Planet"), this.gameObject)).normalized;
        }
    }
}
