/*
 * Numbers the events that can set off a scripted action: death, birth or collision.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting
{
	public enum ScriptTrigger {Death=0, Birth=1, Collision=2};
} //namespace Galrazo.EventSystem.Scripting
