using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Galrazo.Controllers;
using Galrazo.EventSystem.Towers;
using Galrazo.Utility;
using Make = Galrazo.Example.Build;

namespace Galrazo.Example
{
	/// <summary>
	/// Builds each scene the code loads by name: the menus and the galaxy map here, the four planets
	/// through PlanetScene.
	/// </summary>
	public static class Scenes
	{
		public static void Build(string name)
		{
			switch (name)
			{
				case "Menu": Menu(); break;
				case "Settings": Settings(); break;
				case "GalaxyMap": GalaxyMap(); break;
				case "Tutorial": case "FrogPlanet": case "FungiPlanet": case "Planet 2": PlanetScene.Build(name); break;
				default: Console.WriteLine("no scene named " + name); break;
			}
		}

		/// <summary>A UI object (RectTransform) under parent.</summary>
		static GameObject Ui(string name, Transform parent, params Type[] components)
		{
			var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		static Transform Canvas()
		{
			Make.Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
			return Ui("Canvas", null).transform;
		}

		// The Fader starts black, so the scene fades in.
		static void Fader(Transform canvas)
		{
			Ui("Fader", canvas, typeof(Image), typeof(FadeInOut)).GetComponent<Image>().color = Color.black;
		}

		public static void Menu()
		{
			Transform canvas = Canvas();
			// The panel tilts toward the mouse; each button's onClick calls the script on its object.
			Transform panel = Ui("Menu Panel", canvas, typeof(Image), typeof(TiltWindow)).transform;
			Ui("New Game", panel, typeof(Image), typeof(NewGameScript));
			Ui("Settings", panel, typeof(Image), typeof(SettingsScript));
			Ui("Quit", panel, typeof(Image), typeof(QuittingScript));
			Ui("Log", panel, typeof(Image), typeof(DebugLOG));
			Fader(canvas);
		}

		public static void Settings()
		{
			Transform canvas = Canvas();
			Ui("Back", canvas, typeof(Image), typeof(BackScript));
			Fader(canvas);
		}

		/// <summary>
		/// The camera at (0, 0, -20) looks along +z at the origin, so the Tutorial planet is at the
		/// screen centre (640, 360); FrogPlanet, FungiPlanet and Planet 2 sit 6 units right, 6 left and
		/// 4 up of it.
		/// </summary>
		public static void GalaxyMap()
		{
			// Kept into the planet; its Awake drops one left from an earlier visit.
			TowerConfiguration config = Make.Obj("TowerConfiguration", typeof(TowerConfiguration)).GetComponent<TowerConfiguration>();
			Make.Obj("ResetTime", typeof(ResetTime));
			Transform centre = Make.Obj("Galaxy").transform;

			// One planet per planet scene; a click on it sends the ship there.
			string[] scenes = { "Tutorial", "FrogPlanet", "FungiPlanet", "Planet 2" };
			Vector3[] places = { Vector3.zero, new Vector3(6, 0, 0), new Vector3(-6, 0, 0), new Vector3(0, 4, 0) };
			for (int i = 0; i < scenes.Length; i++)
			{
				GameObject planet = Make.Obj(scenes[i], null, places[i], typeof(Rigidbody), typeof(SphereCollider), typeof(SceneSelect));
				planet.rigidbody.isKinematic = true;
				planet.rigidbody.useGravity = false;
				planet.GetComponent<SphereCollider>().radius = 1f;
				planet.GetComponent<SceneSelect>().Scene = scenes[i];
			}

			// Inactive while wired: MapController's OnEnable looks at its target.
			var cam = new GameObject("Main Camera");
			cam.SetActive(false);
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -20);
			cam.AddComponent<Camera>();
			MapController map = cam.AddComponent<MapController>();
			map.target = centre;
			map.distance = 20f;
			GameObject ship = Make.Obj("Small Ship", cam.transform, new Vector3(0, -3, -15), typeof(ShipApproach));
			PlanetClick click = cam.AddComponent<PlanetClick>();
			click.smallShip = ship;
			click.config = config;
			cam.SetActive(true);

			// The seven chosen-tower buttons; ButtonManager hides them at Start and stacks the chosen ones.
			Transform canvas = Ui("Canvas", null).transform;
			GameObject manager = Ui("SelectionManager", canvas, typeof(ButtonManager));
			ButtonManager buttons = manager.GetComponent<ButtonManager>();
			buttons.SelectionManager = manager;
			buttons.numTowers = 4;
			Func<string, GameObject> button = n => Ui(n, manager.transform, typeof(Image));
			buttons.sniperButton = button("SniperButton");
			buttons.poisonButton = button("PoisonButton");
			buttons.machineButton = button("MachineButton");
			buttons.rocketButton = button("RocketButton");
			buttons.slowButton = button("SlowButton");
			buttons.fearButton = button("FearButton");
			buttons.betrayButton = button("BetrayButton");
			Fader(canvas);
		}
	}
}
