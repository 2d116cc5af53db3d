using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Galrazo.EventSystem.Combat;
using Galrazo.Enemies.AI;

namespace Galrazo.Enemies
{
    public class ForceField : MonoBehaviour
    {
		/// <summary>
		/// Maps each generator to whether it is on for this field.
		/// </summary>
		Dictionary<Generator, bool> generators = new Dictionary<Generator, bool>(); // register all generators here
		private Health health;
		
		void Start()
		{
			// Enemies pass through the field's layer.
			UnityEngine.Physics.IgnoreLayerCollision (LayerMask.NameToLayer ("Enemy"), gameObject.layer);
			health = gameObject.GetComponent<Health>();
		}
		
		public void Register(Generator generator, bool active = true)
		{
			// A second Register updates the entry instead of throwing on a duplicate key.
			if(generators.ContainsKey(generator))
			{
				generators[generator] = active; // update the key, if it is somehow within the dictionary already
			}
			else
			{
				generators.Add(generator, active); // otherwise just add it
			}
			if(active == false)
			{
				CheckForDownForceField();
			}
		}
		
		/// <summary>
		/// Generators never registered with this field are ignored.
		/// </summary>
		public void DeactivateGenerator(Generator generator)
		{
			if(generators.ContainsKey(generator))
			{
				generators[generator] = false;
				CheckForDownForceField();
			}
		}
		
		// This method exposes itself every time a generator is turned off, so as to quickly react to the deathblow of the force field
		private void CheckForDownForceField()
		{
			if( !generators.Values.Any(x => x == true) ) // are any of the generators registered to this force field still on?
			{
				if( !generators.Keys.Any(x => x.isActive == true) )
				{
					gameObject.SetActive(false);
				}
			}
		}
    }
}
