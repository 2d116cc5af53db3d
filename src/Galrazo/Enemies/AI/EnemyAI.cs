/*
 * Drives an enemy each physics step. A behaviour object chosen from AIClass does the decision
 * making, and when genericPathing is on, the enemy then walks along currentPath node by node.
 * Behaviours call back into the internal helpers here to find targets, move, and start or cancel
 * attacks through the AttackManager. Trigger contacts with threat-tagged colliders are reported to
 * the AIManager with the current node before the behaviour sees them. changeAllegiance swaps
 * AIClass to Betrayer and back, and FixedUpdate notices the change and builds the new behaviour.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galrazo.Utility;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;

namespace Galrazo.Enemies.AI
{
	public class EnemyAI : Enemy
	{
		// combat variable
		public	float speed;
		public	float searchRange;

		private bool swarm;

		// pathing
		public PathingNode currentNode;
		public List<PathingNode> currentPath;

		/// <summary>
		/// Rebuilt whenever AIClass differs from _aiClass, which records the class the current
		/// behaviour was built for.
		/// </summary>
		private IAIBehavior behavior;
		private AIClass _aiClass;
		public AIClass AIClass;

		/// <summary>
		/// Holds the class to return to while the enemy is a Betrayer; null means it is not
		/// switched.
		/// </summary>
		private AIClass? aiStorage;

		private Animator animator;

		internal Health health;

		// Panic mode vars
		public GameObject[] neighbor;

		// BOSS variables
		public bool trollBoss = false;
		public bool batBoss = false;
		public bool fungiBoss = false;

		AudioSource audioSource; // AUDIO
		public bool genericPathing = true;

		void Start()
		{
			audioSource = this.gameObject.GetComponent<AudioSource>(); // AUDIO
			if (audioSource != null) { audioSource.loop = false; }

			// Health may sit on a child or on a parent object, and children are searched first.
			// FixedUpdate reads it every step, so one of them must have it.
			health = this.gameObject.GetComponentInChildren<Health>();
			if (health == null)
			{
				health = this.gameObject.GetComponentInParent<Health>();
			}

			_aiClass = this.AIClass;
			switch(_aiClass)
			{
				case AIClass.Scout:
					behavior = new Behavior.ScoutBehavior(this);
					break;
				case AIClass.Brawler:
					behavior = new Behavior.BrawlerBehavior(this);
					break;
				case AIClass.Sentry:
					behavior = new Behavior.SentryBehavior(this);
					break;
				case AIClass.Boss:
					behavior = new Behavior.BossBehavior(this);
					break;
				case AIClass.Betrayer:
					behavior = new Behavior.BetrayalBehavior(this);
					break;
			}
			behavior.onStart();
			animator = this.gameObject.GetComponent<Animator>();
		}

		void FixedUpdate()
		{
			// A dead enemy neither runs its behaviour nor moves.
			if (health.IsDead)
			{
				return;
			}

			// AIClass can be changed from outside (changeAllegiance sets it), so the behaviour is
			// rebuilt and started here, from a fresh instance each time.
			if(this.AIClass!=_aiClass)
			{
				_aiClass = this.AIClass;
				switch(_aiClass)
				{
					case AIClass.Scout:
						behavior = new Behavior.ScoutBehavior(this);
						break;
					case AIClass.Brawler:
						behavior = new Behavior.BrawlerBehavior(this);
						break;
					case AIClass.Sentry:
						behavior = new Behavior.SentryBehavior(this);
						break;
					case AIClass.Boss:
						behavior = new Behavior.BossBehavior(this);
						break;
					case AIClass.Betrayer:
						behavior = new Behavior.BetrayalBehavior(this);
						break;
				}
				behavior.onStart();

			}
			behavior.onUpdate();

			if(genericPathing)
			{
				if(currentPath.Count == 0)
				{
					return;
				}

				PathingNode next = currentPath.First();
				Vector3 moveDirection = next.transform.position - transform.position;
				// A node within 3 units counts as reached. It is dropped, and the enemy heads for
				// the following node in the same step: with nodes 2 and 10 units away, the first
				// is removed and movement aims at the second.
				if(moveDirection.magnitude < 3)
				{
					currentPath.RemoveAt(0);
					if(currentPath.Count == 0)
					{
						return;
					}
					next = currentPath.First();
					moveDirection = next.transform.position - transform.position;
				}

				currentNode = next;
				applyMovement(moveDirection);
			}
		}

		void OnCollisionStay(Collision col)
		{			
			behavior.onCollisionStay(col);
		}

		void OnTriggerEnter(Collider col)
		{
			if (GameManager.Instance.AIManager.isThreat(col.tag))
			{
				GameManager.Instance.AIManager.RegisterThreat(col.gameObject, currentNode);
			}
			behavior.onTriggerEnter(col);
		}

		void OnTriggerExit(Collider col)
		{
			if (GameManager.Instance.AIManager.isThreat(col.tag))
			{
				GameManager.Instance.AIManager.RegisterThreat(col.gameObject, currentNode);
			}
			behavior.onTriggerExit(col);
		}

		/*****< BEHAVIOR >******/
		internal void applyMovement(Vector3 moveDirection)
		{
			// Projecting onto the plane under the enemy keeps movement level with its own up. Each
			// step moves speed times the fixed timestep: speed 5 at 0.02 s gives 0.1 units.
			moveDirection = Vector3.ProjectOnPlane(moveDirection, transform.up);
			rigidbody.MovePosition(rigidbody.position + (moveDirection.normalized * speed * Time.fixedDeltaTime));
			transform.LookAt(transform.position + (moveDirection.normalized * speed), transform.up);
			animator.SetFloat ("speed", Math.Abs(speed));
		}

		/// <summary>
		/// Returns the nearest threat-tagged object within searchRange, comparing pairs with
		/// PhysicsHelper.GetCloserObject, or null when none is in range.
		/// </summary>
		internal GameObject FindTarget()
		{
			IEnumerable<Collider> contacts = UnityEngine.Physics.OverlapSphere(transform.position, searchRange).Where(t => GameManager.Instance.AIManager.isThreat(t.tag));
			GameObject close = null;
			foreach (Collider collider in contacts)
			{
				if (close != null)
				{
					close = PhysicsHelper.GetCloserObject(this.gameObject, close, collider.gameObject);
				}
				else
				{
					close = collider.gameObject;
				}
			}
			return close;
		}

		/// <summary>
		/// Same nearest search over friendly tags, leaving out this enemy's own transform and
		/// colliders that Helpers.isChild links to it.
		/// </summary>
		internal GameObject FindFriendly()
		{
			IEnumerable<Collider> contacts = UnityEngine.Physics.OverlapSphere(transform.position, searchRange).Where(t => GameManager.Instance.AIManager.isFriendly(t.tag) && !t.transform.Equals(transform) && !Helpers.isChild(t.transform, transform));
			GameObject close = null;
			foreach (Collider collider in contacts)
			{
				if (close != null)
				{
					close = PhysicsHelper.GetCloserObject(this.gameObject, close, collider.gameObject);
				}
				else
				{
					close = collider.gameObject;
				}
			}
			return close;
		}

		internal void pursueTarget(GameObject target)
		{
			this.applyMovement(target.transform.position - transform.position);
		}

		/// <summary>
		/// Returns false and stops the attack animation when there is no target or the
		/// AttackManager reports no active melee for this enemy. Otherwise it halts the body and
		/// turns it toward the target, using planet gravity as up.
		/// </summary>
		internal bool HandleAttacking(GameObject target)
		{
			if (target == null || !GameManager.Instance.AttackManager.IsMeleeActive(gameObject))
			{
				animator.SetBool("Attacking", false);
				return false;
			}
			this.gameObject.rigidbody.velocity = new Vector3();
			this.transform.LookAt(target.transform, PhysicsHelper.GetGravityUp(GameManager.Instance.ObjectManager.Get("Planet"), this.gameObject));
			return true;
		}

		internal void InitiateAttack(GameObject target)
		{
			if (audioSource != null) { audioSource.Play(); }
			animator.SetBool("Attacking", true);
			GameManager.Instance.AttackManager.RegisterAttack(this.gameObject, target);
		}

		internal void CancelAttack()
		{
			GameManager.Instance.AttackManager.CancelAttack(this.gameObject);
			animator.SetBool("Attacking", false);
		}

		public void SwarmTarget(GameObject newTarget)
		{
			swarm = true;
			InitiateAttack(newTarget);
		}

		public float NodeDistance()
		{
			return currentNode.Distance(transform.position);
		}

		/// <summary>
		/// Every object tagged "Enemy" that has an EnemyAI is told to attack the target, including
		/// this one if it carries that tag.
		/// </summary>
		public void panicMode(GameObject target)
		{
			neighbor = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject element in neighbor)
			{		
				EnemyAI neighbor_AI = (EnemyAI)element.GetComponent("EnemyAI");
				if(neighbor_AI != null)
				{						
					neighbor_AI.SwarmTarget(target);								
				}
			}
		}

		/// <summary>
		/// Toggles allegiance and cancels any running attack first. The first call stores the
		/// current class, such as Brawler, and becomes Betrayer; the next call restores Brawler and
		/// clears the store.
		/// </summary>
		internal void changeAllegiance()
		{
			CancelAttack();
			if(!aiStorage.HasValue)
			{
				aiStorage = AIClass;
				AIClass = AIClass.Betrayer;
			}
			else
			{
				AIClass = aiStorage.Value;
				aiStorage = null;
			}
		}
	}
}
