/*
 * Holds the tower prefabs, tracks built towers, and answers placement, cost and lookup queries.
 * GetBaseAndTurret maps a TowerLibrary type string to a base and turret prefab pair, and
 * GetTowerInfo and GetTowerCost read stats from the base prefab's Tower component. Registered
 * towers feed AcceptableTowerLocation, which also requires terrain under the point, and
 * ClosestTower. RemoveTower drops a tower from the list and spawns the DestroyedTower object in
 * its place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Galrazo.EventSystem.Towers;
using Vexe.Runtime.Types;
using Galrazo.Utility;

namespace Galrazo.EventSystem.Managers {
    using Galrazo.EventSystem.Towers;
    using Galrazo.Utility;

    [DefineCategory("Towers")]
    [System.Serializable]
    public class TowerManager : Manager {
        /// <summary>
        /// ClosestTower returns nothing unless some tower lies within this distance.
        /// </summary>
        public float Find_Range = 10f;
        /// <summary>
        /// Minimum distance allowed between a new tower position and any registered tower.
        /// </summary>
        public float Min_Range = 5f;
        public float Max_Range = 50f;

        private List<Tower> towers;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject SniperBase;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject RocketBase;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject MachineBase;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject PoisonBase;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject FearBase;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject BetrayalBase;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject SlowBase;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject SniperTurret;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject RocketTurret;
        [Save]
        [Show]
        [Category("Towers")]
        public GameObject MachineTurret;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject PoisonTurret;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject FearTurret;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject SlowTurret;
        [Show]
        [Save]
        [Category("Towers")]
        public GameObject BetrayalTurret;


        public GameObject MiningTower;
        private static Dictionary<string, int> cc;


        public TowerManager() {
            this.towers = new List<Tower>();
        }

        /// <summary>
        /// SetStats runs on the prefab's own Tower component, which is then returned; a type that
        /// leaves the base null makes this throw.
        /// </summary>
        public Tower GetTowerInfo(string towerType) {
            GameObject towerBase = GetBaseAndTurret(towerType).Item1;
            towerBase.GetComponent<Tower>().SetStats(towerType);
            return towerBase.GetComponent<Tower>();
        }


        /// <summary>
        /// A null type falls back to the machine gun pair; a non-null type with no case, such as
        /// Toad, leaves both items null.
        /// </summary>
        public GameObjectTuple GetBaseAndTurret(string type) {
            GameObjectTuple objs = new GameObjectTuple();

            if (type != null) {

                switch (type) {
                    case TowerLibrary.Sniper:
                        objs.Item1 = SniperBase;
                        objs.Item2 = SniperTurret;
                        break;
                    case TowerLibrary.Rocket:
                        objs.Item1 = RocketBase;
                        objs.Item2 = RocketTurret;
                        break;
                    case TowerLibrary.MachineGun:
                        objs.Item1 = MachineBase;
                        objs.Item2 = MachineTurret;
                        break;
                    case TowerLibrary.Poison:
                        objs.Item1 = PoisonBase;
                        objs.Item2 = PoisonTurret;
                        break;
                    case TowerLibrary.Fear:
                        objs.Item1 = FearBase;
                        objs.Item2 = FearTurret;
                        break;
                    case TowerLibrary.Betrayal:
                        objs.Item1 = BetrayalBase;
                        objs.Item2 = BetrayalTurret;
                        break;
                    case TowerLibrary.Slow:
                        objs.Item1 = SlowBase;
                        objs.Item2 = SlowTurret;
                        break;
                    default:
                        break;

                }
            }
            // If the type doesn't exist, then assume machine gun
            else {
                objs.Item1 = MachineBase;
                objs.Item2 = MachineTurret;

            }

            return objs;
        }

        /// <summary>
        /// Takes the turret type first. The result is the integer mean of the two costs, so 30 and
        /// 45 give 37. Any exception, such as one from an unknown type, is logged and yields 0.
        /// </summary>
        public int GetTowerCost(string turret, string towerBase){
            try{
                int basecost = GetTowerInfo(towerBase).Cost;
                int turretCost = GetTowerInfo(turret).Cost;

                return (turretCost + basecost)/2; 
            }
            catch(Exception e){
                Debug.LogException(e);
                return 0;
            }
        }


        /// <summary>
        /// Null towers are rejected with false; duplicates are not checked.
        /// </summary>
        public bool Register(Tower tower) {
            if (tower != null) {
                towers.Add(tower);
                return true;
            }
            return false;
        }

        public bool AcceptableTowerLocation(Vector3 pos){
            //check whether we are acceptable first:
            if(! AcceptableTerrain(pos)){
                return false;
            }            

            // Rejects the point if any tower is closer than Min_Range: with the default 5, a tower
            // 4 units away blocks it and one 5 units away does not.
            return ! (towers.Count > 0 && towers.Any(x => {
                return (pos - x.transform.position).magnitude < Min_Range;
                    }));
        }

        /// <summary>
        /// Casts downward from a point offset along the local gravity up. Only a first hit on the
        /// Terrain layer counts, so a point under another object's collider fails, and so does a
        /// miss.
        /// </summary>
        private bool AcceptableTerrain(Vector3 pos){
            Vector3 position = pos;
            Vector3 gravityUp = PhysicsHelper.GetGravityUp(position);
            RaycastHit terrain;
            if(UnityEngine.Physics.Raycast(position+gravityUp, -gravityUp, out terrain)){
                return (terrain.collider.gameObject.layer == LayerMask.NameToLayer("Terrain"));		
            }
            return false;

        }

        public Tower ClosestTower(Vector3 pos) {

            // Quick check first: if no tower is within Find_Range, there is no result, even when
            // towers exist further away.
            if (towers.Find(x => {
                return (pos - x.transform.position).magnitude < Find_Range;
            }) == null) {
                return null;
            }
            if (towers.Count == 0) {
                // no towers
                return null;
            }
            // Linear scan over all towers for the smallest distance. For example, towers 3 and 8
            // units away with Find_Range 10 return the one at 3.
            Tower closest = towers[0];
            float distance = (pos - towers[0].transform.position).magnitude;
            for (int i = 1; i < towers.Count; ++i) {
                float d = (pos - towers[i].transform.position).magnitude;
                if (d < distance) {
                    closest = towers[i];
                    distance = d;
                }
            }
            return closest;
        }

        public bool RemoveTower(Tower tower) {
            bool result = towers.Remove(tower);
            if (result == true) {
                // The wreck is spawned only when the tower was actually in the list, and it faces
                // along the tower's up direction.
                GameObject.Instantiate(GameManager.Instance.ObjectManager.Get("DestroyedTower"),
                    tower.transform.position,
                    Quaternion.LookRotation(tower.transform.up)
                    );
            }
            return result;
        }
    }

}

/// <summary>
/// Container for up to three objects; GetBaseAndTurret puts the base in Item1 and the turret in
/// Item2 and leaves Item3 null.
/// </summary>
public class GameObjectTuple {
    public GameObjectTuple() { }
    public GameObject Item1 { get; set; }
    public GameObject Item2 { get; set; }
    public GameObject Item3 { get; set; }
}
