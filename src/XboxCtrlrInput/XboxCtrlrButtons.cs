using UnityEngine;

namespace XboxCtrlrInput
{
	/// <summary>
	/// The XboxButton enum. Xbox wired gamepad buttons mapped to values, eg. int value of XboxButton.A is 0.
	/// You can use the ints in place of the enum. Use the mapped integers if XInput support becomes available again.
	/// </summary>
	public enum XboxButton
	{
		/// <summary>
		/// Callers may pass these integers instead of the enum, so the values must stay fixed.
		/// </summary>
		A = 0,
		B = 1,
		X = 2,
		Y = 3,
		Start = 4,
		Back = 5,
		LeftStick = 6,
		RightStick = 7,
		LeftBumper = 8,
		RightBumper = 9
	}

	/// <summary>
	/// The XboxDPad enum. Not common on Xbox games. Mainly used to show direction of arrows for tutorials, or for non-game related input. 
	/// </summary>
	public enum XboxDPad
	{
		/// <summary>
		/// Directions are numbered separately from XboxButton, so 0 means Up here and A there.
		/// </summary>
		Up = 0,
		Down = 1,
		Left = 2,
		Right = 3
	}
}
