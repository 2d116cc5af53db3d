/*
 * Public handler that quits the running application; the editor ignores it.
 */
using UnityEngine;

public class QuittingScript : MonoBehaviour {

	public void quit(){
		Application.Quit();
	}

}
