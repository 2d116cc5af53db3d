/*
 * Runs the current ITowerState every frame and subscribes to the player's enter-tower and
 * exit-tower events. Subclasses react to those events by overriding EnterTower and ExitTower.
 */
using UnityEngine;
using Galrazo.Interfaces;

namespace Galrazo.Controllers
{
    public class TurretControl : MonoBehaviour
    {
        public AudioSource shootAudio;
        public ITowerState state;

        void OnEnable()
        {
            // Handlers are removed again in OnDisable, so the static events do not keep calling a
            // disabled or destroyed turret.
            PlayerController.OnEnterTower += EnterTower;
            PlayerController.OnExitTower += ExitTower;
        }

        void OnDisable()
        {
            PlayerController.OnEnterTower -= EnterTower;
            PlayerController.OnExitTower -= ExitTower;
        }
        // Update is called once per frame
        void Update()
        {
            // state must be assigned before the first Update. ChangeState swaps the state that
            // runs from the next frame on.
            state.Update();
        }

        public void ChangeState(ITowerState newState)
        {
            state = newState;
        }
        public string GetState()
        {
            return state.ToString();
        }
        public virtual void EnterTower(int GID)
        { }
        public virtual void ExitTower(int GID)
        { }
    }
}
