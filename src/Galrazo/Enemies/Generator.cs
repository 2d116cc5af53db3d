/*
 * Powers force fields. On Start it registers itself as active with each field in poweredFields,
 * and Deactivate switches it off.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrazo;
using Galrazo.EventSystem.Combat;

namespace Galrazo.Enemies
{
    public class Generator : MonoBehaviour
    {
		public bool isActive;
		public List<ForceField> poweredFields;
		
		void Start()
		{
			foreach(ForceField field in poweredFields)
			{
				field.Register(this, true);
			}
		}
		
		public void Deactivate()
		{
			// Cleared before notifying the fields, because ForceField only shuts down once no
			// registered generator still has isActive set.
			isActive = false;
			foreach(ForceField field in poweredFields)
			{
				field.DeactivateGenerator(this);
			}
			this.gameObject.SetActive(false);
		}
    }
}
