using UnityEngine;

namespace XboxCtrlrInput
{
	/// <summary>
	/// The XboxAxis enum. Xbox wired gamepad axes mapped to values, eg. int value of XboxAxis.LeftStickX is 0.
	/// You can use the ints in place of the enum.
	/// </summary>
	public enum XboxAxis
	{
		LeftStickX = 0,
		LeftStickY = 1,
		RightStickX = 2,
		RightStickY = 3,
		/// <summary>
		/// Triggers are read as axes rather than buttons, numbered after the X and Y pairs of both
		/// sticks.
		/// </summary>
		LeftTrigger = 4,
		RightTrigger = 5
	}	
}
