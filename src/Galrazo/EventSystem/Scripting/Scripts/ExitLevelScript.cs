/*
 * Ends the game through GameManager.GameOver as soon as this component starts.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts{
	public class ExitLevelScript : ScriptBehaviour {
        void Start () {
            GameManager.Instance.GameOver();
        }
	}
}
