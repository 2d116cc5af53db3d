/*
 * Tracks which tower buttons the player has picked, up to numTowers of them, and stacks them in
 * four vertical slots named a, b, x and y. An Add method shows its button, registers the tower
 * with the tower configuration, and passes the string that call returns to SetButton as the slot
 * name, which moves the button to that slot's height. A Remove method deregisters the tower, and
 * the returned slot name tells RemoveButton which slot to close up. currentNum counts the picks,
 * and Start must find the configuration before any Add or Remove call.
 */
using UnityEngine;
using UnityEngine.UI;
using Galrazo.EventSystem.Towers;

public class ButtonManager : MonoBehaviour {
		/// <summary>
		/// Slot heights for anchoredPosition.y: a is highest at 230, then b, x and y, each 70 lower
		/// (230, 160, 90, 20).
		/// </summary>
		private const int aPosition = 230;
		private const int bPosition = 160;
		private const int xPosition = 90;
		private const int yPosition = 20;
		public GameObject SelectionManager;
		/// <summary>
		/// Each slot holds the RectTransform of the button in it, and is null once RemoveButton has
		/// emptied it.
		/// </summary>
		private RectTransform aButton;
		private RectTransform bButton;
		private RectTransform xButton;
		private RectTransform yButton;
		public GameObject sniperButton;
		public GameObject poisonButton;
		public GameObject machineButton;
		public GameObject rocketButton;
		public GameObject slowButton;
		public GameObject fearButton;
		public GameObject betrayButton;
		public int numTowers;
		/// <summary>
		/// currentNum counts the buttons picked so far and is checked against numTowers before any
		/// Add goes ahead.
		/// </summary>
		private int currentNum;

		private TowerConfiguration config;

		// Use this for initialization
		void Start () {
				// Every Add and Remove method calls config, so an object named
				// "TowerConfiguration" with this component must be in the scene.
				config = GameObject.Find("TowerConfiguration").GetComponent<TowerConfiguration>();
				// All seven buttons start hidden, so each Add method can use activeSelf to tell
				// whether its tower is already picked.
				sniperButton.SetActive(false);
				poisonButton.SetActive(false);
				machineButton.SetActive(false);
				rocketButton.SetActive(false);
				slowButton.SetActive(false);
				fearButton.SetActive(false);
				betrayButton.SetActive(false);
				
				currentNum = 0;
		}
	
		// Update is called once per frame
		void Update () {

		}

		/// <summary>
		/// Changes only the y of the anchored position, keeping x. Any pos other than "a", "b", "x"
		/// or "y" does nothing, and the button already in the slot is overwritten without being
		/// moved.
		/// </summary>
		public void SetButton(string pos, GameObject button) {
				if (pos == "a") {
						aButton = button.GetComponent<RectTransform>();
						aButton.anchoredPosition = new Vector2(aButton.anchoredPosition.x, aPosition);
				} else if (pos == "b") {
						bButton = button.GetComponent<RectTransform>();
						bButton.anchoredPosition = new Vector2(bButton.anchoredPosition.x, bPosition);
				} else if (pos == "x") {
						xButton = button.GetComponent<RectTransform>();
						xButton.anchoredPosition = new Vector2(xButton.anchoredPosition.x, xPosition);
				} else if (pos == "y") {
						yButton = button.GetComponent<RectTransform>();
						yButton.anchoredPosition = new Vector2(yButton.anchoredPosition.x, yPosition);
				}
		}

		/// <summary>
		/// Closes the gap at pos by moving each later slot up one and setting it to its new height,
		/// then empties y. For example, with buttons in a, b and x, removing "a" moves b to 230 and
		/// x to 160, and x takes y's null. Any other pos changes nothing.
		/// </summary>
		public void RemoveButton(string pos) {
				if (pos == "a") {
						aButton = bButton;
						// The null checks are needed because trailing slots may be empty when
						// fewer than four buttons are picked.
						if (aButton != null) {
								aButton.anchoredPosition = new Vector2(aButton.anchoredPosition.x, aPosition);
						}
						bButton = xButton;
						if (bButton != null) {
								bButton.anchoredPosition = new Vector2(bButton.anchoredPosition.x, bPosition);
						}
						xButton = yButton;
						if (xButton != null) {
								xButton.anchoredPosition = new Vector2(xButton.anchoredPosition.x, xPosition);
						}
						yButton = null;
				} else if (pos == "b") {
						bButton = xButton;
						if (bButton != null) {
								bButton.anchoredPosition = new Vector2(bButton.anchoredPosition.x, bPosition);
						}
						xButton = yButton;
						if (xButton != null) {
								xButton.anchoredPosition = new Vector2(xButton.anchoredPosition.x, xPosition);
						}
						yButton = null;
				} else if (pos == "x") {
						xButton = yButton;
						if (xButton != null) {
								xButton.anchoredPosition = new Vector2(xButton.anchoredPosition.x, xPosition);
						}
						yButton = null;
				} else if (pos == "y") {
						yButton = null;
				}
		}

		public void AddSniperToSelected() {
				// Nothing happens once the cap is reached or the sniper is already shown. With
				// numTowers 4 and currentNum 4, the call is a no-op.
				if (currentNum < numTowers && !sniperButton.activeSelf) {
						sniperButton.SetActive(true);
						// The button is placed in whatever slot name registerTower returns for
						// "sniper".
						SetButton(config.registerTower("sniper"), sniperButton);
						currentNum++;
				}
		}

		public void AddRocketToSelected() {
				if (currentNum < numTowers && !rocketButton.activeSelf) {
						rocketButton.SetActive(true);
						SetButton(config.registerTower("rocket"), rocketButton);
						currentNum++;
				}
		}

		public void AddMachineGunToSelected() {
				if (currentNum < numTowers && !machineButton.activeSelf) {
						machineButton.SetActive(true);
						SetButton(config.registerTower("machine"), machineButton);
						currentNum++;
				}
		}

		public void AddPoisonToSelected() {
				if (currentNum < numTowers && !poisonButton.activeSelf) {
						poisonButton.SetActive(true);
						SetButton(config.registerTower("poison"), poisonButton);
						currentNum++;
				}
		}

		public void AddSlowToSelected() {
				if (currentNum < numTowers && !slowButton.activeSelf) {
						slowButton.SetActive(true);
						SetButton(config.registerTower("slow"), slowButton);
						currentNum++;
				}
		}

		public void AddFearToSelected() {
				if (currentNum < numTowers && !fearButton.activeSelf) {
						fearButton.SetActive(true);
						SetButton(config.registerTower("fear"), fearButton);
						currentNum++;
				}
		}

		public void AddBetrayalToSelected() {
				if (currentNum < numTowers && !betrayButton.activeSelf) {
						betrayButton.SetActive(true);
						SetButton(config.registerTower("betrayal"), betrayButton);
						currentNum++;
				}
		}

		public void RemoveSniperFromSelected() {
				// The string deregisterTower returns picks the slot to close, and then the button
				// is hidden and the count drops by one.
				RemoveButton(config.deregisterTower("sniper"));
				sniperButton.SetActive(false);
				currentNum--;
		}

		public void RemoveRocketFromSelected() {
				RemoveButton(config.deregisterTower("rocket"));
				rocketButton.SetActive(false);
				currentNum--;
		}

		public void RemoveMachineGunFromSelected() {
				RemoveButton(config.deregisterTower("machine"));
				machineButton.SetActive(false);
				currentNum--;
		}

		public void RemovePoisonFromSelected() {
				RemoveButton(config.deregisterTower("poison"));
				poisonButton.SetActive(false);
				currentNum--;
		}

		public void RemoveSlowFromSelected() {
				RemoveButton(config.deregisterTower("slow"));
				slowButton.SetActive(false);
				currentNum--;
		}

		public void RemoveFearFromSelected() {
				RemoveButton(config.deregisterTower("fear"));
				fearButton.SetActive(false);
				currentNum--;
		}

		public void RemoveBetrayalFromSelected() {
				RemoveButton(config.deregisterTower("betrayal"));
				betrayButton.SetActive(false);
				currentNum--;
		}
}
