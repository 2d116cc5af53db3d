/*
 * Places up to two linked teleporters, two units in front of and one above the player. The first
 * use creates one portal. The second creates another and links each to the other. Every later use
 * moves the older of the two to the new spot, alternating between them.
 */
using UnityEngine;
using Galrazo.Interfaces;
using Galrazo.Utility;
using Galrazo.EventSystem.Combat.Debuffs;
using Galrazo.EventSystem.Towers;

namespace Galrazo.EventSystem.Combat.Attacks
{
	public class CreatePortal : MonoBehaviour, IAbility<Transform>
	{
	    public Teleporter portal;
	    private int activePortals = 0;
	    private Teleporter portal1;
	    private Teleporter portal2;
	    private Teleporter oldestPortal;
	
		private Teleporter GeneratePortal(Transform player)
		{
			// New portals take their up direction from gravity through PhysicsHelper.
			Teleporter portalObj = Instantiate(portal, player.position + 2 * player.forward + player.up, Quaternion.identity) as Teleporter;
			Vector3 up = PhysicsHelper.GetGravityUp(portalObj.gameObject);
			portalObj.transform.up = up;
			return portalObj;
		}
	
	    public void UseAbility(Transform player)
	    {
	        if(activePortals == 0){
				portal1 = GeneratePortal(player);
	            activePortals++;
	            oldestPortal = portal1;
	        }
	        else if(activePortals == 1)
	        {
				portal2 = GeneratePortal(player);
	            activePortals++;
	            portal1.GetComponent<Teleporter>().link = portal2;
	            portal2.GetComponent<Teleporter>().link = portal1;
	        }
	        else
	        {
	            // oldestPortal is still portal1 after the second use, so the third use moves
	            // portal1, the fourth moves portal2, and so on.
	            if(oldestPortal == portal1)
	            {
	                // A moved portal takes the player's rotation, then has its action transform
	                // reset and recalculated for the new place.
	                portal1.transform.position = player.position + 2*player.forward + player.up;
	                portal1.transform.rotation = player.rotation;
					portal1.ResetActionTransform();
					portal1.PrecalculateActionTransform();
	                oldestPortal = portal2;
	            }
	            else
	            {
	                portal2.transform.position = player.position + 2 * player.forward + player.up;
	                portal2.transform.rotation = player.rotation;
					portal2.ResetActionTransform();
					portal2.PrecalculateActionTransform();
					oldestPortal = portal1;
	            }
	        }
	    }
	}
}
