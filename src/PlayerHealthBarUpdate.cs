/*
 * Shows the player's health on a child slider: looks up the Player object once at Start, then
 * copies max and current health every frame.
 */
using UnityEngine;

public class PlayerHealthBarUpdate : MonoBehaviour
{
    private Galrazo.EventSystem.Combat.Health health;
    private UnityEngine.UI.Slider slider;

    void Start()
    {
        health = Galrazo.EventSystem.GameManager.Instance.ObjectManager.Get("Player").GetComponent<Galrazo.EventSystem.Combat.Health>();
        slider = gameObject.GetComponentInChildren<UnityEngine.UI.Slider>();
    }


    // Update is called once per frame
    void Update()
    {
        slider.maxValue = health.MaxHealth;
        slider.value = health.CurrentHealth;
    }
}
