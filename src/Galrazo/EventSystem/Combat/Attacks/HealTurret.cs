/*
 * Casts a ray from one unit above the player along its facing, up to range. If the first thing hit
 * is tagged "TowerBase", its Health gains 10.
 */
using UnityEngine;
using Galrazo.Interfaces;

namespace Galrazo.EventSystem.Combat.Attacks
{
    public class HealTurret : MonoBehaviour, IAbility<Transform>
    {

        public float range = 5;

        public void UseAbility(Transform player)
        {

            Ray ray = new Ray(player.position + player.up, player.forward);
            RaycastHit hit;

            if (UnityEngine.Physics.Raycast(ray, out hit, range) && hit.transform.tag == "TowerBase")
            {
                hit.transform.GetComponent<Health>().CurrentHealth += 10;
            }
        }
    }
}
