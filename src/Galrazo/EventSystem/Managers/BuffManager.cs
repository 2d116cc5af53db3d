/*
 * Tracks objects whose StatusEffect has buffs and advances those buffs over time. Register adds an
 * object once, keyed by instance ID, and only if it carries at least one buff. Update then runs
 * each buff's lifecycle: Start on its first update, Tick each time its cooldown elapses, and End
 * once its duration is reached, after which the buff is removed and an emptied entry is dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrazo.EventSystem.Combat;

namespace Galrazo.EventSystem.Managers
{
    [System.Serializable]
    public class BuffManager : Manager
    {
        private Dictionary<int, StatusEffect> statusEffects;

        public BuffManager()
        {
            statusEffects = new Dictionary<int, StatusEffect>();
        }

        public void Register(GameObject entity)
        {
            if(statusEffects.ContainsKey (entity.GetInstanceID()))
            {
                return;
            }
            StatusEffect se = entity.GetComponent<StatusEffect>();
            if (se != null)
            {
                if (se.buffs.Count > 0)
                    statusEffects.Add(entity.GetInstanceID(), se);
            }
        }
        public void DeRegister(GameObject entity){
            if(statusEffects.ContainsKey(entity.GetInstanceID()))
            {
                statusEffects.Remove(entity.GetInstanceID());
            }
        }

        public void Update(float deltaTime)
        {
            Dictionary<int, StatusEffect>.ValueCollection values = statusEffects.Values;
            foreach (StatusEffect se in values)
            {
                if (se != null)
                {
                    // Walks backwards so RemoveAt does not shift buffs that are still to be
                    // visited.
                    for (int i = se.buffs.Count - 1; i >= 0; --i)
                    {
                        Buff buff = se.buffs[i];
                        // End is checked before Start, so a buff with duration 0 ends on its first
                        // update without Start being called.
                        if (buff.timer >= buff.duration)
                        {
                            buff.End(se.gameObject);
                            se.buffs.RemoveAt(i);
                        }
                        else
                        {
                            if (buff.timer == 0)
                            {
                                buff.Start(se.gameObject);
                            }

                            if (buff.cdTimer >= buff.coolDown)
                            {
                                // Subtracting keeps the overshoot: with coolDown 1 and cdTimer 1.2
                                // it ticks and carries 0.2 forward.
                                buff.cdTimer -= buff.coolDown;
                                buff.Tick(se.gameObject);
                            }
                        }

                        buff.timer += deltaTime;
                        buff.cdTimer += deltaTime;
                    }
                }
                if (se.buffs.Count == 0)
                {
                    statusEffects.Remove(se.gameObject.GetInstanceID()); 
                }
                
            }

        }
    }
}
