using UnityEngine;

namespace Galrazo.Physics
{
	/// <summary>
	/// Sits on the planet. gravity is the acceleration along a body's up from the planet's centre,
	/// so a negative value pulls inward.
	/// </summary>
	public class GravityAttractor : MonoBehaviour
	{
		public float gravity = -10f;

		/// <summary>
		/// Pulls the body toward the centre and turns its up away from it, keeping its heading.
		/// </summary>
		public void Attract(Transform body)
		{
			Vector3 gravityUp = (body.position - transform.position).normalized;
			body.GetComponent<Rigidbody>().AddForce(gravityUp * gravity, ForceMode.Acceleration);
			body.rotation = Quaternion.FromToRotation(body.up, gravityUp) * body.rotation;
		}
	}
}
