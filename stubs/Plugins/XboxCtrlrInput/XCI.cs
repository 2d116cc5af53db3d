// Stand-in for XboxCtrlrInput's XCI class (the XboxCtrlrInput package), written for this project's stand-in
// engine: reads the gamepad the host feeds into the Input stand-in, by the enum members' names.
// The enums XboxButton, XboxAxis and XboxDPad are the project's own (src/XboxCtrlrInput).
using UnityEngine;

namespace XboxCtrlrInput
{
	public static class XCI
	{
		/// <summary>True in the frame the button went down.</summary>
		public static bool GetButtonDown(XboxButton button)
		{
			return Input.GetPadButtonDown(button.ToString());
		}

		/// <summary>The axis value: sticks -1..1, triggers 0..1.</summary>
		public static float GetAxis(XboxAxis axis)
		{
			return Input.GetPadAxis(axis.ToString());
		}

		/// <summary>True in the frame the D-pad direction went down.</summary>
		public static bool GetDPadDown(XboxDPad padDirection)
		{
			return Input.GetPadDPadDown(padDirection.ToString());
		}
	}
}
