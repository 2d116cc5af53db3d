using UnityEngine;
using System;
using XboxCtrlrInput;

namespace Galrazo.Controllers
{
	/// <summary>
	/// Orbits the camera around the target (the planet) with the mouse and the left stick, and
	/// zooms with the scroll wheel and the right stick, as MapController does.
	/// </summary>
	[Serializable]
	public class MapView
	{
		public float distance = 30.0f;
		public float minDistance = 15f;
		public float maxDistance = 60f;
		public float xSpeed = 100.0f;
		public float ySpeed = 100.0f;
		public float zoomSpeed = 200f;

		private Quaternion rotation;
		private GameObject target;
		private GameObject camera;

		[HideInInspector]
		public Vector3 lastPosition;
		[HideInInspector]
		public Quaternion lastRotation;

		public void Start(GameObject camera, GameObject target)
		{
			this.camera = camera;
			this.target = target;

			// The view starts over the part of the target the camera was looking at.
			rotation = Quaternion.LookRotation (target.transform.position - camera.transform.position, camera.transform.up);
			Place ();
		}

		public void Update(bool apply)
		{
			distance += (Input.GetAxis ("Mouse ScrollWheel") - XCI.GetAxis (XboxAxis.RightStickY)) * zoomSpeed * Time.deltaTime;
			distance = Mathf.Clamp (distance, minDistance, maxDistance);

			float x = (Input.GetAxis ("Mouse X") + XCI.GetAxis (XboxAxis.LeftStickX)) * xSpeed * Time.deltaTime;
			float y = -(Input.GetAxis ("Mouse Y") + XCI.GetAxis (XboxAxis.LeftStickY)) * ySpeed * Time.deltaTime;
			rotation *= Quaternion.Euler (y, x, 0);
			Place ();

			if (apply) {
				camera.transform.rotation = lastRotation;
				camera.transform.position = lastPosition;
			}
		}

		/// <summary>
		/// The camera sits distance units behind the target along the view direction.
		/// </summary>
		private void Place()
		{
			lastRotation = rotation;
			lastPosition = rotation * new Vector3 (0, 0, -distance) + target.transform.position;
		}
	}
}
