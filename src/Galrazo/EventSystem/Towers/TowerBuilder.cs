/*
 * Places towers: each type selection builds a preview base and turret at this object, which
 * follows its parent a set distance ahead, snapped to terrain and aligned with gravity.
 * ActualizeTower turns the preview into a real tower when space is free and credits suffice;
 * CancelBuild destroys it. Previews are invulnerable, have colliders off and sit on the UI layer
 * until placed.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Galrazo.EventSystem.Towers
{
	public class TowerBuilder : MonoBehaviour
	{
		private bool previewActive = false;
		/// <summary>
		/// True until a type is chosen; the first chosen type is then used for both base and
		/// turret.
		/// </summary>
		private bool firstSelection = true;
		private string lastType;
		private GameObject basePreview;
		private GameObject turretPreview;
		private string baseName;
		private string turretName;
		private Transform parent;
		private Vector3 oldPosition;
		public float distance;

		void Start()
		{
			parent = transform.parent;
			oldPosition = parent.position;
		}

		void Update()
		{
			// Only recomputes when the parent has moved since the last placement.
			if (previewActive && !oldPosition.Equals (parent.position)) {
				oldPosition = parent.position;
				
				// Get Projected Position and center Normals
				Vector3 projectedPosition = parent.position + distance * parent.forward;
				RaycastHit hit;
				var gravity = Galrazo.Utility.PhysicsHelper.GetGravityUp(projectedPosition);
				// Casts down from five units above the projected point along gravity to find the
				// ground.
				bool didHit = UnityEngine.Physics.Raycast(projectedPosition+gravity*5.0f, -gravity, out hit);
				if (didHit && hit.collider.tag == "Terrain") {
					gravity = hit.normal;
					projectedPosition = hit.point;
				}
				else {
					// Without a terrain hit the preview keeps the gravity direction and the
					// unsnapped point.
					Debug.Log("didnt get the normal");
				}

				// Rotate in the worlds coordinates
				Vector3 projectedForward = Vector3.ProjectOnPlane(parent.forward, gravity);
					
				transform.position = projectedPosition;
				// The forward was projected onto the ground plane, so the preview faces level with
				// the surface, oriented like the parent.
				transform.LookAt(projectedPosition + projectedForward, gravity);
			}

		}
		
		public void registerType(string type)
		{
			if(type == "none") 
				return;
			if(firstSelection){
				lastType = type;
				firstSelection = false;
			}
			// The base takes the previous selection and the turret the new one, e.g. picking
			// sniper then rocket builds a sniper base with a rocket turret.
			CreateTowerPreview(lastType, type);
			lastType = type;
		}
		
		private void CreateTowerPreview(string baseType, string turretType)
		{
			try
			{
				Destroy (basePreview);
				Destroy (turretPreview);
				
				basePreview = Instantiate(Galrazo.EventSystem.GameManager.Instance.TowerManager.GetBaseAndTurret(baseType).Item1, transform.position, transform.rotation) as GameObject;
				basePreview.GetComponent<Tower>().SetStats(baseType);
				basePreview.GetComponent<Galrazo.EventSystem.Combat.Health>().isInvulnerable = true;
				basePreview.layer = LayerMask.NameToLayer("UI");
				basePreview.collider.enabled = false;
				
				turretPreview = Instantiate(Galrazo.EventSystem.GameManager.Instance.TowerManager.GetBaseAndTurret(turretType).Item2, transform.position, transform.rotation) as GameObject;
				turretPreview.GetComponent<Tower>().SetStats(turretType);
				// Attaching applies base modifiers to the turret and parents it to the base, so
				// moving the base moves both.
				turretPreview.GetComponent<TowerTurret>().AttachToBase(basePreview.GetComponent<TowerBase>());

				turretPreview.GetComponent<Galrazo.Controllers.AutoTurretControl>().enabled = false;
				turretPreview.collider.enabled = false;
				turretPreview.layer = LayerMask.NameToLayer("UI");

				// Parenting the base to the builder makes the whole preview follow this object.
				basePreview.transform.parent = transform;
				
				baseName = baseType;
				turretName = turretType;
				previewActive = true;
			}
			catch(Exception ex)
			{
				Debug.LogException(ex);
			}
		}
		
		public void ActualizeTower()
		{
			try {
				if(basePreview == null || turretPreview == null)
					return;

				// Checks a half-unit sphere 1.5 units above the base; any collider not tagged
				// Terrain blocks the build.
				var intersects = UnityEngine.Physics.OverlapSphere(basePreview.transform.position + basePreview.transform.up * 1.5f, 0.5f);
				if(intersects.Any(x => x.tag != "Terrain"))
					return;

				// Credits must exceed the cost: with 10 credits a tower costing 10 is refused.
				if(Galrazo.EventSystem.GameManager.Instance.ResourceManager.Credits - Galrazo.EventSystem.GameManager.Instance.TowerManager.GetTowerCost(turretName, baseName) > 0) {
					GetComponent<AudioSource>().Play();
				
					basePreview.transform.parent = null;
					basePreview.GetComponent<Galrazo.EventSystem.Combat.Health>().isInvulnerable = false;
				
					//BASE MANIPULATION
					basePreview.collider.enabled = true;
					basePreview.layer = LayerMask.NameToLayer("Default");
			
					turretPreview.GetComponent<Galrazo.Controllers.AutoTurretControl>().enabled = true;
				
					//SEND TO MANAGER
					GameManager.Instance.TowerManager.Register(basePreview.GetComponent<Tower>());
				
					//TURRET MANIPULATION
					turretPreview.layer = LayerMask.NameToLayer("Default");
					turretPreview.collider.enabled = true;
				
					//RESET HELPER VARIABLES
					firstSelection = true;
					// Dropping the references hands the placed tower off, so CancelBuild and the
					// next preview leave it alone.
					basePreview = turretPreview = null;
				
					//CREDIT MANIPULATION
					Galrazo.EventSystem.GameManager.Instance.ResourceManager.Credits -= GameManager.Instance.TowerManager.GetTowerCost(turretName, baseName);
					previewActive = false;
				}
			} catch (Exception ex) {
				Debug.LogException(ex);
			}
		}
		
		public void CancelBuild()
		{
			// Leaves previewActive and the selection state unchanged.
			Destroy(basePreview);
			Destroy(turretPreview);
		}
	}
}
