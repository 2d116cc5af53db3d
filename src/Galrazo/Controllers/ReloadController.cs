/*
 * Tracks reload time for a turret. Time builds up each frame until it reaches reloadTime, then
 * loaded turns true, and Fired starts the cycle again.
 */
using UnityEngine;

namespace Galrazo.Controllers
{
    public class ReloadController : MonoBehaviour
    {
        private float loadingTime;
        private float reloadTime;
        public bool loaded;
        // Use this for initialization
        void Start()
        {
            // Without a TowerTurret on the object, reloadTime stays 0, so the turret counts as
            // loaded from the second frame on.
            if (GetComponent<EventSystem.Towers.TowerTurret>())
            {
                reloadTime = GetComponent<EventSystem.Towers.TowerTurret>().AttackRate;
            }
            loadingTime = 0.0f;
            loaded = false;
        }

        // Update is called once per frame
        void Update()
        {
            // loaded turns true one frame after the threshold is reached. For example, with
            // reloadTime 1.5 and 0.5-second frames, loadingTime goes 0.5, 1.0, 1.5, and loaded
            // becomes true on the fourth frame.
            if (loaded == false && loadingTime < reloadTime)
            {
                loadingTime += Time.deltaTime;
            }
            else if (loaded == false && loadingTime >= reloadTime)
            {
                loaded = true;
            }
        }

        public void Fired()
        {
            loaded = false;
            loadingTime = 0.0f;
        }
        public float LoadingTime
        {
            get
            {
                return loadingTime;
            }
        }
        public float ReloadTime
        {
            get
            {
                return reloadTime;
            }
            // Changing reloadTime does not reset loadingTime, so a shorter value can make the
            // turret loaded on the next frame.
            set
            {
                reloadTime = value;
            }
        }
        public bool Loaded
        {
            get
            {
                return loaded;
            }
        }
    }
}
