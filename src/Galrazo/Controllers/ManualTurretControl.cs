/*
 * Lets the player fire a mounted turret by hand and manages a timed boost. EnterTower and
 * ExitTower act only when the given ID matches this GameObject. They switch between ManualState
 * and SuspendedControlState and save and restore the reload time. Shoot is gated by
 * ReloadController. It spawns a pooled bullet from AutoTurretControl's prefab and spawn point and
 * fires it. While mounted, Update runs a cycle: four seconds of cooldown enable the boost, which
 * halves reload time. The next loaded shot triggers the boost, which fires every frame for two
 * seconds and then doubles reload time back.
 */
using UnityEngine;
using System.Collections.Generic;

using Galrazo.EventSystem;
using Galrazo.EventSystem.Towers;
using Galrazo.EventSystem.Combat.Attacks;
using Galrazo.Interfaces;

namespace Galrazo.Controllers
{
    public class ManualTurretControl : TurretControl
    {
        private TowerTurret turret;
        private AutoTurretControl atc;
        private float strengthMultiplier;
        private float rangeMultiplier;
        private float reloadMultiplier;
      
        private float coolDownTimer;
        private float boostTimer;
        private float initialReloadTime;
        private int coolDownLength;
        private int boostLength;
        private bool boostEnabled;
        private bool triggerBoost;

        private GameObject boostSlider;
        private ReloadController reloadController;
        private AudioSource boostAudio;
        private bool boostAudioPlayed;
        
        public bool Mounted
        {
            // This is true only while the state is ManualState.
            get { return state is TowerStates.ManualState; }
        }

        void Start()
        {
            // These lengths are in seconds and are compared against sums of Time.deltaTime.
            coolDownLength = 4;
            coolDownTimer = 0;
            boostLength = 2;
            boostTimer = 0;
            boostEnabled = false;
            triggerBoost = false;
            strengthMultiplier = 1;
            rangeMultiplier = 1;
            reloadMultiplier = 1;

            GameObject boostAudioObject = GameManager.Instance.ObjectManager.Get("BoostAudio");
            if(boostAudioObject != null)
            {
                boostAudio = boostAudioObject.GetComponent<AudioSource>();
            }
            turret = GetComponent<TowerTurret>();
            shootAudio = gameObject.GetComponent<AudioSource>();
            // The turret starts suspended, so Update does nothing until EnterTower.
            ChangeState(new SuspendedControlState());
            atc = GetComponent<AutoTurretControl>();

            reloadController = GetComponent<ReloadController>();
        }

        public override void EnterTower(int GID)
        {
            // The call is ignored unless GID is this GameObject's instance ID.
            if(gameObject.GetInstanceID() != GID)
            {
                return;
            }
            ChangeState(new TowerStates.ManualState(this.gameObject));
            // The reload time is captured on entry so ExitTower can undo any boost adjustment.
            initialReloadTime = reloadController.ReloadTime;
        }

        public override void ExitTower(int GID)
        {
            if(gameObject.GetInstanceID() != GID)
            {
                return;
            }
            (state as TowerStates.ManualState).ExitTower();
            // Restoring the saved value removes a halved reload time if the player leaves
            // mid-boost. coolDownTimer and boostTimer keep their values across mounts.
            reloadController.ReloadTime = initialReloadTime;
            boostEnabled = false;
            ChangeState(new SuspendedControlState());
        }

        public void Shoot()
        {
            if (!reloadController.Loaded)
            {
                // An unloaded call does nothing, and that includes triggering the boost.
                return;
            }
            if (boostEnabled)
            {
                // While the boost is ready, the first loaded shot starts the boost run. The boost
                // sound plays once per run, and DisableBoost clears the flag.
                triggerBoost = true;
                if(!boostAudioPlayed)
                {
                    if(boostAudio != null)
                        boostAudio.PlayOneShot(boostAudio.clip);
                    boostAudioPlayed = true;
                }
            }
                
            if(shootAudio != null)
                shootAudio.PlayOneShot(shootAudio.clip);

            // The bullet is taken from the "Bullets" pool and given the turret's own layer.
            GameObject bullet = PathologicalGames.PoolManager.Pools["Bullets"].Spawn(atc.bullet, atc.bulletSpawn.transform.position, Quaternion.Euler(turret.transform.forward * Helpers.GetForceBasedOnRange(turret.Range))).gameObject;
            bullet.layer = this.gameObject.layer;
            ProjectileAttack pAtt = bullet.GetComponent<ProjectileAttack>();
            List<string> effects = turret.Effects;
            // Launch velocity is the turret's forward direction scaled by a force derived from its
            // range. Targets come from AIManager based on this object's tag.
            pAtt.Fire(
                turret.gameObject,
                GameManager.Instance.AIManager.TargetTags(this.gameObject.tag),
                turret.transform.forward * Helpers.GetForceBasedOnRange(turret.Range),
                turret.Damage,
                effects
                );

            // Marks the turret unloaded, so further Shoot calls return early until it reloads.
            reloadController.Fired();
        }

        void Update()
        {
            if(state is TowerStates.ManualState)
            {
                // The boost clock only advances while it is triggered, and the cooldown only while
                // no boost is ready.
                if (boostEnabled && triggerBoost)
                {
                    // Shoot is called every frame during a boost. It fires only when loaded, so
                    // the fire rate is bounded by the halved reload time.
                    boostTimer += Time.deltaTime;
                    Shoot();
                }
                else if (!boostEnabled)
                {
                    coolDownTimer += Time.deltaTime;
                }

                // With the lengths set in Start, a boost lasts 2 s and the next one is ready after
                // 4 s of cooldown.
                if (boostTimer >= boostLength)
                {
                    DisableBoost();
                }
                if (coolDownTimer >= coolDownLength)
                {
                    EnableBoost();
                }
                state.Update();

                // The reload bar fills as the mounted turret loads.
                UnityEngine.UI.Slider reloadSlider = GameManager.Instance.ObjectManager.Get("TurretReloadSlider").GetComponent<UnityEngine.UI.Slider>();
                reloadSlider.maxValue = reloadController.ReloadTime;
                reloadSlider.value = reloadController.LoadingTime;
            }
        }

        private void EnableBoost()
        {
            // Resetting here makes the cooldown restart from zero.
            coolDownTimer = 0;
            boostEnabled = true;
            strengthMultiplier = 2;
            rangeMultiplier = 2;
            reloadMultiplier = 0.5f;

            // A reload time of 1.0 becomes 0.5. DisableBoost's factor of 2 returns it to 1.0.
            reloadController.ReloadTime = reloadController.ReloadTime * reloadMultiplier;
            GameManager.Instance.ObjectManager.Get("TurretReloadSlider").GetComponent<UnityEngine.UI.Slider>().maxValue = reloadController.ReloadTime;
        }

        private void DisableBoost()
        {
            boostAudioPlayed = false;
            boostTimer = 0;
            boostEnabled = false;
            triggerBoost = false;
            strengthMultiplier = 1;
            rangeMultiplier = 1;
            // A factor of 2 undoes EnableBoost's 0.5.
            reloadMultiplier = 2f;

            reloadController.ReloadTime = reloadController.ReloadTime * reloadMultiplier;
            GameManager.Instance.ObjectManager.Get("TurretReloadSlider").GetComponent<UnityEngine.UI.Slider>().maxValue = reloadController.ReloadTime;
        }
    }
}
