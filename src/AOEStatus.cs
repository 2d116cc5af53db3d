/*
 * Applies a status debuff to every collider tagged "Enemy" inside a sphere around this object when
 * it collides with something, but only while IsEnabled is set. The effect names come in through
 * SetBuff, which ProjectileAttack calls when a shot's effects include "slow". The impact handler
 * then calls SetBuff again for each target.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrazo.EventSystem.Combat.Debuffs;

using Galrazo.EventSystem;
using Galrazo.EventSystem.Combat;
using Galrazo.Utility;

/* This Script makes all enemies near the impact get buffed or deBuffed
 */
public class AOEStatus : MonoBehaviour
{

    //The radius of the AOE Status effect.

    public float range = 5;
    /// <summary>
    /// Holds the most recently built debuff and is replaced on every SetBuff call.
    /// </summary>
    public Galrazo.EventSystem.Combat.Buff debuff;
    public bool IsEnabled;
    private List<string> effects;

    public void SetBuff(List<string> effects)
    {
        this.effects = effects;
        // Later names overwrite earlier ones, so the last recognised name decides the debuff:
        // ["poison", "slow"] yields a SlowDebuff. Unrecognised names leave the previous debuff in
        // place.
        foreach (string effect in effects)
        {
            switch(effect)
            {
                case "poison":
                    debuff = new PoisonDebuff(10, 10, 1);
                    break;
                case "slow":
                    debuff = new SlowDebuff(10, 1);
					break;
				case "fear":
					debuff = new FearDebuff (10, 1);
					break;
				case "betrayal":
					debuff = new BetrayalDebuff (10, 1);
					break;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if(IsEnabled)
        {
            Collider[] Targets;
            Targets = Physics.OverlapSphere(this.transform.position, range);

            foreach (Collider element in Targets)
            {
                if (element.tag == "Enemy")
                {
                    // A target with no StatusEffect on itself or a parent is skipped with a
                    // warning, and the loop goes on to the next collider.
                    if (element.gameObject.GetComponentInParent<StatusEffect>() == null) {
                        Debug.LogWarning("Tried to Add buff/debuff to: " + element.gameObject + " but the object was missing a StatusEffect component");
                        continue;
                    }
						// Each target gets a debuff of its own, of the kind SetBuff chose.
						SetBuff(effects);
						element.gameObject.GetComponentInParent<StatusEffect>().AddBuff(debuff);
                }
            }
        }
    }
}
