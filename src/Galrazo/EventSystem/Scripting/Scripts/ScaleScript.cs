/*
 * Scales the object from its Awake scale to targetScale over scaleTime seconds, then disables
 * itself.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts
{
	public class ScaleScript : ScriptBehaviour
	{
		public float scaleTime;
		public Vector3 targetScale;
		private float time;
		private Vector3 startScale;

		public void Awake()
		{
			base.Awake ();
			time = 0.0f;
			startScale = gameObject.transform.localScale;
		}		

		// Update is called once per frame
		void Update ()
		{
			// Progress runs from 0 to 1; with scaleTime 2 each second adds 0.5.
			time += Time.deltaTime * 1.0f / scaleTime;
			gameObject.transform.localScale = Vector3.Lerp (startScale, targetScale, time);
			if (time >= 1.0f) 
			{
				enabled = false;
			}
		}
	}
}
