/*
 * Looks along the player's facing for a "TowerBase" within range, pays back part of its cost in
 * credits and enables its TowerDestroyScript.
 */
using UnityEngine;
using Galrazo.Interfaces;
using Galrazo.Utility;
using Galrazo.EventSystem.Towers;
using Galrazo.EventSystem.Scripting.Scripts;

namespace Galrazo.EventSystem.Combat.Attacks
{
    public class RefundTurret : MonoBehaviour, IAbility<Transform>
    {
        public float range = 5;
        public float returnPercentage = 0.66666667f;


        public void UseAbility(Transform player)
        {
            float cost = 0;
            Ray ray = new Ray(player.position + player.up, player.forward);
            RaycastHit hit;

            if (UnityEngine.Physics.Raycast(ray, out hit, range) && hit.transform.tag == "TowerBase")
            {
                cost = hit.transform.GetComponent<TowerBase>().Cost;
            }

            //Refund 2/3
			if(cost > 0)
			{
	            // cost only becomes positive after a successful ray hit, so hit is only used then.
	            // The int cast truncates: a cost of 100 refunds 66 credits.
	            GameManager.Instance.ResourceManager.Credits += (int)(cost * returnPercentage);
				hit.transform.GetComponent<TowerDestroyScript>().enabled = true;
			}
        }
    }
}
