/*
 * Exposes two public methods that each play one assigned particle system, spore or blood.
 */
using UnityEngine;

public class FungusEvents : MonoBehaviour {
    public ParticleSystem fungusSpore;
    public ParticleSystem fungusBlood;

    public void FungusSporePlay()
    {
        fungusSpore.Play();
    }

    public void FungusBloodPlay()
    {
        fungusBlood.Play();
    }
}
