/*
 * Trigger that sends Teleportable objects to its linked teleporter: on entry it plays a copy of
 * the entrance animation and records the link's position as destination. An object already
 * teleporting instead plays the exit animation and has its flag cleared.
 */
using UnityEngine;
using System.Linq;

namespace Galrazo.EventSystem.Towers
{	
	public class Teleporter : MonoBehaviour {
		public Teleporter link;
		public string[] tags;

		public TeleportAction entranceAction;
		public TeleportAction exitAction;

		void Start() {
			PrecalculateActionTransform ();
		}

		void OnTriggerEnter(Collider col) {
			if (link != null) {
				// An empty tag list accepts any collider.
				if (tags.Length == 0 || tags.Contains(col.tag)) {
					var t = col.GetComponent<Teleportable>();
					if (t == null)
						return;

					if (t.IsTeleporting()) {
						t.BeginAction(exitAction.Clone());
						t.Arrived();
					} else {
						t.BeginAction(entranceAction.Clone());
						t.Teleport(link.transform.position);
					}
				}
			}
		}

		public void ResetActionTransform() {
			entranceAction.targetRotation = Vector3.zero;
			entranceAction.targetPosition = Vector3.zero;

			exitAction.targetRotation = Vector3.zero;
			exitAction.targetPosition = Vector3.zero;
		}

		/// <summary>
		/// Turns offsets given in local axes into world targets, e.g. a position offset (0,2,0)
		/// becomes two units along transform.up; a second call adds the offset again, and
		/// ResetActionTransform zeroes only position and rotation.
		/// </summary>
		public void PrecalculateActionTransform() {
			entranceAction.targetRotation = transform.rotation.eulerAngles + entranceAction.targetRotation;
			entranceAction.targetPosition = transform.position + entranceAction.targetPosition.x * transform.right + entranceAction.targetPosition.y * transform.up + entranceAction.targetPosition.z * transform.forward;

			exitAction.targetRotation = transform.rotation.eulerAngles + exitAction.targetRotation;
			exitAction.targetPosition = transform.position + exitAction.targetPosition.x * transform.right + exitAction.targetPosition.y * transform.up + exitAction.targetPosition.z * transform.forward;
		}
	}
}
