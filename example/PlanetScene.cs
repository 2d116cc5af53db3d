/*
 * Builds a planet scene in code. Core runs first and creates the GameManager, planet, player,
 * camera, HUD and the tower and bullet prefabs, keeping the shared ones in static fields.
 * PlanetWorld.Build then adds the world and reads Player, Bullet and Canvas from those fields, so
 * it must come after Core. Objects are registered in the GameManager's ObjectManager under string
 * keys that later steps look up, such as the HUD bars hidden by Tutorial and "Ship" and "Sun".
 * Dialog content is put together with Tree, Frame and Button, which number trees and frames by
 * their position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Galrazo.Controllers;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.EventSystem.Managers;
using Galrazo.EventSystem.Scripting;
using Galrazo.EventSystem.Scripting.Scripts;
using Galrazo.EventSystem.Towers;
using Galrazo.Physics;
using Galrazo.Utility;

namespace Galrazo.Example
{
	/// <summary>
	/// The four planet scenes (Tutorial, FrogPlanet, FungiPlanet, "Planet 2"): the planet core built here,
	/// the world (enemies, mission, ship, scenery) by PlanetWorld, then each planet's own scripts.
	/// </summary>
	public static class PlanetScene
	{
		/// <summary>
		/// The planet's surface radius in world units. The collider scale, atmosphere, player start
		/// height and PlanetWorld's placements all derive from it.
		/// </summary>
		public const float Radius = 10f;

		/// <summary>Set before PlanetWorld.Build runs; Canvas is the HUD root.</summary>
		public static GameObject Player, Planet, Bullet, Camera, Canvas;

		/// <summary>
		/// The order is fixed: Core, then the shared world, then per-planet extras, then the sun
		/// lookup, which needs the "Sun" key PlanetWorld registers.
		/// </summary>
		public static void Build(string name)
		{
			GameManager gm = Core();
			// Needs Player, Bullet and Canvas, which Core and Hud have just set.
			PlanetWorld.Build(name);
			// A name outside these four still gets the core and the world, but no per-planet
			// setup.
			switch (name)
			{
				case "Tutorial": Tutorial(gm); break;
				case "FrogPlanet": FrogPlanet(); break;
				case "FungiPlanet": FungiPlanet(); break;
				// Planet 2 only gets its pause menu here; PlanetWorld adds its beacon when it sees
				// the same name.
				case "Planet 2": Example.Build.Obj("PauseMenu", typeof(PausePlanet2)); break;
			}
			// The atmosphere lights from the sun the world part registers.
			Planet.GetComponent<Atmosphere>().sun = gm.ObjectManager.objectMap.ContainsKey("Sun")
				? gm.ObjectManager.Get("Sun").transform : Planet.transform;
		}

		/// <summary>
		/// Returns the GameManager so Build can pass it to Tutorial and use it for the sun lookup.
		/// </summary>
		static GameManager Core()
		{
			// The GameManager first, so that Build.Register and the scripts' Awake find it.
			GameManager gm = Example.Build.Obj("GameManager", typeof(GameManager), typeof(ResetTime)).GetComponent<GameManager>();
			// Sets the player's starting credits.
			gm.ResourceManager.Credits = 1000;

			// The planet: terrain, gravity and atmosphere.
			Planet = Register("Planet", Example.Build.Obj("Planet", null, Vector3.zero,
				typeof(MeshRenderer), typeof(SphereCollider), typeof(GravityAttractor), typeof(Atmosphere)));
			Planet.tag = "Terrain";
			Planet.layer = LayerMask.NameToLayer("Terrain");
			// A unit sphere scaled to the planet's size, as PlayerController's inside-the-planet check expects.
			Planet.GetComponent<SphereCollider>().radius = 0.5f;
			// Scale is 2 × 10 = 20, so the 0.5 collider radius becomes a 10-unit surface, the same
			// as groundRadius below.
			Planet.transform.localScale = Vector3.one * 2 * Radius;
			Planet.GetComponent<GravityAttractor>().gravity = -10f;
			Planet.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Aubergine/Object/Scattering/SkyFromSpace")) { name = "Atmosphere" };
			Atmosphere atmosphere = Planet.GetComponent<Atmosphere>();
			atmosphere.groundRadius = Radius;
			// The atmosphere shell sits 2.5% above the ground: 10 × 1.025 = 10.25.
			atmosphere.atmosphereRadius = Radius * 1.025f;

			// The player above the surface; the capsule's foot is 0.6 below the pivot, so the landing
			// sphere cast (radius 0.5, 0.2 long) reaches the ground.
			Player = Register("Player", Example.Build.Obj("Player", null, new Vector3(0, Radius + 1, 0),
				typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animation), typeof(AudioSource), typeof(GravityBody),
				typeof(Health), typeof(StatusEffect), typeof(PlayerAnimationController), typeof(PlayerController),
				typeof(PlayerKnockback), typeof(HealTurret), typeof(CreatePortal), typeof(RefundTurret), typeof(ExitLevelScript),
				typeof(Teleportable)));
			// "Player" is the tag that the ship's and the beacon's DialogTriggers list.
			Player.tag = "Player";
			Player.GetComponent<CapsuleCollider>().center = new Vector3(0, 0.4f, 0);
			// Drag holds the run speed that the air adds each step to 7 units/s, below this small
			// planet's orbit speed (about 10), so a jump with forward held comes down again.
			Player.GetComponent<Rigidbody>().drag = 1f;
			// A looping run sound; Clip makes a one-second clip.
			Player.GetComponent<AudioSource>().clip = Clip("run");
			Player.GetComponent<AudioSource>().loop = true;
			Health health = Player.GetComponent<Health>();
			// Health starts full at 100.
			health.MaxHealth = 100;
			health.CurrentHealth = 100;
			ExitLevelScript exit = Player.GetComponent<ExitLevelScript>();
			// ExitLevelScript is set to be enabled when the player dies.
			exit.trigger = ScriptTrigger.Death;
			exit.action = ScriptAction.Enable;
			// Build.Obj sets world position, so local offsets go through TransformPoint. With the
			// player at (0, 11, 0), unrotated, this gives (0, 11.4, 0), the capsule's centre.
			Example.Build.Obj("Root_JNT", Player.transform, Player.transform.TransformPoint(new Vector3(0, 0.4f, 0)), typeof(SkinnedMeshRenderer));
			Example.Build.Obj("StatusParticles", Player.transform, Player.transform.position, typeof(ParticleSystem));
			// This works out to (0, 10.4, 3): foot level, 3 units ahead, which matches
			// builder.distance below.
			TowerBuilder builder = Example.Build.Obj("TowerBuilder", Player.transform, Player.transform.TransformPoint(new Vector3(0, -0.6f, 3)),
				typeof(AudioSource), typeof(TowerBuilder)).GetComponent<TowerBuilder>();
			builder.distance = 3;
			builder.GetComponent<AudioSource>().clip = Clip("build");
			// PlayerController gets the builder directly rather than through a lookup.
			Player.GetComponent<PlayerController>().builder = builder;

			// The camera behind the player, with the two image effects.
			Camera = Register("Camera", Example.Build.Obj("Camera", null, new Vector3(0, Radius + 4, -7),
				typeof(UnityEngine.Camera), typeof(CameraController), typeof(ColorCorrectionEffect), typeof(EdgeDetectEffect)));
			// Tagged MainCamera so Camera.main finds this camera.
			Camera.tag = "MainCamera";
			// Points at the player from the first frame.
			Camera.transform.LookAt(Player.transform);
			CameraController cameraController = Camera.GetComponent<CameraController>();
			// Starts in third person; Tutorial switches this to MENU afterwards.
			cameraController.view = CameraView.THIRD_PERSON;
			cameraController.target = Player;
			ColorCorrectionEffect ramp = Camera.GetComponent<ColorCorrectionEffect>();
			ramp.shader = Shader.Find("Hidden/Color Correction Effect");
			// A 256 × 1 ramp texture created empty and given a name.
			ramp.textureRamp = new Texture2D(256, 1) { name = "ColorRamp" };
			EdgeDetectEffect edges = Camera.GetComponent<EdgeDetectEffect>();
			edges.shader = Shader.Find("Hidden/Edge Detect X");
			edges.threshold = 0.2f;

			// Hud sets Canvas, which PlanetWorld's Bar parents its health bars under.
			Hud();
			Register("BoostAudio", Example.Build.Obj("BoostAudio", typeof(AudioSource))).GetComponent<AudioSource>().clip = Clip("boost");

			// TowerManager's bases and turrets, and the bullet they fire.
			Bullet = BulletPrefab();
			// One marker prefab is shared by every turret's Trajectory.
			GameObject marker = Example.Build.Prefab("TargetMarker", typeof(MeshRenderer));
			TowerManager towers = gm.TowerManager;
			// Seven tower types get a base and a turret each, both built from the same type
			// string.
			towers.SniperBase = BasePrefab(TowerLibrary.Sniper);
			towers.SniperTurret = TurretPrefab(TowerLibrary.Sniper, marker);
			towers.RocketBase = BasePrefab(TowerLibrary.Rocket);
			towers.RocketTurret = TurretPrefab(TowerLibrary.Rocket, marker);
			towers.MachineBase = BasePrefab(TowerLibrary.MachineGun);
			towers.MachineTurret = TurretPrefab(TowerLibrary.MachineGun, marker);
			towers.PoisonBase = BasePrefab(TowerLibrary.Poison);
			towers.PoisonTurret = TurretPrefab(TowerLibrary.Poison, marker);
			towers.FearBase = BasePrefab(TowerLibrary.Fear);
			towers.FearTurret = TurretPrefab(TowerLibrary.Fear, marker);
			towers.BetrayalBase = BasePrefab(TowerLibrary.Betrayal);
			towers.BetrayalTurret = TurretPrefab(TowerLibrary.Betrayal, marker);
			towers.SlowBase = BasePrefab(TowerLibrary.Slow);
			towers.SlowTurret = TurretPrefab(TowerLibrary.Slow, marker);
			return gm;
		}

		/// <summary>
		/// Builds the HUD under Canvas. Most pieces are registered by key so other code can find
		/// them and toggle them.
		/// </summary>
		static void Hud()
		{
			// The HUD: GUI holds the bars that GameOver, Victory and the map view hide.
			Canvas = Example.Build.Obj("Canvas");
			GameObject gui = Register("GUI", Ui("GUI", Canvas, typeof(GUIController)));
			GameObject abilities = Register("PlayerAbilityBar", Ui("PlayerAbilityBar", gui, typeof(Image)));
			// Four ability icons go under the ability bar.
			foreach (string icon in new[] { "Down", "Left", "Right", "Up" })
				Ui(icon, abilities, typeof(Image));
			gui.GetComponent<GUIController>().abilitiesBar = abilities;

			GameObject actionBar = Register("PlayerActionBar", Ui("PlayerActionBar", gui, typeof(Image)));
			// Creates children Button1 to Button4.
			for (int i = 1; i <= 4; i++)
				Ui("Button" + i, actionBar, typeof(Image));
			// Gets one sprite per tower type plus None.
			PlayerActionBarImageSetter icons = actionBar.AddComponent<PlayerActionBarImageSetter>();
			icons.MachineGun = Icon(TowerLibrary.MachineGun);
			icons.Rocket = Icon(TowerLibrary.Rocket);
			icons.Sniper = Icon(TowerLibrary.Sniper);
			icons.Fear = Icon(TowerLibrary.Fear);
			icons.Poison = Icon(TowerLibrary.Poison);
			icons.Slow = Icon(TowerLibrary.Slow);
			icons.Betrayal = Icon(TowerLibrary.Betrayal);
			icons.None = Icon(TowerLibrary.None);

			GameObject creditBar = Register("PlayerCreditBar", Ui("PlayerCreditBar", gui, typeof(Image)));
			// The credit bar holds two text fields, each updated by its own script.
			Ui("Credits", creditBar, typeof(Text), typeof(CreditBarUpdate));
			Ui("Resources", creditBar, typeof(Text), typeof(ResourceBarUpdate));
			GameObject healthBar = Register("PlayerHealthBar", Ui("PlayerHealthBar", gui, typeof(PlayerHealthBarUpdate)));
			Ui("Slider", healthBar, typeof(Slider));

			// Each assignment inside a call yields the new button, so each lock is created as a
			// child of its button. There are five pairs, including Mining, which has no tower
			// prefab here.
			ButtonPanelManager panel = Ui("ButtonPanel", gui, typeof(ButtonPanelManager)).GetComponent<ButtonPanelManager>();
			panel.SniperLock = Ui("SniperLock", panel.SniperButton = Ui("SniperButton", panel.gameObject, typeof(Image)), typeof(Image));
			panel.RocketLock = Ui("RocketLock", panel.RocketButton = Ui("RocketButton", panel.gameObject, typeof(Image)), typeof(Image));
			panel.MachineLock = Ui("MachineLock", panel.MachineButton = Ui("MachineButton", panel.gameObject, typeof(Image)), typeof(Image));
			panel.PoisonLock = Ui("PoisonLock", panel.PoisonButton = Ui("PoisonButton", panel.gameObject, typeof(Image)), typeof(Image));
			panel.MiningLock = Ui("MiningLock", panel.MiningButton = Ui("MiningButton", panel.gameObject, typeof(Image)), typeof(Image));

			// The reload bar starts hidden. Its slider gets its own key so it can be reached
			// without searching the hierarchy.
			GameObject reloadBar = Register("TurretReloadBar", Ui("TurretReloadBar", gui, typeof(Image)));
			Register("TurretReloadSlider", Ui("TurretReloadSlider", reloadBar, typeof(Slider)));
			reloadBar.SetActive(false);

			// Sits under Canvas, not GUI, so switching GUI off leaves the dialog viewer's state
			// alone.
			DialogViewer viewer = Register("Dialog", Ui("DialogViewer", Canvas, typeof(DialogViewer))).GetComponent<DialogViewer>();
			viewer.dialogPanel = Ui("DialogPanel", viewer.gameObject, typeof(Image), typeof(PanelEase));
			viewer.image = Ui("Image", viewer.dialogPanel, typeof(RawImage)).GetComponent<RawImage>();
			// Both text boxes are TextScroll with the same characterDelay.
			viewer.textBox = Ui("Text", viewer.dialogPanel, typeof(Text), typeof(TextScroll)).GetComponent<TextScroll>();
			viewer.textBox.characterDelay = 0.05f;
			viewer.button = Ui("Button", viewer.dialogPanel, typeof(Text)).GetComponent<Text>();
			viewer.interactPanel = Ui("InteractPanel", viewer.gameObject, typeof(Image), typeof(PanelEase));
			viewer.interactImage = Ui("Image", viewer.interactPanel, typeof(RawImage)).GetComponent<RawImage>();
			viewer.interactText = Ui("Text", viewer.interactPanel, typeof(Text), typeof(TextScroll)).GetComponent<TextScroll>();
			viewer.interactText.characterDelay = 0.05f;

			// The end screens are registered, then deactivated until shown.
			foreach (string screen in new[] { "GameOver", "Victory" })
			{
				GameObject end = Register(screen, Ui(screen, Canvas, typeof(Image)));
				Ui("Text", end, typeof(Text)).GetComponent<Text>().text = screen == "GameOver" ? "Game Over" : "Victory!";
				end.SetActive(false);
			}

			// Last, so it covers the rest while the scene fades in from black.
			Register("Fader", Ui("Fader", Canvas, typeof(Image), typeof(FadeInOut))).GetComponent<Image>().color = Color.black;
		}

		/// <summary>
		/// A prefab, so it gets no messages until instantiated; the turrets and ranged enemies fire
		/// copies of it.
		/// </summary>
		static GameObject BulletPrefab()
		{
			// Its collision enables the explosion and the return to the "Bullets" pool.
			GameObject bullet = Example.Build.Prefab("Bullet", typeof(MeshRenderer), typeof(Rigidbody), typeof(SphereCollider),
				typeof(GravityBody), typeof(AudioSource), typeof(ProjectileAttack), typeof(Knockback), typeof(AOEStatus),
				typeof(DespawnPool), typeof(ExplosionScript));
			bullet.tag = "Bullet";
			bullet.layer = LayerMask.NameToLayer("Bullet");
			// 0.4 units across, with a 0.05 mass.
			bullet.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			bullet.GetComponent<Rigidbody>().mass = 0.05f;
			bullet.GetComponent<AudioSource>().clip = Clip("explosion");
			DespawnPool despawn = bullet.GetComponent<DespawnPool>();
			despawn.trigger = ScriptTrigger.Collision;
			despawn.action = ScriptAction.Enable;
			// On collision it goes back to the "Bullets" pool one second later.
			despawn.pool = "Bullets";
			despawn.delay = 1f;
			ExplosionScript explosion = bullet.GetComponent<ExplosionScript>();
			explosion.trigger = ScriptTrigger.Collision;
			explosion.action = ScriptAction.Enable;
			Example.Build.Obj("CFX_SmokeTrail", bullet.transform, Vector3.zero, typeof(ParticleSystem));
			// Five effect children start inactive; only the smoke trail is active from the start.
			foreach (string effect in new[] { "CFX_Explosion", "CFX_SmokeExplosionAlt", "CFX2_PoisonCloud", "CFX2_EnemyDeathGhost", "CFX3_Hit_Electric_A_Air" })
				Example.Build.Obj(effect, bullet.transform, Vector3.zero, typeof(ParticleSystem)).SetActive(false);
			return bullet;
		}

		/// <summary>
		/// The name comes from Capital: a type "rocket" gives "RocketBase".
		/// </summary>
		static GameObject BasePrefab(string type)
		{
			// Falls onto the planet and freezes there; its Death (or a refund) enables the destruction.
			GameObject towerBase = Example.Build.Prefab(Capital(type) + "Base", typeof(Rigidbody), typeof(BoxCollider),
				typeof(GravityBody), typeof(Health), typeof(TowerBase), typeof(TowerDestroyScript));
			towerBase.tag = "TowerBase";
			// High drag slows its fall onto the planet.
			towerBase.GetComponent<Rigidbody>().drag = 10;
			TowerBase stats = towerBase.GetComponent<TowerBase>();
			// Stats come from the type string, as the turret's do.
			stats.SetStats(type);
			stats.turretHook = Example.Build.Obj("TurretHook", towerBase.transform, new Vector3(0, 1, 0));
			Health health = towerBase.GetComponent<Health>();
			health.MaxHealth = 100;
			health.CurrentHealth = 100;
			// A health bar child, handed to Health as its healthbar.
			health.healthbar = Example.Build.Obj("HealthBar", towerBase.transform, new Vector3(0, 2.5f, 0), typeof(Slider), typeof(HealthBarUpdate));
			TowerDestroyScript destroy = towerBase.GetComponent<TowerDestroyScript>();
			// TowerDestroyScript is enabled on the base's death.
			destroy.trigger = ScriptTrigger.Death;
			destroy.action = ScriptAction.Enable;
			return towerBase;
		}

		/// <summary>
		/// The turret prefab for a type; its name comes from Capital, like the base's.
		/// </summary>
		static GameObject TurretPrefab(string type, GameObject marker)
		{
			// Fires by itself, or by hand while mounted (camera on its CameraHook).
			GameObject turret = Example.Build.Prefab(Capital(type) + "Turret", typeof(BoxCollider), typeof(AudioSource),
				typeof(LineRenderer), typeof(TowerTurret), typeof(ReloadController), typeof(AutoTurretControl),
				typeof(ManualTurretControl), typeof(Trajectory));
			turret.tag = "TowerTurret";
			turret.GetComponent<TowerTurret>().SetStats(type);
			turret.GetComponent<AudioSource>().clip = Clip("shoot");
			AutoTurretControl control = turret.GetComponent<AutoTurretControl>();
			// Copies the current Bullet, so BulletPrefab must have run first.
			control.bullet = Bullet;
			// Shots start 1.2 units in front of the turret.
			control.bulletSpawn = Example.Build.Obj("BulletSpawn", turret.transform, new Vector3(0, 0, 1.2f));
			Example.Build.Obj("CameraHook", turret.transform, new Vector3(0, 0.5f, 0));
			turret.GetComponent<Trajectory>().targetingObject = marker;
			return turret;
		}

		/// <summary>
		/// Tutorial setup. It reads bars by the keys Hud registered and the ship by the key
		/// PlanetWorld registered.
		/// </summary>
		static void Tutorial(GameManager gm)
		{
			// Starts in the menu view with input, building and the HUD bars off; Enter (pad A) begins it.
			gm.InputManager.isTutorial = true;
			// Overrides the THIRD_PERSON view Core set.
			Camera.GetComponent<CameraController>().view = CameraView.MENU;
			foreach (string bar in new[] { "PlayerActionBar", "PlayerCreditBar", "PlayerHealthBar" })
				gm.ObjectManager.Get(bar).SetActive(false);
			// The sun prefab sits 60 units out along +z.
			Example.Build.Obj("SunPrefab - Mobile", null, new Vector3(0, 0, 60), typeof(FX_Planet_Orbit));
			Example.Build.Obj("PauseMenu", typeof(PauseTutorial));

			GameObject tutorialObject = Example.Build.Obj("Tutorial", typeof(Dialog), typeof(global::Tutorial), typeof(TutorialScript));
			global::Tutorial tutorial = tutorialObject.GetComponent<global::Tutorial>();
			TutorialScript script = tutorialObject.GetComponent<TutorialScript>();
			Dialog dialog = tutorialObject.GetComponent<Dialog>();
			// Input is turned off while this dialog shows.
			dialog.disableInput = true;
			// This becomes tree 0, with frames 0, 1 and 2. Each "Next" goes to the following frame
			// index and calls a named method on TutorialScript; the last button calls
			// TriggerTimers.
			Tree(dialog,
				Frame("Welcome, commander. Our ship came down here: keep it safe while it repairs.", Button("Next", 1, script, "AddCredit")),
				Frame("Credits buy towers: 1-4 (A/B/X/Y) show one, Fire1 places it, X cancels.", Button("Next", 2, script, "AddTowers")),
				Frame("Enemies are on their way. Good luck!", Button("OK", -1, tutorial, "TriggerTimers")));
			// This becomes tree 1, because Tree takes its id from the current count.
			Tree(dialog,
				Frame("When you are ready, walk back to the ship to take off.", Button("OK", -1, tutorial, "EnableTakeoff")));

			// A start screen whose ButtonControllerClick is given the tutorial component.
			GameObject menu = Ui("Menu", Canvas, typeof(Image), typeof(ButtonControllerClick));
			Ui("Text", menu, typeof(Text)).GetComponent<Text>().text = "Press Enter to begin";
			menu.GetComponent<ButtonControllerClick>().tut = tutorial;

			// The ship's dialog: a trigger round the world's ship; Tutorial.EnableTakeoff reopens it on its takeoff tree.
			GameObject worldShip = gm.ObjectManager.objectMap.ContainsKey("Ship") ? gm.ObjectManager.Get("Ship") : null;
			// Parented to the world ship at its position. Without it, the ship goes at
			// normalize(0, 1, −1) × 11 ≈ (0, 7.78, −7.78).
			GameObject ship = worldShip != null
				? Example.Build.Obj("Smaller Ship", worldShip.transform, worldShip.transform.position, typeof(Dialog), typeof(DialogTrigger))
				: Example.Build.Obj("Smaller Ship", null, new Vector3(0, 1, -1).normalized * (Radius + 1), typeof(Dialog), typeof(DialogTrigger));
			Dialog shipDialog = ship.GetComponent<Dialog>();
			shipDialog.disableInput = true;
			// With no world ship this is null, and the Take off button holds no script.
			TakeOff takeOff = worldShip != null ? worldShip.GetComponent<TakeOff>() : null;
			// Tree 0 says the ship can't fly; tree 1 offers takeoff.
			Tree(shipDialog, Frame("The ship is still too damaged to fly. Defend it!", Button("OK", -1)));
			Tree(shipDialog, Frame("Repairs are done. Take off?", Button("Take off", -1, takeOff, "Takeoff")));
			ship.GetComponent<DialogTrigger>().triggerTags.Add("Player");
			// A 2.5-unit trigger sphere; DialogTrigger only counts objects tagged "Player".
			SphereCollider area = ship.AddComponent<SphereCollider>();
			area.isTrigger = true;
			area.radius = 2.5f;
		}

		static void FrogPlanet()
		{
			// The greeting opens two seconds in; input stays on while it shows.
			GameObject level = Example.Build.Obj("FrogPlanetLevel", typeof(Dialog), typeof(FrogPlanetLevel));
			// Tree 0 has two frames: "Next" goes to frame 1, an Interact frame; "OK" carries −1.
			Tree(level.GetComponent<Dialog>(),
				Frame("Ribbit! Welcome to the Frog Planet, commander.", Button("Next", 1)),
				Frame(DialogFrame.Type.Interact, "Press A to start the defence.", Button("OK", -1)));
			Example.Build.Obj("PauseMenu", typeof(PauseFrogPlanet));
		}

		static void FungiPlanet()
		{
			// Two particle systems sit at the FungusEvents origin, one for spores and one for
			// blood.
			FungusEvents fungus = Example.Build.Obj("FungusEvents", typeof(FungusEvents)).GetComponent<FungusEvents>();
			fungus.fungusSpore = Example.Build.Obj("FungusSpore", fungus.transform, Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			fungus.fungusBlood = Example.Build.Obj("FungusBlood", fungus.transform, Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			Example.Build.Obj("PauseMenu", typeof(PauseFungiPlanet));
		}

		static GameObject Register(string key, GameObject go) { return Example.Build.Register(key, go); }

		/// <summary>
		/// Creates a plain object at world zero with no RectTransform, unlike Scenes.Ui. parent
		/// must not be null, since its transform is read.
		/// </summary>
		static GameObject Ui(string name, GameObject parent, params Type[] components)
		{
			return Example.Build.Obj(name, parent.transform, Vector3.zero, components);
		}

		/// <summary>
		/// type must not be empty. The first character is upper-cased: "sniper" becomes "Sniper".
		/// </summary>
		static string Capital(string type) { return char.ToUpper(type[0]) + type.Substring(1); }

		/// <summary>
		/// A sprite with only a name, matching the type string.
		/// </summary>
		static Sprite Icon(string type) { return new Sprite { name = type }; }

		/// <summary>
		/// One second of mono audio: 44100 samples at 44100 Hz, not streamed.
		/// </summary>
		static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

		/// <summary>
		/// The tree id is the dialog's tree count before adding, so 0, 1 and so on. Frame ids are
		/// array positions, which is what gotoOnClick values refer to.
		/// </summary>
		static void Tree(Dialog dialog, params DialogFrame[] frames)
		{
			DialogTree tree = new DialogTree { id = dialog.trees.Count };
			for (int i = 0; i < frames.Length; i++)
			{
				frames[i].id = i;
				tree.frames.Add(frames[i]);
			}
			dialog.trees.Add(tree);
		}

		/// <summary>
		/// Defaults the frame type to Dialog.
		/// </summary>
		static DialogFrame Frame(string text, params DialogButton[] buttons) { return Frame(DialogFrame.Type.Dialog, text, buttons); }

		static DialogFrame Frame(DialogFrame.Type type, string text, params DialogButton[] buttons)
		{
			DialogFrame frame = new DialogFrame { type = type, text = text };
			frame.buttons.AddRange(buttons);
			return frame;
		}

		/// <summary>
		/// Defaults to no script, an empty function name and the A button.
		/// </summary>
		static DialogButton Button(string text, int gotoOnClick, MonoBehaviour script = null, string function = "",
			DialogButton.Button button = DialogButton.Button.A)
		{
			return new DialogButton { text = text, gotoOnClick = gotoOnClick, script = script, functionOnClick = function, button = button };
		}
	}
}
