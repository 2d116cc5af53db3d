/*
 * String keys naming tower types. TowerManager switches on them to pick prefabs; Toad and None
 * have no case there, so they give empty results.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Managers
{
    public class TowerLibrary
    {
        public const string Sniper = "sniper";
        public const string MachineGun = "machine";
        public const string Rocket = "rocket";
        public const string Poison = "poison";
        public const string Fear = "fear";
        public const string Slow = "slow";
        public const string Betrayal = "betrayal";
        public const string Toad = "toad";
        public const string None = "none";
    }
}
