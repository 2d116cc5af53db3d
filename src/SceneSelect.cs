/*
 * Holds one scene name string set in the inspector.
 */
using UnityEngine;

public class SceneSelect : MonoBehaviour {
	public string Scene;
}
