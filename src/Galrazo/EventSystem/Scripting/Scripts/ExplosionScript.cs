using UnityEngine;
using System;
using System.Collections.Generic;
using Galrazo.Utility;
using Galrazo.Physics;

namespace Galrazo.EventSystem.Scripting.Scripts
{
	/// <summary>
	/// Plays the configured explosion effects when the object is enabled, and OnDespawned and
	/// OnSpawned restore it for pool reuse.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class ExplosionScript : ScriptBehaviour
	{
		public List<GameObject> explosions = new List<GameObject>();
		private AudioSource audio;

		public void OnEnable()
		{
			// The list is initialised at declaration, so this only fails if it is set to null from
			// outside.
			if (explosions != null)
			{
				foreach (var col in GetComponents<Collider>())
				{
					col.enabled = false;
				}
				audio = gameObject.GetComponent<AudioSource>();
				// Hiding the mesh and disabling colliders leaves only the effects visible and
				// stops further hits while they play.
				renderer.enabled = false;
				transform.Find("CFX_SmokeTrail").gameObject.SetActive(false);
				foreach (var explosion in explosions)
				{
					if (explosion != null)
					{
						explosion.SetActive(true);
					}
				}
				rigidbody.isKinematic = true;
				// PlayClipAtPoint plays on a temporary source, so the sound is not cut off when
				// this object is despawned.
				AudioSource.PlayClipAtPoint(audio.clip, transform.position, 0.3f);
			}
		}

		/// <summary>
		/// The pool reactivates an instance before OnSpawned, so it is restored already as it goes
		/// back; else the last explosion would play again at the spawn point.
		/// </summary>
		public void OnDespawned()
		{
			OnSpawned();
		}

		public void OnSpawned()
		{
			transform.Find("CFX_SmokeTrail").gameObject.SetActive(true);
			renderer.enabled = true;
			rigidbody.isKinematic = false;
			foreach (var col in GetComponents<Collider>())
			{
				col.enabled = true;
			}
			// The explosions list is cleared after each life, so SetExplosionType must be called
			// again for every spawn.
			if(explosions.Count > 0)
			{
				foreach (var explosion in explosions)
				{
					explosion.SetActive(false);
				}
				explosions.Clear();
			}
			Reset();
		}

		/// <summary>
		/// Each type adds one child effect, and unknown types fall back to the plain explosion.
		/// Matching ignores case, so "Rocket" and "rocket" select the same effect.
		/// </summary>
		public void SetExplosionType(List<string> types)
		{
			foreach(string explosion in types)
			{
				switch(explosion.ToLower())
				{
					case "poison":
						explosions.Add(transform.Find("CFX2_PoisonCloud").gameObject);
						break;
					case "fear":
						explosions.Add(transform.Find("CFX2_EnemyDeathGhost").gameObject);
						break;
					case "slow":
						explosions.Add(transform.Find("CFX3_Hit_Electric_A_Air").gameObject);
						break;
					case "rocket":
						explosions.Add(transform.Find("CFX_SmokeExplosionAlt").gameObject);
						break;
					default:
						explosions.Add(transform.Find("CFX_Explosion").gameObject);
						break;
				}
			}
		}
	}
}
