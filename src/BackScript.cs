/*
 * Public handler that loads the Menu scene when called.
 */
using UnityEngine;

public class BackScript : MonoBehaviour {

	public void back(){
		Application.LoadLevel("Menu");
	}
}
