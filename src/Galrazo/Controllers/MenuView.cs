using UnityEngine;
using System;

namespace Galrazo.Controllers
{
	/// <summary>
	/// A still view in front of the target, looking back at it.
	/// </summary>
	[Serializable]
	public class MenuView
	{
		public Vector3 offset = new Vector3 (0, 1, 0);
		public float distance = 5.0f;

		[HideInInspector]
		public Vector3 lastPosition;
		[HideInInspector]
		public Quaternion lastRotation;

		public void Start(GameObject camera, GameObject target)
		{
			Transform t = target.transform;
			Vector3 targetPos = t.position + (offset.y * t.up) + (offset.z * t.forward) + (offset.x * t.right);
			lastPosition = targetPos + distance * t.forward;
			lastRotation = Quaternion.LookRotation (targetPos - lastPosition, t.up);
		}
	}
}
