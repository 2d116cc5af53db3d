/*
 * Starts the named coroutine on the given behaviour once, at Start.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts
{
	public class FunctionScript : ScriptBehaviour
	{
		public MonoBehaviour behaviour;
		public string function;

		void Start()
		{
			behaviour.StartCoroutine (function);
		}
	}
}
