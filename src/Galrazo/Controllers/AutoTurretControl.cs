using UnityEngine;

using Galrazo.EventSystem;
using Galrazo.EventSystem.Towers;
using Galrazo.Interfaces;

namespace Galrazo.Controllers
{
    /// <summary>
    /// Aims the turret at the nearest target in range and fires whenever it is loaded. A mounted
    /// turret is suspended until the player leaves it.
    /// </summary>
    public class AutoTurretControl : TurretControl
    {
        public GameObject bullet;
        public GameObject bulletSpawn;

        private TowerTurret turret;
        private ManualTurretControl mtc;

        void Start()
        {
            turret = GetComponent<TowerTurret>();
            mtc = GetComponent<ManualTurretControl>();
            ChangeState(new AutoState(this));
        }

        public override void EnterTower(int GID)
        {
            if(gameObject.GetInstanceID() != GID)
            {
                return;
            }
            ChangeState(new SuspendedControlState());
        }

        public override void ExitTower(int GID)
        {
            if(gameObject.GetInstanceID() != GID)
            {
                return;
            }
            ChangeState(new AutoState(this));
        }

        /// <summary>
        /// The nearest active object within Range whose tag is one this turret's tag targets, or
        /// null.
        /// </summary>
        private GameObject FindTarget()
        {
            GameObject nearest = null;
            float nearestDistance = turret.Range;
            foreach (string tag in GameManager.Instance.AIManager.TargetTags(gameObject.tag))
            {
                foreach (GameObject candidate in GameObject.FindGameObjectsWithTag(tag))
                {
                    float distance = (candidate.transform.position - transform.position).magnitude;
                    if (distance <= nearestDistance)
                    {
                        nearest = candidate;
                        nearestDistance = distance;
                    }
                }
            }
            return nearest;
        }

        /// <summary>
        /// Turns toward the target, keeping the base's up, and fires through ManualTurretControl's
        /// Shoot, which waits for the reload.
        /// </summary>
        private void Track()
        {
            GameObject target = FindTarget();
            if (target == null)
            {
                return;
            }
            transform.LookAt(target.transform, transform.parent.up);
            mtc.Shoot();
        }

        private class AutoState : ITowerState
        {
            private AutoTurretControl control;

            public AutoState(AutoTurretControl control)
            {
                this.control = control;
            }

            public void Update()
            {
                control.Track();
            }
        }
    }
}
