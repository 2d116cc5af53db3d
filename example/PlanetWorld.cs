using UnityEngine;
using UnityEngine.UI;
using Galrazo.Critters;
using Galrazo.Enemies;
using Galrazo.Enemies.AI;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.EventSystem.Managers;
using Galrazo.EventSystem.Scripting;
using Galrazo.EventSystem.Scripting.Scripts;
using Galrazo.EventSystem.Towers;
using Galrazo.Physics;
using Assets.Scripts.Dialog_System;
using Assets.Scripts.Event_System.Scripting.Scripts;
using Make = Galrazo.Example.Build;

namespace Galrazo.Example
{
	/// <summary>
	/// The planet world the four planets share: the enemy classes, the node ring and spawner, the
	/// generator and its force field, the mission, the ship, critters, sky and sun, and the prefabs the
	/// managers hold. PlanetScene.Build calls it once the GameManager, planet, player, camera, HUD and
	/// bullet exist. The player starts near the top; the ring runs round the equator, the enemy base
	/// sits at the bottom.
	/// </summary>
	public static class PlanetWorld
	{
		static AudioClip clip;

		public static void Build(string sceneName)
		{
			AIManager ai = GameManager.Instance.AIManager;
			clip = AudioClip.Create("Flash", 44100, 1, 44100, false);

			// A ring of eight nodes on the equator; nodes 2, 4 and 6 are scouting goals.
			PathingNode[] ring = new PathingNode[8];
			for (int i = 0; i < ring.Length; i++)
			{
				ring[i] = Make.Obj("Node " + i, null, Surface(Around(i), 0f), typeof(PathingNode)).GetComponent<PathingNode>();
				ring[i].ScoutingGoal = i % 2 == 0 && i > 0;
			}
			for (int i = 0; i < ring.Length; i++)
			{
				ring[i].adjacentNodes.Add(ring[(i + 1) % ring.Length]);
				ring[i].adjacentNodes.Add(ring[(i + ring.Length - 1) % ring.Length]);
			}

			// Sentries pace the nodes round the spawner, the defensible.
			PatrolRoute patrol = Make.Obj("PatrolRoute", typeof(PatrolRoute)).GetComponent<PatrolRoute>();
			patrol.route.AddRange(new[] { ring[7], ring[0], ring[1] });
			ai.defensibles.Add(new DefensibleInfo(patrol, 1));

			ai.RegisterEnemyClass(AIClass.Scout, Enemy("Scout", AIClass.Scout, 10f, 4f, 5f, false, 1f));
			ai.RegisterEnemyClass(AIClass.Brawler, Weak(Enemy("Brawler", AIClass.Brawler, 20f, 3f, 6f, true, 5f)));
			ai.RegisterEnemyClass(AIClass.Sentry, Enemy("Sentry", AIClass.Sentry, 15f, 2f, 5f, false, 2f));
			ai.RegisterEnemyClass(AIClass.Boss, Enemy("Boss", AIClass.Boss, 300f, 10f, 6f, true, 10f));

			GameObject spawner = Placed("EnemySpawn", Around(0), 1f);
			EnemySpawn spawn = spawner.AddComponent<EnemySpawn>();
			spawn.spawnTime = 1.5f;
			spawn.node = ring[0];
			spawner.SetActive(true);

			// The enemy base inside its force field; the generator powers the field.
			GameObject field = Placed("ForceField", Vector3.down, 0f);
			field.tag = "EnemyStructure";
			field.layer = LayerMask.NameToLayer("TransparentFX");
			field.AddComponent<SphereCollider>().radius = 3f;
			ForceField forceField = field.AddComponent<ForceField>();
			AddHealth(field, 20f);
			Script<DisableScript>(field, ScriptTrigger.Death).delayTime = 0.5f;
			field.SetActive(true);

			GameObject generator = Placed("Generator", new Vector3(1f, -1f, 0f), 0.5f);
			generator.tag = "EnemyStructure";
			generator.AddComponent<BoxCollider>();
			AddHealth(generator, 5f);
			Generator power = generator.AddComponent<Generator>();
			power.isActive = true;
			power.poweredFields.Add(forceField);
			Script<DeactivateGenerator>(generator, ScriptTrigger.Death);
			generator.AddComponent<Animation>();
			generator.AddComponent<LoopAnimation>();
			generator.SetActive(true);
			Bar("GeneratorHealthBar", generator);

			Make.Register("Mission", Make.Obj("Mission", typeof(Mission)));
			GameObject enemyBase = Placed("EnemyBase", Vector3.down, 0.5f);
			enemyBase.tag = "EnemyCastle";
			enemyBase.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
			AddHealth(enemyBase, 10f);
			enemyBase.AddComponent<Objective>();
			Script<BaseDestroyScript>(enemyBase, ScriptTrigger.Death).killTime = 1f;
			FunctionScript victory = Script<FunctionScript>(enemyBase, ScriptTrigger.Death);
			victory.behaviour = GameManager.Instance;
			victory.function = "Victory";
			enemyBase.SetActive(true);
			Bar("EnemyBaseHealthBar", enemyBase);

			// The ship beside the player's start: up 4, then away, a second each; the camera watches.
			GameObject ship = Placed("Ship", Tilted(new Vector3(0f, 0f, -1f)), 0.5f);
			ship.tag = "Ship";
			ship.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 3f);
			TakeOff takeOff = ship.AddComponent<TakeOff>();
			takeOff.cameraPosition = ship.transform.position + ship.transform.up * 6f - ship.transform.forward * 10f;
			takeOff.cameraRotation = Quaternion.LookRotation(ship.transform.position - takeOff.cameraPosition, ship.transform.up).eulerAngles;
			takeOff.target1 = new Vector3(0f, 4f, 0f);
			takeOff.target2 = new Vector3(0f, 10f, 30f);
			takeOff.time1 = 1f;
			takeOff.time2 = 1f;
			ship.SetActive(true);
			Make.Register("Ship", ship);

			GameObject sun = Make.Register("Sun", Make.Obj("Sun", null, new Vector3(0f, 50f, 0f), typeof(Light)));
			sun.transform.rotation = Quaternion.Euler(50f, 30f, 0f);
			Make.Obj("SkyDome", typeof(DaySkyDomeScript)).transform.localScale = Vector3.one * 60f;

			CritterPlacer critters = Make.Obj("CritterPlacer", typeof(CritterPlacer)).GetComponent<CritterPlacer>();
			critters.planetRadius = PlanetScene.Radius + 5f;
			critters.spawnFrequency = 2f;
			critters.critterPrefabs.Add(Critter());

			// Debris of a destroyed tower: it goes after 3 s.
			GameObject debris = Make.Prefab("DestroyedTower");
			AddHealth(debris, 1f);
			Script<DestroyScript>(debris, ScriptTrigger.Birth).killTime = 3f;
			Make.Register("DestroyedTower", debris);

			// The portal: it draws a teleportable into its centre, and out 2 ahead of its link.
			GameObject portal = Make.Prefab("Portal");
			SphereCollider mouth = portal.AddComponent<SphereCollider>();
			mouth.isTrigger = true;
			mouth.radius = 1f;
			Teleporter teleporter = portal.AddComponent<Teleporter>();
			teleporter.entranceAction.targetScale = Vector3.one;
			teleporter.entranceAction.animationSpeed = 4f;
			teleporter.exitAction.targetPosition = new Vector3(0f, 0f, 2f);
			teleporter.exitAction.targetScale = Vector3.one;
			teleporter.exitAction.animationSpeed = 4f;
			CreatePortal portals = PlanetScene.Player.GetComponent<CreatePortal>();
			if (portals != null) portals.portal = teleporter;

			if (sceneName == "Planet 2") Beacon();
		}

		/// <summary>A beacon near the start whose dialog opens when the player walks in; its counter reopens tree 1.</summary>
		static void Beacon()
		{
			GameObject beacon = Placed("DialogBeacon", Tilted(Vector3.right), 0.5f);
			SphereCollider zone = beacon.AddComponent<SphereCollider>();
			zone.isTrigger = true;
			zone.radius = 1.5f;
			Dialog dialog = beacon.AddComponent<Dialog>();
			dialog.trees.Add(Tree("The enemy base lies below. Shut down its generator to drop the shield."));
			dialog.trees.Add(Tree("The beacon calls again: the base still stands."));
			dialog.normalizeTreeIds();
			beacon.AddComponent<DialogTrigger>().triggerTags.Add("Player");
			DialogCounter counter = beacon.AddComponent<DialogCounter>();
			counter.count = 1;
			counter.treeToView = 1;
			beacon.SetActive(true);
		}

		static DialogTree Tree(string text)
		{
			DialogFrame frame = new DialogFrame { id = 0, text = text };
			frame.buttons.Add(new DialogButton { text = "OK", button = DialogButton.Button.A, gotoOnClick = -1 });
			DialogTree tree = new DialogTree();
			tree.frames.Add(frame);
			return tree;
		}

		/// <summary>
		/// An enemy class: it walks the ring under the planet's gravity, attacks what enters its reach,
		/// grows in with a flash on Birth, and on Death pays credits, sets its animator's "Dead" flag
		/// and goes back to the "Enemies" pool.
		/// </summary>
		static GameObject Enemy(string name, AIClass type, float health, float speed, float searchRange, bool melee, float damage)
		{
			GameObject enemy = Make.Prefab(name);
			enemy.tag = "Enemy";
			enemy.layer = LayerMask.NameToLayer("Enemy");
			enemy.AddComponent<Rigidbody>().drag = 1f;
			enemy.AddComponent<SphereCollider>();
			SphereCollider reach = enemy.AddComponent<SphereCollider>();
			reach.isTrigger = true;
			reach.radius = melee ? 1.5f : 5f;
			enemy.AddComponent<GravityBody>();
			enemy.AddComponent<Animator>();
			enemy.AddComponent<AudioSource>().clip = clip;
			Health life = AddHealth(enemy, health);
			enemy.AddComponent<StatusEffect>();
			Make.Obj("Particles", enemy.transform, Vector3.zero, typeof(ParticleSystem));
			EnemyAI brain = enemy.AddComponent<EnemyAI>();
			brain.AIClass = type;
			brain.speed = speed;
			brain.searchRange = searchRange;
			if (melee)
			{
				MeleeAttack attack = enemy.AddComponent<MeleeAttack>();
				attack.Damage = damage;
				attack.attackTimes.Add(0.5f);
				attack.loopTime = 1f;
				attack.range = 1.5f;
			}
			else
			{
				RangedAttack attack = enemy.AddComponent<RangedAttack>();
				attack.Damage = damage;
				attack.attackTimes.Add(0.5f);
				attack.loopTime = 1f;
				// The shot's force is 2 x range: 20 sends the 0.05-mass bullet off at 16 units/s.
				attack.range = 20f;
				attack.projectile = PlanetScene.Bullet;
				attack.firingLocation = Make.Obj("Muzzle", enemy.transform, new Vector3(0f, 0f, 0.8f)).transform;
			}
			Script<AddCredits>(enemy, ScriptTrigger.Death).amount = 5;
			SetAnimatorBooleanScript dead = Script<SetAnimatorBooleanScript>(enemy, ScriptTrigger.Death);
			dead.booleanName = "Dead";
			dead.value = true;
			DespawnPool despawn = Script<DespawnPool>(enemy, ScriptTrigger.Death);
			despawn.pool = "Enemies";
			despawn.delay = 1f;
			ScaleScript grow = Script<ScaleScript>(enemy, ScriptTrigger.Birth);
			grow.targetScale = Vector3.one;
			grow.scaleTime = 0.5f;
			Script<ShootingEffect>(enemy, ScriptTrigger.Birth);

			GameObject bar = new GameObject("HealthBar", typeof(RectTransform));
			bar.transform.SetParent(enemy.transform, false);
			bar.transform.localPosition = new Vector3(0f, 1.2f, 0f);
			bar.AddComponent<Slider>();
			bar.AddComponent<HealthBarUpdate>();
			life.healthbar = bar;
			// Spawned at half size; ScaleScript grows it to full size.
			enemy.transform.localScale = Vector3.one * 0.5f;
			return enemy;
		}

		/// <summary>A weak spot at the enemy's back: hits there count three times.</summary>
		static GameObject Weak(GameObject enemy)
		{
			GameObject spot = Make.Obj("WeakSpot", enemy.transform, Vector3.zero, typeof(SphereCollider), typeof(Weakness));
			spot.transform.localPosition = new Vector3(0f, 0.3f, -0.5f);
			spot.tag = "Weakness";
			spot.layer = enemy.layer;
			SphereCollider shape = spot.GetComponent<SphereCollider>();
			shape.radius = 0.25f;
			Weakness weakness = spot.GetComponent<Weakness>();
			weakness.amplification = 3;
			weakness.collider = shape;
			return enemy;
		}

		/// <summary>A critter from the "Critters" pool; its DespawnPool runs from the start (action Disable) and returns it after 20 s.</summary>
		static GameObject Critter()
		{
			GameObject critter = Make.Prefab("Critter");
			critter.AddComponent<Rigidbody>().drag = 1f;
			critter.AddComponent<SphereCollider>().radius = 0.3f;
			critter.AddComponent<GravityBody>();
			critter.AddComponent<CritterOrientationMaintainer>();
			DespawnPool leave = Script<DespawnPool>(critter, ScriptTrigger.Death, ScriptAction.Disable);
			leave.pool = "Critters";
			leave.delay = 20f;
			return critter;
		}

		/// <summary>A health bar on the HUD for a scene object's Health.</summary>
		static void Bar(string name, GameObject owner)
		{
			GameObject bar = new GameObject(name, typeof(RectTransform));
			bar.transform.SetParent(PlanetScene.Canvas.transform, false);
			bar.AddComponent<Slider>();
			bar.AddComponent<HealthBarUpdate>().parent = owner;
			owner.GetComponent<Health>().healthbar = bar;
		}

		/// <summary>
		/// A scene script on an inactive object or a prefab, so its trigger and action are set before
		/// Awake registers it, as a loaded scene's are.
		/// </summary>
		static T Script<T>(GameObject go, ScriptTrigger trigger, ScriptAction action = ScriptAction.Enable) where T : ScriptBehaviour
		{
			T script = go.AddComponent<T>();
			script.trigger = trigger;
			script.action = action;
			return script;
		}

		static Health AddHealth(GameObject go, float value)
		{
			Health health = go.AddComponent<Health>();
			health.MaxHealth = value;
			health.CurrentHealth = value;
			return health;
		}

		/// <summary>An inactive scene object standing on the surface at up, height above it; activate it once built.</summary>
		static GameObject Placed(string name, Vector3 up, float height)
		{
			GameObject go = Make.Obj(name, null, Surface(up, height));
			go.SetActive(false);
			go.transform.up = up.normalized;
			return go;
		}

		static Vector3 Surface(Vector3 up, float height) { return up.normalized * (PlanetScene.Radius + height); }

		/// <summary>Ring direction i (of eight) on the equator.</summary>
		static Vector3 Around(int i) { return Quaternion.Euler(0f, -45f * i, 0f) * Vector3.right; }

		/// <summary>25 degrees from the top toward side: beside the player's start.</summary>
		static Vector3 Tilted(Vector3 side) { return Quaternion.AngleAxis(25f, Vector3.Cross(Vector3.up, side)) * Vector3.up; }
	}
}
