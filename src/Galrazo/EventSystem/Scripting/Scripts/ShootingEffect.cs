/*
 * At Start turns on the light and plays the audio; FixedUpdate counts up and switches the light
 * off once the count reaches the clip length.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Scripting.Scripts
{
	[RequireComponent(typeof(AudioSource))]
	[RequireComponent(typeof(Light))]

	public class ShootingEffect : ScriptBehaviour {

		Light shootingExplosion;
		AudioSource audio;
		float timer = 0;

		void Start () {

			shootingExplosion = GetComponent<Light>();
			audio = GetComponent<AudioSource>();

			if (shootingExplosion != null)
			{
				shootingExplosion.enabled = true;
			}
			if (audio != null)
			{
				audio.Play ();
			}
		}
		
		void FixedUpdate ()
		{
			if (timer < audio.clip.length)
			{
				// Counts 0.2 per physics step, not seconds: a 1 s clip ends after about five
				// steps.
				timer += 0.2f;
			}
			else
			{
				shootingExplosion.enabled = false;
				timer = 0;
			}
		}
	}
}
