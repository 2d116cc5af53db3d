/*
 * Queues attacker and victim pairs and resolves them in one batch, and routes direct attack
 * commands to an object's melee or ranged component. Register finds an Attack component and stores
 * it with its victim under a shared numeric key. Update then calls HandleAttack on each stored
 * attack with its victim and empties both maps, so each pair is handled at most once.
 * RegisterAttack, CancelAttack and IsMeleeActive bypass the queue and act on the attacker's
 * MeleeAttack if present, otherwise on its RangedAttack.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrazo.EventSystem.Combat.Attacks;

namespace Galrazo.EventSystem.Managers{
    using Galrazo.EventSystem.Combat.Attacks;
    [System.Serializable]
    public class AttackManager : Manager  {
        public bool friendlyFire = false;

        /// <summary>
        /// attacks and victims share keys: Register adds to both together and Update clears both
        /// together.
        /// </summary>
        private Dictionary<int, Attack> attacks;
        private Dictionary<int, GameObject> victims;
        private int nextID = 1;
        
        public AttackManager()
        {
            attacks = new Dictionary<int, Attack>();
            victims = new Dictionary<int, GameObject>();
        }

        public void Register(GameObject attacker, GameObject victim) {
            // Lookup order is Attack, then ProjectileAttack, then MeleeAttack; if none is found,
            // the pair is dropped.
            Attack attack = attacker.GetComponent<Attack>();
            if (attack == null) {
                attack = attacker.GetComponent<ProjectileAttack>();
            }
            if (attack == null) {
                attack = attacker.GetComponent<MeleeAttack>();
            }
            if (attack != null) {
                attacks.Add(nextID, attack);
                victims.Add(nextID, victim);
            }
            // The ID advances even when nothing was stored, so keys stay unique across calls.
            nextID++;
        }
        public void RegisterAttack(GameObject attacker, GameObject target){
            MeleeAttack melee = attacker.GetComponent<MeleeAttack>();
            if(melee == null){
                /// must be ranged
                RangedAttack ranged = attacker.GetComponent<RangedAttack>();
                if(ranged != null){
                    ranged.Register(target);
                }
            }
            else{
                attacker.GetComponent<MeleeAttack>().Register(target);
            }
        }

        public void CancelAttack(GameObject attacker){
            MeleeAttack melee = attacker.GetComponent<MeleeAttack>();
            if(melee == null){
                /// must be ranged
                RangedAttack ranged = attacker.GetComponent<RangedAttack>();
                if(ranged != null){
                    ranged.Deactivate();
                }
            }
            else{
                attacker.GetComponent<MeleeAttack>().Deactivate();
            }
        }
        
        /// <summary>
        /// Returns the enabled flag of whichever attack component is found, melee first; false when
        /// the object has neither.
        /// </summary>
        public bool IsMeleeActive(GameObject attacker)
        {
            MeleeAttack melee = attacker.GetComponent<MeleeAttack>();
            if (melee == null)
            {
                RangedAttack ranged = attacker.GetComponent<RangedAttack>();
                if (ranged != null)
                {
                    return ranged.enabled;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                MeleeAttack mAttack = attacker.GetComponent<MeleeAttack>();
                return mAttack.enabled;
            }
        }

        public void Update(float deltaTime)
        {
            Dictionary<int, Attack>.Enumerator e = attacks.GetEnumerator();
            while (e.MoveNext())
            {
                e.Current.Value.HandleAttack(victims[e.Current.Key]);
            }
            // Because both maps are emptied, a pair must be registered again to be handled on a
            // later update.
            attacks.Clear();
            victims.Clear();
        }
    }
}
