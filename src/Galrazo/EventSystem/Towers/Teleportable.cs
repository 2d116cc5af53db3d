/*
 * TeleportAction moves a target's position, scale and rotation from their values at Begin to fixed
 * targets, keeping the body kinematic until progress reaches 1; Clone copies only targets and
 * speed. Teleportable advances one action per frame and, while flagged as teleporting, snaps to
 * the stored destination once the action finishes.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Towers
{
	[System.Serializable]
	public class TeleportAction {
		public Vector3 targetPosition;
		public Vector3 targetRotation;
		public Vector3 targetScale;
		public float animationSpeed = 1.0f;

		private GameObject target;
		private float delta;

		private Vector3 startPosition;
		private Quaternion startRotation;
		private Vector3 startScale;

		/// <summary>
		/// Starts true so an action that was never begun reports finished.
		/// </summary>
		private bool finished = true;

		public void Begin(GameObject target) {
			finished = false;
			this.target = target;
			delta = 0.0f;

			startPosition = target.transform.position;
			startRotation = target.transform.rotation;
			startScale = target.transform.localScale;

			target.rigidbody.isKinematic = true;
		}
		
		public void Update() {
			// animationSpeed 2 finishes in half a second; delta can pass 1, and Lerp and Slerp
			// clamp it.
			delta += Time.deltaTime * animationSpeed;

			target.transform.position = Vector3.Lerp(startPosition, targetPosition, delta);
			target.transform.localScale = Vector3.Lerp(startScale, targetScale, delta);
			target.transform.rotation = Quaternion.Slerp(startRotation, Quaternion.Euler(targetRotation), delta);

			if (delta >= 1.0f) {
				finished = true;
				target.rigidbody.isKinematic = false;
			}
		}

		public TeleportAction Clone() {
			return new TeleportAction {targetPosition = targetPosition, animationSpeed = animationSpeed, targetRotation = targetRotation, targetScale = targetScale};
		}

		public bool IsFinished() {
			return finished;
		}
	}

	public class Teleportable : MonoBehaviour {
		private bool teleporting = false;
		private TeleportAction action;
		Vector3 targetPosition;

		public void Teleport(Vector3 position) {
			teleporting = true;
			targetPosition = position;
		}

		public void Arrived() {
			teleporting = false;
		}

		public bool IsTeleporting() {
			return teleporting;
		}

		public void BeginAction(TeleportAction action) {
			this.action = action;
			action.Begin (gameObject);
		}

		public void Update() {
			if (action == null) {
				return;
			}

			if (!action.IsFinished()) {
				action.Update ();
			}

			// teleporting stays true until Arrived, so the snap repeats every frame after the
			// entrance animation ends.
			if (teleporting && action.IsFinished()) {
				transform.position = targetPosition;
			}
		}
	}
}
