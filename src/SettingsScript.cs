/*
 * Public handler that loads the Settings scene when called.
 */
using UnityEngine;

public class SettingsScript : MonoBehaviour {
  
	public void settings(){
		Application.LoadLevel("Settings");
	}
}
