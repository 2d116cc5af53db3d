/*
 * Links player commands to tower building, tower mounting, the camera and four abilities.
 * MountOrDismountTheTower toggles between two paths. Mounting finds the closest tower's turret and
 * switches the camera to first person on its CameraHook. It swaps the action bar for the reload
 * bar, raises OnEnterTower, registers the turret as "MountedTower" and deactivates the player.
 * Dismounting reverses these steps. Update returns the player to its start position if it sinks
 * inside the planet, and counts down a global cooldown shared by all abilities.
 */
using UnityEngine;
using UnityEngine.UI;

using PathologicalGames;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.EventSystem.Towers;

namespace Galrazo.Controllers
{
    public class PlayerController : MonoBehaviour
    {
        public TowerBuilder builder;
        private PlayerKnockback abilityOne;
        private HealTurret abilityTwo;
        private CreatePortal abilityThree;
        private RefundTurret abilityFour;
        private Galrazo.Interfaces.IAbility<Transform> selectedAbility;

        private CameraController mainCamera;
        /// <summary>
        /// The static events carry the turret object's instance ID. ManualTurretControl compares
        /// that ID against its own GameObject.
        /// </summary>
        public delegate void EnterTower(int GID);
        public static event EnterTower OnEnterTower;
        public delegate void ExitTower(int GID);
        public static event ExitTower OnExitTower;
        /// <summary>
        /// This holds the turret from the last mount. It is not cleared on dismount, so
        /// GetMountedTower still returns it afterward.
        /// </summary>
        private GameObject closeByTower;
        private bool mounted;
        private Vector3 startingPosition;

        /// <summary>
        /// Starting at 2 keeps abilities unusable for the first two seconds.
        /// </summary>
        private float globalCD = 2f; //time to start at
        private float resetGCD = 2f;

        void Start()
        {
            mainCamera = GameManager.Instance.ObjectManager.Get("Camera").GetComponent<CameraController>();
            startingPosition = this.transform.position;
            closeByTower = null;
            mounted = false;
            
            abilityOne = this.GetComponent<PlayerKnockback>();
            abilityTwo = this.GetComponent<HealTurret>();
            abilityThree = this.GetComponent<CreatePortal>();
            abilityFour = this.GetComponent<RefundTurret>();

            selectedAbility = abilityOne;
        }

        void Update()
        {
            // The planet is treated as a sphere whose diameter is its y scale. For example, a
            // scale of 100 resets the player when it is within 50 units of the planet's center.
            if ((this.transform.position - GameManager.Instance.ObjectManager.Get("Planet").transform.position).magnitude < GameManager.Instance.ObjectManager.Get("Planet").transform.lossyScale.y/2)
            {
                this.gameObject.transform.position = startingPosition;
            }

            if(globalCD > 0)
            {
                // The countdown stops once it reaches zero or below. A slightly negative value
                // still counts as ready in UseAbility.
                globalCD -= Time.deltaTime;
            }
        }

        public void RegisterTowerType(string type)
        {
            builder.registerType(type);
        }

        public void SpawnTower()
        {
            // Building happens only where TowerManager accepts the builder's position.
            if (GameManager.Instance.TowerManager.AcceptableTowerLocation(builder.transform.position))
            {
                builder.ActualizeTower();
            }
        }

        public void CancelBuild()
        {
            builder.CancelBuild();
        }

        private bool MountTheTower()
        {
            Tower tower = GameManager.Instance.TowerManager.ClosestTower(this.transform.position);
            if (tower != null)
            {
                // Only towers with an AutoTurretControl child can be mounted. Otherwise this
                // returns false and mounted stays false.
                AutoTurretControl towerInHand = tower.GetComponentInChildren<AutoTurretControl>();
                // if we found the closest tower, jump into first person view
                if (towerInHand != null)
                {
                    closeByTower = towerInHand.gameObject;
                    // The Health component sits on the turret's parent.
                    GameObject healthbar = closeByTower.transform.parent.GetComponent<Health>().healthbar;
                    // if theres a health bar, disable it
                    if (healthbar != null)
                    {
                        healthbar.SetActive(false);
                    }

                    // Change third person view to first person view
                    mainCamera.ChangeView(CameraView.FIRST_PERSON, closeByTower.transform.Find("CameraHook").gameObject);
                    
                    // Enable tower GUI
                    GameManager.Instance.ObjectManager.Get("PlayerActionBar").SetActive(false);
                    GameManager.Instance.ObjectManager.Get("TurretReloadBar").SetActive(true);

                    // The event is raised after the camera and GUI switch. ManualTurretControl
                    // then enters ManualState and saves its reload time.
                    if (OnEnterTower != null)
                        OnEnterTower(closeByTower.GetInstanceID());

                    // Disable player model from scene
                    GameManager.Instance.ObjectManager.Add("MountedTower", closeByTower);

                    // Deactivating the player stops its Update, so the planet check and global
                    // cooldown pause while mounted.
                    this.gameObject.SetActive(false);
                    return true;
                }
        }
            return false;
        }

        private bool DismountTheTower()
        {
            if (closeByTower != null)
            {
                // The player is reactivated before the camera switches back to it.
                this.gameObject.SetActive(true);
                // Change first person view back to third person view
                mainCamera.ChangeView(CameraView.THIRD_PERSON, GameManager.Instance.ObjectManager.Get("Player"));

                // Enable goliath healthbar
                GameObject healthbar = closeByTower.transform.parent.GetComponent<Health>().healthbar;

                if (healthbar != null)
                {
                    healthbar.SetActive(true);
                }
                
                // Disable tower GUI
                GameManager.Instance.ObjectManager.Get("PlayerActionBar").SetActive(true);
                GameManager.Instance.ObjectManager.Get("TurretReloadBar").SetActive(false);

                // ManualTurretControl responds to this event by restoring its reload time and
                // returning to SuspendedControlState.
                if (OnExitTower != null)
                    OnExitTower(closeByTower.GetInstanceID());

                // Unregister the mounted tower
                GameManager.Instance.ObjectManager.Remove("MountedTower");
                return true;
            }
                return false;
        }

        public bool MountOrDismountTheTower()
        {
            bool success = false;
            // mounted flips only when the chosen path succeeds. Mounting with no tower nearby
            // leaves it false.
            if (mounted)
            {
                if (DismountTheTower())
                {
                    mounted = false;
                    success = true;
                }
            }
            else
            {
                if (MountTheTower())
                {
                    mounted = true;
                    success = true;
                }
            }
            return success;
        }

        public bool IsMounted()
        {
            return mounted;
        }

        public GameObject GetMountedTower()
        {
            return this.closeByTower;
        }

        public void Shoot()
        {
            // This needs a turret with ManualTurretControl. Before the first mount, closeByTower
            // is null.
            closeByTower.GetComponent<ManualTurretControl>().Shoot();
        }

        public void SetAbilityOne()
        {
            // If the component is absent from the player, the current selection is kept.
            if (abilityOne != null)
            {
                selectedAbility = abilityOne;
            }
        }
        public void SetAbilityTwo()
        {
            if (abilityTwo != null)
            {
                selectedAbility = abilityTwo;
            }
        }
        public void SetAbilityThree()
        {
            if (abilityThree != null)
            {
                selectedAbility = abilityThree;
            }
        }
        public void SetAbilityFour()
        {
            if(abilityFour != null)
            {
                selectedAbility = abilityFour;
            }
        }

    
        public void UseAbility()
        {
            // With resetGCD at 2, any ability can be used at most once every two seconds.
            if (selectedAbility != null && globalCD <= 0)
            {
                selectedAbility.UseAbility(this.transform);
                // The cooldown resets only after a successful use.
                globalCD = resetGCD;
            }
        }
    }
}
