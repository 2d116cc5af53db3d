/*
 * Sets a child Animator's named boolean to value every frame; OnSpawned refetches the Animator,
 * sets the opposite, then calls Reset.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts
{
	public class SetAnimatorBooleanScript : ScriptBehaviour
	{
		public string booleanName;
		public bool value;
		private Animator animator;
		
		public void Start ()
		{
			animator = GetComponentInChildren<Animator>();
		}
		
		public void Update ()
		{
			animator.SetBool(booleanName, value);
		}

		public void OnSpawned()
		{
			animator = GetComponentInChildren<Animator>();
			animator.SetBool(booleanName, !value);
			Reset ();
		}
	}
}
