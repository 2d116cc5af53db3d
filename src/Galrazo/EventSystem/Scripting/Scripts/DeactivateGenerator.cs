/*
 * On start, deactivates the Generator on the same object, which must exist, then calls the AI
 * manager's bossOn.
 */
using UnityEngine;
using Galrazo.EventSystem.Scripting;
using Galrazo.Enemies;

namespace Galrazo.EventSystem.Scripting.Scripts{
	public class DeactivateGenerator : ScriptBehaviour {
        public  void Start () {
            Generator g = this.gameObject.GetComponent<Generator>();
            g.Deactivate();
            GameManager.Instance.AIManager.bossOn();
        }
	}
}
