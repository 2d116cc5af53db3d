using UnityEngine;
using XboxCtrlrInput;
using Galrazo.Interfaces;

namespace Galrazo.Controllers
{
    public static class TowerStates
    {
        /// <summary>
        /// A mounted turret: the mouse and the right stick turn it about its own up and right axes,
        /// and ExitTower puts it back as it was when mounted.
        /// </summary>
        public class ManualState : ITowerState
        {
            private float xSpeed = 100.0f;
            private float ySpeed = 60.0f;
            private float yMinLimit = -30.0f;
            private float yMaxLimit = 45.0f;

            private GameObject turret;
            private Quaternion mountedRotation;
            private float yaw;
            private float pitch;

            public ManualState(GameObject turret)
            {
                this.turret = turret;
                mountedRotation = turret.transform.localRotation;
            }

            public void Update()
            {
                yaw += (Input.GetAxis("Mouse X") + XCI.GetAxis(XboxAxis.RightStickX)) * xSpeed * Time.deltaTime;
                pitch += (Input.GetAxis("Mouse Y") + XCI.GetAxis(XboxAxis.RightStickY)) * ySpeed * Time.deltaTime;
                pitch = Mathf.Clamp(pitch, yMinLimit, yMaxLimit);

                // Yaw about the turret's up, then pitch about its right; a positive pitch aims
                // higher.
                turret.transform.localRotation = mountedRotation * Quaternion.Euler(-pitch, yaw, 0);
            }

            public void ExitTower()
            {
                turret.transform.localRotation = mountedRotation;
            }
        }
    }
}
