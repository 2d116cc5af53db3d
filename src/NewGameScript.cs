/*
 * Public handler that loads the GalaxyMap scene when called.
 */
using UnityEngine;

public class NewGameScript : MonoBehaviour {

	public void newGame(){
		Application.LoadLevel("GalaxyMap");
	}
}
