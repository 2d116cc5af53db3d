/*
 * Each frame, keeps the object's forward heading while turning its up axis toward the local
 * gravity-up direction from PhysicsHelper.
 */
using UnityEngine;
using Galrazo.Utility;

namespace Galrazo.Critters
{
	public class CritterOrientationMaintainer : MonoBehaviour
	{
		void Update()
		{
			transform.LookAt(transform.forward + transform.position, PhysicsHelper.GetGravityUp(gameObject));
		}
	}
}
