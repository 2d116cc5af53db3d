/*
 * Orbits a camera around a target object from right-stick and mouse input, zooms it with the
 * scroll wheel or stick, and keeps its pitch within limits measured against the target's up axis.
 * Start stores the camera and target, seeds distance and rotation from the camera, then calls
 * Update(false) once to place the camera behind the target. Update is called after Start; when
 * apply is true it writes the computed pose to the camera, and it always records lastPosition,
 * lastRotation and the pitch for the next call.
 */
using UnityEngine;
using System;
using XboxCtrlrInput;

namespace Galrazo.Controllers
{
	[Serializable]
	public class ThirdPersonView
	{

		public Vector3 offset = new Vector3 (0, 2, 0);
		public float distance = 7.0f;
		public float maxDistance = 16f;
		public float minDistance = 4f;
		public float xSpeed = 100.0f;
		public float ySpeed = 40.0f;
		/// <summary>
		/// Pitch limits in degrees, compared with the pitch that Update computes.
		/// </summary>
		public int yMinLimit = 30;
		public int yMaxLimit = 65;
		public int zoomRate = 2;
		public float panSpeed = 0.3f;		
		public float zoomDampening = 10.0f;

		private float valY;
		private float valX;
		private float xDeg;
		private float yDeg;
		private float currentDistance;
		private float desiredDistance;
		private Quaternion currentRotation;
		private Quaternion desiredRotation;
		private Quaternion rotation;
		private Vector3 position;
		private float idleTimer;
		private float idleSmooth;
		private float lastDegrees;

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

			currentDistance = distance;
			desiredDistance = distance;

			currentRotation = camera.transform.rotation;
			desiredRotation = camera.transform.rotation;

			xDeg = Vector3.Angle (Vector3.right, camera.transform.right);
			yDeg = Vector3.Angle (Vector3.up, camera.transform.up);

			Update (false);
		}

		public void Update(bool apply)
		{
			// Stick and mouse values are summed, so both devices act together; the fixed 0.02
			// factor makes turning per call independent of frame time.
			valY = -(XCI.GetAxis(XboxAxis.RightStickY) + Input.GetAxis("Mouse Y")) * ySpeed * 0.02f;
			valX = (XCI.GetAxis(XboxAxis.RightStickX) + Input.GetAxis ("Mouse X")) * xSpeed * 0.02f;
			float scroll = (XCI.GetAxis(XboxAxis.RightStickY) + Input.GetAxis ("Mouse ScrollWheel"));
			// Squares the value but keeps its sign: 0.5 becomes 0.25 and -0.5 becomes -0.25, so
			// light input zooms slowly.
			scroll *= Mathf.Abs(scroll);

			bool pitchChanged = valY != 0;


			if (valX == 0 && valY == 0)
			{
				idleTimer += Time.deltaTime;
			}
			else
			{
				idleTimer = 0;
			}

			Quaternion newRotation = Quaternion.LookRotation (camera.transform.rotation * Quaternion.Euler (valY, valX, 0) * Vector3.forward, target.transform.up);
			if (!apply) {
				// Without apply, the view looks along the target's forward axis and the camera
				// sits behind it.
				newRotation = Quaternion.LookRotation (target.transform.forward, target.transform.up);
			}

			// The zoom step scales with distance: at 10, with scroll 0.25, deltaTime 0.02 and
			// zoomRate 2, the distance drops to 9.9.
			desiredDistance -= scroll * Time.deltaTime * zoomRate * Mathf.Abs (desiredDistance);
			desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance);

			currentDistance = Mathf.Lerp (currentDistance, desiredDistance, Time.deltaTime * zoomDampening);



			// The offset is applied along the target's own axes.
			Vector3 targetPos = target.transform.position + (offset.y * target.transform.up) + (offset.z * target.transform.forward) + (offset.x * target.transform.right);

			position = newRotation * new Vector3 (0, 0, -currentDistance) + targetPos;




			Vector3 pretendTarget = Vector3.ProjectOnPlane (targetPos - position, target.transform.up);
			Vector3 pitchOffset = target.transform.position - pretendTarget - position;
			// Pitch in degrees against the target's horizontal plane.
			float deg = Mathf.Rad2Deg * Mathf.Atan2 (pitchOffset.magnitude, pretendTarget.magnitude);
			Vector3 sign = Quaternion.Inverse (target.transform.rotation) * pitchOffset;
			// A non-negative local y makes the pitch negative.
			int pitchSign = sign.y >= 0 ? -1 : 1;
			deg *= pitchSign;


			// An out-of-range pitch is rotated back about the camera's x axis: a pitch of 25
			// against a minimum of 30 turns it 5 more degrees.
			if (deg < yMinLimit) {
				newRotation = newRotation * Quaternion.Euler (yMinLimit - deg, 0, 0);
				position = newRotation * new Vector3 (0, 0, -currentDistance) + targetPos;
				deg = yMinLimit;
			} else if (deg > yMaxLimit) {
				newRotation = newRotation * Quaternion.Euler (yMaxLimit - deg, 0, 0);
				position = newRotation * new Vector3 (0, 0, -currentDistance) + targetPos;
				deg = yMaxLimit;
			} else if (!pitchChanged && deg != lastDegrees) {
				newRotation = newRotation * Quaternion.Euler (lastDegrees - deg, 0, 0);
				position = newRotation * new Vector3 (0, 0, -currentDistance) + targetPos;
				deg = (lastDegrees);
			}

			if (apply) {
				camera.transform.rotation = newRotation;
				camera.transform.position = position;
			}

			lastDegrees = deg;
			lastPosition = position;
			lastRotation = newRotation;

		}

		/// <summary>
		/// Wraps the angle by 360 once, then clamps it: -400 becomes -40 before clamping.
		/// </summary>
		public static float ClampAngle(float angle, float min, float max)
		{
			if (angle < - 360F)
				angle += 360F;
			if (angle > 360F)
				angle -= 360F;
			return Mathf.Clamp(angle, min, max);
		}
	}
}
