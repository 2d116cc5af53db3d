/*
 * Orbits the camera around a target. Each LateUpdate changes distance from the scroll wheel and
 * right stick and clamps it. Mouse drag or the left stick gives a yaw and pitch delta for the
 * frame. Without that input, the delta decays toward zero. The rotation is composed with the
 * delta, and the camera is placed distance units behind itself from the target.
 */
using UnityEngine;

namespace Galrazo.Controllers
{
    public class MapController : MonoBehaviour
    {
        public Transform target;

        private float x = 0.0f;
        private float y = 0.0f;
        public float distance = 10.0f;
        public float cameraSpeed = 5.0f;
        public float xSpeed = 100.0f;
        public float ySpeed = 100.0f;
        public float zoomSpeed = 200f;
        public float minDistance = 5;
        public float maxDistance = 30;
        public float dampingTime = 8.0f;

        void Start()
        {
            Vector3 angles = transform.eulerAngles;
            if (rigidbody)
            {
                rigidbody.freezeRotation = true;
            }
        }

        void OnEnable()
        {
            // The camera faces the target as soon as it is enabled.
            transform.LookAt(target.transform, transform.up);

            Vector3 position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
        }

        void LateUpdate()
        {
            if (target && camera)
            {
                // Scroll and stick are combined with opposite signs. For example, scroll 0.1,
                // zoomSpeed 200 and deltaTime 0.02 add 0.4, and the result is then clamped to 5 to
                // 30.
                distance += (Input.GetAxis("Mouse ScrollWheel") - XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.RightStickY)) * zoomSpeed * Time.deltaTime;
                distance = Mathf.Clamp(distance, minDistance, maxDistance);

                if (Input.GetMouseButton(0) || XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftStickX) != 0 || XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftStickY) != 0)
                {
                    // x and y are per-frame deltas, not accumulated angles.
                    x = (Input.GetAxis("Mouse X") + XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftStickX)) * xSpeed * Time.deltaTime;
                    y = -(Input.GetAxis("Mouse Y") + XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftStickY)) * ySpeed * Time.deltaTime;
                }
                else
                {
                    // After input stops, the last delta shrinks each frame by
                    // deltaTime*dampingTime. With 0.02 s and 8, that is 16%, so the orbit coasts
                    // briefly.
                    x = Mathf.Lerp(x, 0, Time.deltaTime * dampingTime);
                    y = Mathf.Lerp(y, 0, Time.deltaTime * dampingTime);
                }

                // Multiplying on the right applies the delta in the camera's local axes.
                transform.rotation *= Quaternion.Euler(y, x, 0);

                // The camera is placed along its own negative z from the target, which keeps the
                // target centered in view.
                Vector3 position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

                transform.position = position;
            }
        }
    }
}
