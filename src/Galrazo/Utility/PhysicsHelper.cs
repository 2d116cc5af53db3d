/*
 * Helpers for gravity toward a planet's centre. One picks the nearer of two objects, and the
 * GetGravityUp overloads return the unit direction from the planet's position to a point. The
 * overloads without a planet argument use the object registered as "Planet" in the game manager's
 * object manager.
 */
using UnityEngine;
using Galrazo.Physics;
using Galrazo.EventSystem;

namespace Galrazo.Utility {
		public static class PhysicsHelper {

				/// <summary>
				/// If one candidate is null, the other is returned, so two nulls give null. At
				/// equal distance object1 wins, because only a strictly greater distance picks
				/// object2.
				/// </summary>
				public static GameObject GetCloserObject(this GameObject origin, GameObject object1, GameObject object2) {
						if(object1 == null)
								return object2;
						if(object2 == null)
								return object1;

						if((object1.transform.position - origin.transform.position).magnitude >
								(object2.transform.position - origin.transform.position).magnitude) {
								return object2;
						} else {
								return object1;
						}
				}

				/// <summary>
				/// A point at the planet's exact centre gives a zero vector, since normalizing a
				/// zero vector in Unity yields zero.
				/// </summary>
				public static Vector3 GetGravityUp(GameObject planet, Transform transform) {
						return (transform.position - planet.transform.position).normalized;
				}

				public static Vector3 GetGravityUp(GameObject planet, GravityBody body) {
						return (body.transform.position - planet.transform.position).normalized;
				}

				public static Vector3 GetGravityUp(GameObject planet, GameObject obj) {
						return (obj.transform.position - planet.transform.position).normalized;
				}

				public static Vector3 GetGravityUp(GameObject planet, Vector3 pos) {
						return (pos - planet.transform.position).normalized;
				}

				/// <summary>
				/// This fails unless an object has been registered under "Planet" before the call.
				/// </summary>
				public static Vector3 GetGravityUp(GameObject obj) {
						return (obj.transform.position - GameManager.Instance.ObjectManager.Get("Planet").transform.position).normalized;
				}

				public static Vector3 GetGravityUp(Vector3 pos) {
						return (pos - GameManager.Instance.ObjectManager.Get("Planet").transform.position).normalized;
				}
		}
}
