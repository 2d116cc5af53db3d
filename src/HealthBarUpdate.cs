/*
 * Mirrors a Health component on a child slider each frame, taking it from parent if set, else from
 * this object or its ancestors.
 */
using UnityEngine;
using Galrazo.EventSystem.Combat;

public class HealthBarUpdate : MonoBehaviour
{
    public GameObject parent;
    private Galrazo.EventSystem.Combat.Health health;
    private UnityEngine.UI.Slider slider;

    void Start()
    {
        slider = gameObject.GetComponentInChildren<UnityEngine.UI.Slider>();
        if (parent == null)
        {
            health = gameObject.GetComponentInParent<Galrazo.EventSystem.Combat.Health>();
        }
        else
        {
            health = parent.GetComponent<Galrazo.EventSystem.Combat.Health>();
        }
    }

    void Update()
    {
        // Max is set before value so the slider does not clamp a new value to the old max.
        slider.maxValue = health.MaxHealth;
        slider.value = health.CurrentHealth;
    }
}
