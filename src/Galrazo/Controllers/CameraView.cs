/*
 * The enum for what view the game camera is in.
 */

using System;
using UnityEngine;

#pragma warning disable 0162

namespace Galrazo.Controllers
{
	[Serializable]
	public enum CameraView
	{
		/// <summary>
		/// Numbering starts at 1, so a default-initialised field holds 0, which matches no view.
		/// </summary>
		FIRST_PERSON = 1,
		THIRD_PERSON = 2,
		MAP          = 3,
		MENU         = 4
	}
}
