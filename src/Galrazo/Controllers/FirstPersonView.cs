using UnityEngine;
using System;

namespace Galrazo.Controllers
{
	/// <summary>
	/// Keeps the camera on the target (a mounted turret's CameraHook), looking along it; the
	/// turret's own control turns the hook.
	/// </summary>
	[Serializable]
	public class FirstPersonView
	{
		private GameObject target;
		private GameObject camera;

		public void Start(GameObject camera, GameObject target)
		{
			this.camera = camera;
			this.target = target;
		}

		public void Update()
		{
			camera.transform.position = target.transform.position;
			camera.transform.rotation = Quaternion.LookRotation(target.transform.forward, target.transform.up);
		}
	}
}
