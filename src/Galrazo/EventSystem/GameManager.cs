/*
 * Scene-wide singleton that owns the managers and drives the ones that run over time. Instance
 * returns the GameManager found in the scene, or creates one on a persistent object, so any caller
 * can reach the managers without setup. Each frame it advances buffs, attacks and input, in that
 * order, with the frame's deltaTime; the other managers act only when called. GameOver and Victory
 * end play by turning off input and the HUD objects, found by name through ObjectManager, and then
 * showing the matching panel.
 */
using UnityEngine;
using Vexe.Runtime.Types;

using Galrazo.EventSystem.Managers;

namespace Galrazo.EventSystem {
	[DefineCategory("Managers")]
	
	public class GameManager : BetterBehaviour
	{
		/// <summary>
		/// The Vexe attributes group the managers under one inspector category and choose which of
		/// them are shown.
		/// </summary>
		[Category("Managers")]
		[Show()]
		[Save()]
		public ObjectManager ObjectManager = new ObjectManager();

		[Save()][Hide()]
		[Category("Managers")]
		public BuffManager BuffManager = new BuffManager();
		
		[Category("Managers")]
		[Save()]
		[Show()]
		public AttackManager AttackManager = new AttackManager();

		[Category("Managers")]
		[Save()]
		[Show()]
		public TowerManager TowerManager = new TowerManager();

		[Save()][Hide()]
		[Category("Managers")]
		public ScriptManager ScriptManager = new ScriptManager();
		
		[Category("Managers")]
		[Save()]
		[Show()]
		public AIManager AIManager = new AIManager();

		[Category("Managers")]
		[ Save()]
		[Show()]
		public ResourceManager ResourceManager = new ResourceManager();

		[Category("Managers")]
		[Save()]
		[Show()]
		public InputManager InputManager = new InputManager();
		
		public void Start () 
		{
			InputManager.Start();
			
			// Objects on the Bullet layer pass through one another.
			UnityEngine.Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"));
		}

		public void Update ()
		{ 
			BuffManager.Update(Time.deltaTime); 
			AttackManager.Update(Time.deltaTime);
			InputManager.Update(Time.deltaTime);
		}

		private static GameManager _instance;

		/// <summary>
		/// Checks only the cached instance, and unlike Instance it never searches for or creates
		/// one.
		/// </summary>
		public static bool isActive { get { return _instance != null; } }

		public static GameManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
					
					if(_instance == null) {
						var go = new GameObject("_gamemanager");
						DontDestroyOnLoad(go);
						_instance = go.AddComponent<GameManager>();
					}
				}
				return _instance;
			}
		}

		public void SwitchScene(string name) {
			// Needs ObjectManager to hold an object named Fader that carries a FadeInOut
			// component.
			ObjectManager.Get("Fader").GetComponent<FadeInOut>().EndScene(name);
		}

  		public void GameOver(){
  			Instance.InputManager.SetActive(false);
  			ObjectManager.Get("PlayerActionBar").SetActive(false);
  			ObjectManager.Get("PlayerHealthBar").SetActive(false);
  			ObjectManager.Get("PlayerCreditBar").SetActive(false);
  			ObjectManager.Get("PlayerAbilityBar").SetActive(false);
  			ObjectManager.Get("GameOver").SetActive(true);
  		}
  		
  		public void Victory(){
  			Instance.InputManager.SetActive(false);
  			ObjectManager.Get("PlayerActionBar").SetActive(false);
  			ObjectManager.Get("PlayerHealthBar").SetActive(false);
  			ObjectManager.Get("PlayerCreditBar").SetActive(false);
  			ObjectManager.Get("PlayerAbilityBar").SetActive(false);
  			ObjectManager.Get("Victory").SetActive(true);
  		}
	}
}
