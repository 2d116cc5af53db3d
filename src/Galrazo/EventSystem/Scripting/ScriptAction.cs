using UnityEngine;

namespace Galrazo.EventSystem.Scripting
{
	// What action to to when triggered
	public enum ScriptAction {Enable, Disable};
} // namespace Galrazo.EventSystem.Scripting
