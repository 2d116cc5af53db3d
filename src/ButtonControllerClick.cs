/*
 * Starts the tutorial's Begin coroutine whenever keypad Enter or the controller's A button is
 * pressed.
 */
using UnityEngine;
using XboxCtrlrInput;

public class ButtonControllerClick : MonoBehaviour {

	public Tutorial tut;

	void Start () {
		
	}
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.KeypadEnter) || XCI.GetButtonDown(XboxButton.A))
        {
            tut.StartCoroutine("Begin");
        }
	
	}
}
