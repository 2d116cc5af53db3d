using UnityEngine;
using Galrazo.EventSystem.Towers;
using Galrazo.EventSystem;
using Galrazo.Controllers;
using Galrazo.Physics;

/// <summary>
/// Draws the predicted arc of a mounted turret's shot with a LineRenderer and moves the shared
/// target marker to where the arc first hits something.
/// </summary>
[RequireComponent(typeof(AutoTurretControl))]
[RequireComponent(typeof(TowerTurret))]
public class Trajectory : MonoBehaviour {
		/// <summary>
		/// 200 steps of at most segmentScale units each cap the drawn arc length.
		/// </summary>
		private int segmentCount = 200;
		public float segmentScale = 1f; // 15 gets you to the planet on a direct shot

		private GameObject planet;
		private GravityAttractor planetGravity;
		private LineRenderer sightLine;

		public GameObject targetingObject;
		private GameObject target; // the totoro we send out to try to hit people with

		private Collider _hitObject;

		private TowerTurret turret;
		private AutoTurretControl atc;
		private ManualTurretControl mtc;
		private Material mat;

		/// <summary>
		/// Every Trajectory shares one "Target" object. It is only created when the ObjectManager
		/// lookup throws.
		/// </summary>
		private void InstantiateTarget() {
				// This section is for if the object manager already has an object under targeting
				try{
						target = GameManager.Instance.ObjectManager.Get("Target");
				}catch {

						if(target == null) {
								if(targetingObject == null) {
										target = GameObject.CreatePrimitive(PrimitiveType.Sphere); // in case totoro is not added to the inspector
								} else {
										target = Instantiate(targetingObject) as GameObject;
								}

								// On the Bullet layer, so simulatePath can tell the marker apart
								// from what the arc really hits.
								target.layer = LayerMask.NameToLayer("Bullet"); // make sure that it is registered as a bullet for raycast
								
								GameManager.Instance.ObjectManager.Add("Target",target);
						}
				}
		}

		// Use this for initialization
		void Start () {
				InstantiateTarget();
				
				planet = GameManager.Instance.ObjectManager.Get("Planet");
				planetGravity = planet.GetComponent<GravityAttractor>();
				atc = gameObject.GetComponent<AutoTurretControl> ();
				mtc = gameObject.GetComponent<ManualTurretControl>();
				sightLine = GetComponent<LineRenderer>();

				// The LineRenderer is added on demand when the prefab lacks one.
				if(sightLine == null) {
						gameObject.AddComponent<LineRenderer>();
						sightLine = GetComponent<LineRenderer>();
				}
		}

		void FixedUpdate () {
				// Nothing is drawn when the target marker could not be set up.
				if(target != null) {
						if(mtc != null && mtc.Mounted) {
								if(target == null) {
										target = Instantiate(targetingObject) as GameObject;
								}
								
								if(!target.activeSelf) {
										target.SetActive(true);
								}
								
								GameObject bullet = atc.bullet;
								GameObject respawnPoint = atc.bulletSpawn;
								
								if ((bullet != null) && (respawnPoint != null)) {
										turret = gameObject.GetComponent<TowerTurret>();
										bullet.transform.forward = respawnPoint.transform.forward;
										simulatePath(bullet, respawnPoint, Helpers.GetForceBasedOnRange(turret.Range));
								}
								target.transform.LookAt(transform);
						}else {
								// The marker is hidden and the line cleared whenever this turret
								// is not mounted.
								target.SetActive(false);		
								sightLine.SetVertexCount(0);
						}
				}
		}

		/// <summary>
		/// Returns false without drawing when the scene has no GravityAttractor, as on the galaxy
		/// map.
		/// </summary>
		public bool simulatePath(GameObject bullet, GameObject respawnPoint, float forceStrength) {
				if(planetGravity == null) { // this is here because GravityAttractor doesn't exist if we're on the galaxy map
						return false;
				}
	
				Vector3[] segments = new Vector3[segmentCount];
				// The first line point is wherever the player's cannon/weapon is pointing
				segments[0] = respawnPoint.transform.position;
				// The initial velocity
				Vector3 segVelocity = respawnPoint.transform.forward * forceStrength * Time.fixedDeltaTime;
				
				// reset our hit object
				_hitObject = null;
				
				for (int i = 1; i < segmentCount; i++) {
						// Gravity affects our velocity
						Vector3 graviSeg = planetGravity.gravity * Time.fixedDeltaTime * bullet.rigidbody.mass * (segments[i-1] - planet.transform.position).normalized;
						// Each step is rescaled to move exactly segmentScale units. Example: with
						// segmentScale 1 and speed 4, the step factor is 0.25. A zero velocity
						// gives 0 and the arc stalls.
						float magnitude = (segVelocity.sqrMagnitude != 0) ? segmentScale / segVelocity.magnitude  : 0;
						segVelocity += bullet.rigidbody.drag * -segVelocity.normalized * Time.fixedDeltaTime + graviSeg * magnitude;
			
						RaycastHit hit;
						// Check to see if we're going to hit a physics object
						if (Physics.Raycast(segments[i-1], segVelocity, out hit, segmentScale)) {
								_hitObject = hit.collider;

								// Hits on Bullet-layer objects, including the marker itself, still
								// stop the arc but do not move the marker.
								if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Bullet"))
								{
									target.transform.position = hit.point;
								}

								// Set us at the hit position so the LineRenderer stops at that location
								segments[i] = segments[i-1] + segVelocity.normalized * hit.distance;
								// Correct ending velocity, since we didn't actually travel an entire step
								segVelocity = Vector3.zero;
			
								// The marker grows with its distance from the turret: 10 units
								// away gives a scale of 2.
								float val = (target.transform.position - transform.position).magnitude/5;
								target.transform.localScale = new Vector3(val, val, val);
						}
						else { // Otherwise calculate where we should be after one step
								segments[i] = segments[i-1] + segVelocity * magnitude;
						}
				}

				// The line runs through every segment; after a hit the rest sit on the hit point.
				sightLine.SetVertexCount(segmentCount);
				for (int i = 0; i < segmentCount; i++) {
						sightLine.SetPosition(i, segments[i]);
				}

				return true;
		}
}
