/*
 * Base for attacks. HandleAttack subtracts Damage from the Health on the given object, or else
 * from one on a parent, and does nothing for null or when no Health is found. CallStart lets code
 * rerun Start to reread the friendlyFire setting.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Combat.Attacks
{
    public class Attack : MonoBehaviour
    {
        public float Damage;
        
        private bool friendlyFire;

        private void Start()
        {
			friendlyFire = GameManager.Instance.AttackManager.friendlyFire;
        }

        public void CallStart()
        {
            this.Start();
        }

        public void HandleAttack(GameObject obj)
        {
            if (obj != null)
            {
                if (obj.GetComponent<Health>() != null)
                {
                    obj.GetComponent<Health>().CurrentHealth -= Damage;
                }
                else if (obj.GetComponentInParent<Health>() != null)
                {
                    obj.GetComponentInParent<Health>().CurrentHealth -= Damage;
                }
            }
        }
    }
}
