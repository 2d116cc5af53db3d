using UnityEngine;
using Galrazo.EventSystem;

namespace Galrazo.Physics
{
	/// <summary>
	/// Lets the planet registered as "Planet" pull the body each physics step, in place of Unity's
	/// gravity. grounded is true while the body touches the planet's terrain.
	/// </summary>
	[RequireComponent(typeof(Rigidbody))]
	public class GravityBody : MonoBehaviour
	{
		[HideInInspector]
		public bool grounded;

		private GravityAttractor attractor;

		void Start()
		{
			// The attractor alone pulls and turns the body, so physics must do neither.
			rigidbody.useGravity = false;
			rigidbody.freezeRotation = true;
			attractor = GameManager.Instance.ObjectManager.Get("Planet").GetComponent<GravityAttractor>();
		}

		void FixedUpdate()
		{
			attractor.Attract(transform);
		}

		void OnCollisionEnter(Collision collision)
		{
			if (collision.gameObject.tag == "Terrain")
				grounded = true;
		}

		void OnCollisionStay(Collision collision)
		{
			if (collision.gameObject.tag == "Terrain")
				grounded = true;
		}

		void OnCollisionExit(Collision collision)
		{
			if (collision.gameObject.tag == "Terrain")
				grounded = false;
		}
	}
}
