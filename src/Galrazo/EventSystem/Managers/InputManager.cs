/*
 * Reads keyboard, mouse and Xbox controller input each frame and turns it into player, camera,
 * building and ability commands. Start fetches the player, camera, animation and GUI objects from
 * the ObjectManager and picks a tower configuration. Update then polls input behind two gates:
 * enabled for the whole manager, and canInput, which SetActive sets. Other code toggles building
 * with CanBuild(bool) and reads TowerConfig. Start must run before Update, because Update uses the
 * fetched controllers and configuration without checking them.
 */
using UnityEngine;
using Galrazo.EventSystem.Towers;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.Controllers;
using Vexe.Runtime.Types;

namespace Galrazo.EventSystem.Managers{
    using Galrazo.EventSystem.Towers;
    using Galrazo.EventSystem.Combat.Attacks;
    using Galrazo.Controllers;

    [System.Serializable]
    public class InputManager : Manager {
		

        /// <summary>
        /// When false, Start and Update return at once and nothing is polled.
        /// </summary>
        public bool enabled = true;
        public bool showMouse = true;

        [Save]
        public bool isTutorial = false;
        /// <summary>
        /// Gates tower selection, cancelling and spawning; other code sets it through
        /// CanBuild(bool).
        /// </summary>
        private bool canBuild = true;
        /// <summary>
        /// When false, Update still applies the cursor setting but reads no input.
        /// </summary>
        private bool canInput = true;

        /// <summary>
        /// Edge detector for the analog left trigger, so one pull uses the ability once; it is set
        /// again when the trigger returns to zero.
        /// </summary>
        private bool triggerReady = true;

        private PlayerController playerController;
        private PlayerAnimationController animationController;
        private CameraController cameraController;
        private GUIController guiController;

        private ITowerConfiguration towerConfig;
        public ITowerConfiguration TowerConfig { get { return towerConfig; } }

        private string tower1 = TowerLibrary.Sniper;
        private string tower2 = TowerLibrary.Rocket;
        private string tower3 = TowerLibrary.MachineGun;
        private string tower4 = TowerLibrary.Poison;
        private string tower6 = TowerLibrary.Fear;
        private string tower7 = TowerLibrary.Betrayal;
        private string tower8 = TowerLibrary.Slow;

        /// <summary>
        /// Sets up references to other managers and necessary objects.  Will 
        /// also initialize the TowerConfiguration to set up the keys.
        /// </summary>
        public void Start() {
            if (!this.enabled) return;
            // ObjectManager.Get indexes its dictionary directly, so a missing Player, Camera or
            // GUI entry makes Start throw.
            this.playerController = GameManager.Instance.ObjectManager.Get("Player").GetComponent<PlayerController>();
            this.cameraController = GameManager.Instance.ObjectManager.Get("Camera").GetComponent<CameraController>();
            this.animationController = GameManager.Instance.ObjectManager.Get("Player").GetComponent<PlayerAnimationController>();
            this.guiController = GameManager.Instance.ObjectManager.Get("GUI").GetComponent<GUIController>();

            // A scene object named TowerConfiguration takes priority; without one, isTutorial
            // chooses between the tutorial and the test configuration.
            GameObject go = GameObject.Find("TowerConfiguration");
            if(go == null){
                /// there is no TowerConfiguration in the scene, so default to a blank one.
                if(isTutorial){
                    towerConfig = new TutorialConfiguration();
                }
                else{
                    towerConfig = new TowerTestConfiguration();
                }
            }
            else{
                towerConfig = go.GetComponent<TowerConfiguration>();
            }
        }

        /// <summary>
        /// Fetches the player, camera and animation controllers itself when they are missing, so it
        /// can be called before Start.
        /// </summary>
        public void SetActive(bool input) {
            if (this.playerController == null)
                this.playerController = GameManager.Instance.ObjectManager.Get("Player").GetComponent<PlayerController>();
            if (this.cameraController == null)
                this.cameraController = GameManager.Instance.ObjectManager.Get("Camera").GetComponent<CameraController>();
            if (this.animationController == null)
                this.animationController = GameManager.Instance.ObjectManager.Get("Player").GetComponent<PlayerAnimationController>();
            // Player movement, camera input and animation input are switched together, and Update
            // skips all input while this is off.
            this.canInput = input;
            if (input) {
                this.playerController.enabled = true;
                this.cameraController.inputEnabled = true;
                this.animationController.inputEnabled = true;
            } else {
                this.playerController.enabled = false;
                this.cameraController.inputEnabled = false;
                this.animationController.inputEnabled = false;
            }
        }

        public void CanBuild(bool build) {
            this.canBuild = build;
        }

        public bool CanBuild() {
            return this.canBuild;
        }

        public void Update(float deltaTime) {
            if (!this.enabled) return;
            // Applied every frame, so a change to showMouse takes effect on the next Update even
            // while input is off.
            Screen.showCursor = this.showMouse;
            if (!this.canInput) {
                return;
            }


            // Toggles between the map view and the last view and is ignored while mounted in a
            // tower. Entering the map disables player input, centres the camera on the Planet
            // object and hides the GUI; leaving restores all three.
            if (Input.GetButtonDown("World View") || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.RightBumper)) {
                if (this.playerController.IsMounted()) {
                    // can't change camera while in tower
                } else {
                    if (this.cameraController.view == CameraView.MAP) {
                        this.playerController.enabled = true;
                        this.animationController.inputEnabled = true;
                        this.cameraController.ChangeView(this.cameraController.lastView, this.playerController.gameObject);
                        GameManager.Instance.ObjectManager.Get("GUI").SetActive(true);
                    } else {
                        this.playerController.enabled = false;
                        this.animationController.inputEnabled = false;
                        this.cameraController.ChangeView(CameraView.MAP, GameManager.Instance.ObjectManager.Get("Planet"));
                        GameManager.Instance.ObjectManager.Get("GUI").SetActive(false);
                    }
                }
            }

            // Keys 1-4 or A, B, X and Y pick the configuration's four tower slots, and X or the
            // left bumper cancels building; none of this works while mounted.
            if (this.canBuild && ! this.playerController.IsMounted()) {
                if (Input.GetKeyDown(KeyCode.Alpha1) || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.A)) {
                    this.playerController.RegisterTowerType(this.towerConfig.aTower());
                }
                if (Input.GetKeyDown(KeyCode.Alpha2) || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.B)) {
                    this.playerController.RegisterTowerType(this.towerConfig.bTower());
                }
                if (Input.GetKeyDown(KeyCode.Alpha3) || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.X)) {
                    this.playerController.RegisterTowerType(this.towerConfig.xTower());
                }
                if (Input.GetKeyDown(KeyCode.Alpha4) || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.Y)) {
                    this.playerController.RegisterTowerType(this.towerConfig.yTower());
                }
                if (Input.GetKeyDown(KeyCode.X) || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.LeftBumper)) {
                    this.playerController.CancelBuild();
                }
            }

            if (Input.GetButtonDown("Enter Tower") || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.LeftStick)) {
                this.playerController.MountOrDismountTheTower();

            }


            // The right trigger is read as an axis, not as a press, so holding it repeats the
            // action every frame, unlike Fire1. In first person it shoots; otherwise it spawns a
            // tower if building is allowed.
            if (Input.GetButtonDown("Fire1") || XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.RightTrigger) > 0) {
                if(this.cameraController.view == CameraView.FIRST_PERSON){
                    this.playerController.Shoot();
                }
                else if(this.canBuild){
                    this.playerController.SpawnTower();
                }
            }

            // Abilities can only be used or selected while not mounted in a tower.
            if (!this.playerController.IsMounted()) {

                // The branches form one chain, so at most one of them acts per frame. Mouse1, or a
                // left trigger past 0.75 while triggerReady is set, uses the ability and clears
                // triggerReady; the trigger must then fall to 0 or below to set it again. On a
                // frame where either of these first two branches runs, the ability-slot keys are
                // not read.
                if (Input.GetKeyDown(KeyCode.Mouse1) || (XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftTrigger) > 0.75f && triggerReady == true)) {
                    triggerReady = false;
                    this.playerController.UseAbility();
                }
                else if(XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftTrigger) <= 0.0f && triggerReady == false)
                {
                    triggerReady = true;
                }
                else if (Input.GetKeyDown(KeyCode.Alpha5) || XboxCtrlrInput.XCI.GetDPadDown(XboxCtrlrInput.XboxDPad.Down)) {
                    // Keys 5-8 or D-pad down, left, right and up select ability slots one to four
                    // and update the matching GUI indicator.
                    this.playerController.SetAbilityOne();
                    this.guiController.SetAbilityDown();
                } else if (Input.GetKeyDown(KeyCode.Alpha6) || XboxCtrlrInput.XCI.GetDPadDown(XboxCtrlrInput.XboxDPad.Left)) {
                    this.playerController.SetAbilityTwo();
                    this.guiController.SetAbilityLeft();
                } else if (Input.GetKeyDown(KeyCode.Alpha7) || XboxCtrlrInput.XCI.GetDPadDown(XboxCtrlrInput.XboxDPad.Right)) {
                    this.playerController.SetAbilityThree();
                    this.guiController.SetAbilityRight();
                } else if (Input.GetKeyDown(KeyCode.Alpha8) || XboxCtrlrInput.XCI.GetDPadDown(XboxCtrlrInput.XboxDPad.Up)) {
                    this.playerController.SetAbilityFour();
                    this.guiController.SetAbilityUp();
                }
            }
        }

    }
}
