/*
 * Moves the camera between menu, third-person, map and first-person views. ChangeView records the
 * target and the camera's current pose, then starts a transition. LateUpdate advances that
 * transition each frame with Lerp and Slerp. On the first pass of a transition, the chosen view
 * object's Start computes the pose to move toward. Only when the transition ends does view change.
 * From then on, LateUpdate calls that view's Update each frame while inputEnabled is set.
 */
using UnityEngine;

using Galrazo.EventSystem;

namespace Galrazo.Controllers
{
    public class CameraController : MonoBehaviour
    {
        public CameraView view;
        [HideInInspector]
        public bool inputEnabled = true;
        [HideInInspector]
        public CameraView lastView;
        /// <summary>
        /// This is the view being moved toward. view keeps its old value until the transition
        /// finishes.
        /// </summary>
        private CameraView targetView;
        public GameObject target;

        private bool transitioning;
        /// <summary>
        /// Normalized transition progress. It starts at 0 and ends on the pass after it exceeds 1.
        /// </summary>
        private float frame;
        private Quaternion startRotation;
        private Vector3 startPosition;
        /// <summary>
        /// Seconds per transition. frame grows by deltaTime / transitionTime, so with 0.5 each
        /// second adds 2 and the move takes about half a second.
        /// </summary>
        public float transitionTime = 0.5f;

        public FirstPersonView firstPersonView;
        public ThirdPersonView thirdPersonView;
        public MapView mapView;
        public MenuView menuView;

        public void Start()
        {
            if(target == null)
            {
                target = GameManager.Instance.ObjectManager.Get("Player");
            }
            // Even the first view is reached through a transition from the camera's pose in the
            // scene.
            ChangeView(view, target);
        }

        void LateUpdate()
        {
            if (transitioning)
            {
                Transition();
            }
            else
            {
                if (!inputEnabled)
                {
                    // While idle with input disabled, the camera stays where it is. The menu view
                    // has no per-frame update here.
                    return;
                }
                if (view == CameraView.THIRD_PERSON)
                {
                    thirdPersonView.Update(true);
                }
                if (view == CameraView.MAP)
                {
                    mapView.Update(true);
                }
                if (view == CameraView.FIRST_PERSON)
                {
                    firstPersonView.Update();
                }
            }
        }

        public void ChangeView(CameraView targetView, GameObject target)
        {
            // A request made mid-transition is dropped, not queued.
            if (transitioning)
            {
                return;
            }

            this.targetView = targetView;
            this.target = target;
            
            lastView = view;
            transitioning = true;
            startRotation = transform.rotation;
            startPosition = transform.position;
            frame = 0;
        }

        void Transition()
        {
            if(targetView == CameraView.MENU)
            {
                // frame is 0 only on the first pass after ChangeView resets it, so each view's
                // Start runs once per transition.
                if (frame == 0)
                {
                    menuView.Start(this.gameObject, target);
                }
                transform.position = Vector3.Lerp(startPosition, menuView.lastPosition, frame);
                transform.rotation = Quaternion.Slerp(startRotation, menuView.lastRotation, frame);

                if(frame >= 1)
                {
                    // This runs on every pass where frame is at least 1. It turns the target to
                    // face the camera at the end of the move.
                    target.transform.LookAt(this.gameObject.transform, target.transform.up);
                }
            }
            if (targetView == CameraView.THIRD_PERSON)
            {
                if (frame == 0)
                {
                    thirdPersonView.Start(this.gameObject, target);
                }
                transform.position = Vector3.Lerp(startPosition, thirdPersonView.lastPosition, frame);
                transform.rotation = Quaternion.Slerp(startRotation, thirdPersonView.lastRotation, frame);
            }
            if (targetView == CameraView.MAP)
            {
                if (frame == 0)
                {
                    mapView.Start(this.gameObject, target);
                }
                transform.position = Vector3.Lerp(startPosition, mapView.lastPosition, frame);
                transform.rotation = Quaternion.Slerp(startRotation, mapView.lastRotation, frame);
            }
            if (targetView == CameraView.FIRST_PERSON)
            {
                if (frame == 0)
                {
                    firstPersonView.Start(this.gameObject, target);
                }
                // First person moves to the target's own position and facing, not to a pose
                // computed by the view.
                transform.position = Vector3.Lerp(startPosition, target.transform.position, frame);
                transform.rotation = Quaternion.Slerp(startRotation, Quaternion.LookRotation(target.transform.forward, target.transform.up), frame);
            }

            // The end check comes before the increment, and Lerp and Slerp clamp t above 1. That
            // means the last pass puts the camera exactly on the destination pose. frame equal to
            // exactly 1 does not yet end the transition.
            if (frame > 1)
            {
                transitioning = false;
                view = targetView;
            }
            frame += Time.deltaTime * (1 / transitionTime);
        }
    }
}
