/*
 * Serializable enum naming which mouse axes drive a rotation: both, X only or Y only.
 */
#pragma warning disable 0162

using System;

namespace Galrazo.Controllers
{
	[Serializable]
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX     = 1,
		MouseY     = 2
	}
}
