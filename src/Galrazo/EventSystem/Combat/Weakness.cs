/*
 * Plain data component pairing an integer amplification with a collider; it has no behaviour.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Combat
{
	public class Weakness : MonoBehaviour 
	{
		public int amplification;
		public Collider collider;
	}
}
